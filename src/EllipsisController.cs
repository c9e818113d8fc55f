/*
 * Animates three dots by switching their alpha once every half second after StartCyclingEllipsis
 * is called. Update starts the CycleEllipsis coroutine whenever cycleEllipsis is set and clears
 * the flag first. Each coroutine run sets the flag again after its wait, so the cycle repeats with
 * one step per run. Each dot's RGB is read once in Start, and only alpha changes afterwards.
 */
using UnityEngine;
using System.Collections;

public class EllipsisController : MonoBehaviour {

    private GameObject firstEllipsis, secondEllipsis, thirdEllipsis;
    private SpriteRenderer firstEllipsisSpriteRenderer, secondEllipsisSpriteRenderer, thirdEllipsisSpriteRenderer;
    private Color firstColor, secondColor, thirdColor;
    private int ellipsisInt;
    private bool cycleEllipsis;

    // Use this for initialization
    void Start () {
        // Requires scene objects named "Connecting Text 11" to "13", each with a SpriteRenderer.
        firstEllipsis = GameObject.Find("Connecting Text 11");
        firstEllipsisSpriteRenderer = firstEllipsis.GetComponent<SpriteRenderer>();
        firstColor = firstEllipsisSpriteRenderer.color;
        secondEllipsis = GameObject.Find("Connecting Text 12");
        secondEllipsisSpriteRenderer = secondEllipsis.GetComponent<SpriteRenderer>();
        secondColor = secondEllipsisSpriteRenderer.color;
        thirdEllipsis = GameObject.Find("Connecting Text 13");
        thirdEllipsisSpriteRenderer = thirdEllipsis.GetComponent<SpriteRenderer>();
        thirdColor = thirdEllipsisSpriteRenderer.color;
        // Starting at 3 makes the first step wrap to 0, so the cycle opens with all dots hidden.
        ellipsisInt = 3;
    }
	
	// Update is called once per frame
	void Update () {
        if (cycleEllipsis == true)
        {
            cycleEllipsis = false;
            // The coroutine is started by its name string, so it must keep the name CycleEllipsis.
            StartCoroutine("CycleEllipsis");
        }
    }

    public void StartCyclingEllipsis()
    {
        cycleEllipsis = true;
    }

    IEnumerator CycleEllipsis()
    {
        // Steps through 0, 1, 2, 3 and then back to 0; the value is how many dots are shown,
        // counted from the first.
        ellipsisInt = (ellipsisInt + 1) % 4;
        if (ellipsisInt == 3)
        {
            firstEllipsisSpriteRenderer.color = new Color(firstColor.r, firstColor.g, firstColor.b, 1f);
            secondEllipsisSpriteRenderer.color = new Color(secondColor.r, secondColor.g, secondColor.b, 1f);
            thirdEllipsisSpriteRenderer.color = new Color(thirdColor.r, thirdColor.g, thirdColor.b, 1f);
        }
        else if (ellipsisInt == 2)
        {
            firstEllipsisSpriteRenderer.color = new Color(firstColor.r, firstColor.g, firstColor.b, 1f);
            secondEllipsisSpriteRenderer.color = new Color(secondColor.r, secondColor.g, secondColor.b, 1f);
            thirdEllipsisSpriteRenderer.color = new Color(thirdColor.r, thirdColor.g, thirdColor.b, 0f);
        }
        else if (ellipsisInt == 1)
        {
            firstEllipsisSpriteRenderer.color = new Color(firstColor.r, firstColor.g, firstColor.b, 1f);
            secondEllipsisSpriteRenderer.color = new Color(secondColor.r, secondColor.g, secondColor.b, 0f);
            thirdEllipsisSpriteRenderer.color = new Color(thirdColor.r, thirdColor.g, thirdColor.b, 0f);
        }
        else if (ellipsisInt == 0)
        {
            // State 0 hides all three dots.
            firstEllipsisSpriteRenderer.color = new Color(firstColor.r, firstColor.g, firstColor.b, 0f);
            secondEllipsisSpriteRenderer.color = new Color(secondColor.r, secondColor.g, secondColor.b, 0f);
            thirdEllipsisSpriteRenderer.color = new Color(thirdColor.r, thirdColor.g, thirdColor.b, 0f);
        }
        // Re-arming the flag only after the wait gives one step per 0.5 s, plus up to a frame
        // before Update starts the next run.
        yield return new WaitForSeconds(0.5f);
        cycleEllipsis = true;
    }
}
