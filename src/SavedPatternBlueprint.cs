/*
 * Holds the settings of the pattern currently shown: LED colours, a type string, speed and gap.
 * Each Set method records one pattern type and the parameters that type uses.
 * SavePatternButtonTouchHandler gets one of these from ScreenManager and writes its getters'
 * values into PlayerPrefs; the type string it stores must match the case labels that
 * SavedPatternTouchHandler reads back.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class SavedPatternBlueprint : MonoBehaviour {

    /// <summary>
    /// Stores the list reference it is given, not a copy, so later changes to that list show up
    /// here.
    /// </summary>
    private List<Color> ledList;
    private String patternType;

    /// <summary>
    /// Setters that take no speed or gap leave these fields unchanged, which is 0 on a new
    /// instance.
    /// </summary>
    private int speed;
    private int gap;

    private bool homeScreen;
    private bool customScreen;
    private bool chaseScreen;
    private bool marchScreen;
    private bool streakScreen;
    
    public void SetHomeScreenPattern(List<Color> ledList)
    {
        this.ledList = ledList;
        this.patternType = "Home";
        this.homeScreen = true;
    }

    public void SetCustomPattern(List<Color> ledList)
    {
        this.ledList = ledList;
        this.patternType = "Custom";
        this.customScreen = true;
    }

    public void SetChasePattern(List<Color> ledList, int speed)
    {
        this.ledList = ledList;
        this.patternType = "Chase";
        this.chaseScreen = true;
        this.speed = speed;
    }

    public void SetMarchPattern(List<Color> ledList, int speed)
    {
        this.ledList = ledList;
        this.patternType = "March";
        this.marchScreen = true;
        this.speed = speed;
    }

    public void SetStreakPattern(List<Color> ledList, int speed, int gap)
    {
        this.ledList = ledList;
        this.patternType = "Streak";
        this.streakScreen = true;
        this.speed = speed;
        this.gap = gap;
    }

    public List<Color> GetLEDList()
    {
        return ledList;
    }

    public String GetPatternType()
    {
        return patternType;
    }

    public int GetSpeed()
    {
        return speed;
    }

    public int GetGap()
    {
        return gap;
    }

    public bool IsHomeScreen()
    {
        return homeScreen;
    }

    public bool IsCustomScreen()
    {
        return customScreen;
    }

    public bool IsChaseScreen()
    {
        return chaseScreen;
    }

    public bool IsMarchScreen()
    {
        return marchScreen;
    }

    public bool IsStreakScreen()
    {
        return streakScreen;
    }
}
