/*
 * Handles a tap on one row of the saved-pattern list. The row's parent object name is the
 * PlayerPrefs slot number the row reads from. Press, hold and release go to CheckTouch1,
 * CheckTouch2 and CheckTouch3; the row is darkened while pressed and counts as a tap only if the
 * pointer moved less than 1 world unit up or down. A tap either sends the stored pattern to the
 * device over UDP or TCP, or, when choosing a pattern for a timer, passes the pattern's name and
 * message string to the add-timer screen. Each Send*TCPMessage method builds the "&"-separated
 * message from PlayerPrefs and either sends it or returns it.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;

public class SavedPatternTouchHandler : MonoBehaviour, ButtonInterface
{

    private Collider2D hit1, hit2, hit3;

    private bool touched;

    private bool sendTransformMessage;

    private float lastY, currentY;
    /// <summary>
    /// Total vertical pointer travel since the press, used to tell a tap from a scroll.
    /// </summary>
    private float distanceTraveledSinceTouch;

    private SavedPatternsScreenHandler savedPatternsScreenHandler;
    private SpriteRenderer spriteRenderer;
    private UDPSender udpSender;
    private TCPSender tcpSender;

    /// <summary>
    /// Row position passed to SavedPatternsScreenHandler's darken and lighten calls.
    /// </summary>
    private int listIndex;

    // Use this for initialization
    void Start()
    {
        savedPatternsScreenHandler = GameObject.Find("Screen Instantiator").GetComponent<SavedPatternsScreenHandler>();
        udpSender = GameObject.Find("HTTP Request Handler").GetComponent<UDPSender>();
        tcpSender = GameObject.Find("HTTP Request Handler").GetComponent<TCPSender>();
    }

    public int ListIndex
    {
        set
        {
            Debug.Log("Setting listIndex to " + listIndex);
            listIndex = value;
        }
        get { return listIndex; }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            CheckTouch1(Input.mousePosition);
        }
        else if (Input.GetMouseButton(0))
        {
            CheckTouch2(Input.mousePosition);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            CheckTouch3(Input.mousePosition);
            // Also cleared here because this runs on every release, even when CheckTouch3 ends
            // early.
            distanceTraveledSinceTouch = 0;
        }
    }

    public void CheckTouch1(Vector3 pos)
    {
        var p = Camera.main.ScreenToWorldPoint(pos);
        hit1 = Physics2D.OverlapPoint(new Vector2(p.x, p.y));
        // Reset on every press, even one that misses this row, so the travel counts from the
        // newest press.
        distanceTraveledSinceTouch = 0;
        lastY = p.y;
        currentY = p.y;
        if (hit1 != null && hit1.gameObject == this.gameObject)
        {
            touched = true;
            savedPatternsScreenHandler.DarkenListObjects(GetIndexFromName("" + listIndex));
        }
    }

    public void CheckTouch2(Vector3 pos)
    {
        var p = Camera.main.ScreenToWorldPoint(pos);
        hit2 = Physics2D.OverlapPoint(new Vector2(p.x, p.y));
        currentY = p.y;
        
        // Adds the absolute y change each frame, so dragging up and back down still counts as
        // travel.
        distanceTraveledSinceTouch += Mathf.Abs(currentY - lastY);
        lastY = currentY;
        // Moving off the row cancels the press and lightens the row straight away.
        if (hit2 == null || (hit2 != null && hit2.gameObject != this.gameObject))
        {
            if (touched)
            {
                GameObject.Find("Screen Instantiator").GetComponent<SavedPatternsScreenHandler>().
                    LightenListObject(GetIndexFromName("" + listIndex));
                touched = false;
            }
        }
    }

    public void CheckTouch3(Vector3 pos)
    {
        var p = Camera.main.ScreenToWorldPoint(pos);
        hit3 = Physics2D.OverlapPoint(new Vector2(p.x, p.y));
        // A release counts as a tap only after under 1 world unit of vertical travel; a longer
        // drag is taken as a scroll.
        if (hit3 != null && hit3.gameObject == this.gameObject && touched && distanceTraveledSinceTouch < 1)
        {
            if (!GameObject.Find("Screen Instantiator").GetComponent<SavedPatternsScreenHandler>().ChoosePatternForTimer)
            {
                SendTCPMessage();
            }
            else
            {
                // The pattern name is the text of the parent TextMesh.
                GameObject.Find("Screen Instantiator").GetComponent<AddNewTimerScreenHandler>().PatternName =
                    transform.parent.GetComponent<TextMesh>().text;
                GameObject.Find("Screen Instantiator").GetComponent<AddNewTimerScreenHandler>().PatternString =
                    GetTCPString();
                GameObject.Find("Screen Instantiator").GetComponent<ScreenManager>().GetRidOfScreens();
                GameObject.Find("Screen Instantiator").GetComponent<AddNewTimerScreenHandler>().InstantiateScreen();
                GameObject.Find("Screen Instantiator").GetComponent<SavedPatternsScreenHandler>().ChoosePatternForTimer = false;
            }
        }
        // The pressed row is lightened whether the release was a tap or not.
        if (touched)
        {
            GameObject.Find("Screen Instantiator").GetComponent<SavedPatternsScreenHandler>()
                .LightenListObject(GetIndexFromName("" + listIndex));
        }
        touched = false;
        distanceTraveledSinceTouch = 0;
    }

    /// <summary>
    /// Reads a non-negative decimal string from its last digit back to its first. For "12": value =
    /// 2, then 2 + 10 * 1 = 12. A character that is not a digit counts as -1.
    /// </summary>
    private int GetIndexFromName(string name)
    {
        int value = IntFromNumber(name[(name.Length - 1)]);
        int power = 10;
        for (int i = (name.Length - 1) - 1; i >= 0; i--)
        {
            value += power*IntFromNumber(name[i]);
            power *= 10;
        }
        return value;
    }

    private int IntFromNumber(Char number)
    {
        switch (number)
        {
            case '0':
                return 0;
            case '1':
                return 1;
            case '2':
                return 2;
            case '3':
                return 3;
            case '4':
                return 4;
            case '5':
                return 5;
            case '6':
                return 6;
            case '7':
                return 7;
            case '8':
                return 8;
            case '9':
                return 9;
            default:
                return -1;
        }
    }

    public bool IsSendingTransformMessage()
    {
        return sendTransformMessage;
    }

    public void SendTransformMessage()
    {
        sendTransformMessage = true;
    }

    private String GetTCPString()
    {
        // Looks up the type stored for the slot named by the parent object. An unknown or missing
        // type returns null.
        String buttonPatternType = PlayerPrefs.GetString("savedPattern" + transform.parent.name + "Type");
        switch (buttonPatternType)
        {
            case "Home":
                return SendHomeTCPMessage(true);
            case "Custom":
                return SendCustomTCPMessage(true);
            case "Chase":
                return SendChaseTCPMessage(true);
            case "March":
                return SendMarchTCPMessage(true);
            case "Streak":
                return SendStreakTCPMessage(true);
            default:
                return null;
        }
    }

    /// <summary>
    /// Same lookup as GetTCPString, but sends the message. An unknown type sends nothing.
    /// </summary>
    private void SendTCPMessage()
    {
        String buttonPatternType = PlayerPrefs.GetString("savedPattern" + transform.parent.name + "Type");
        Debug.Log("Button Type = " + buttonPatternType);
        switch (buttonPatternType)
        {
            case "Home":
                SendHomeTCPMessage(false);
                break;
            case "Custom":
                SendCustomTCPMessage(false);
                break;
            case "Chase":
                SendChaseTCPMessage(false);
                break;
            case "March":
                SendMarchTCPMessage(false);
                break;
            case "Streak":
                SendStreakTCPMessage(false);
                break;
        }
    }

    /// <summary>
    /// Uses only LED 0 of the slot. When sending, it sends the colour over UDP five times;
    /// otherwise it returns "r&amp;g&amp;b", where a stored 0.5 becomes 127.
    /// </summary>
    private String SendHomeTCPMessage(bool returnString)
    {
        float red = PlayerPrefs.GetFloat("savedPattern" + transform.parent.name + "LED" + 0 + "Red");
        float green = PlayerPrefs.GetFloat("savedPattern" + transform.parent.name + "LED" + 0 + "Green");
        float blue = PlayerPrefs.GetFloat("savedPattern" + transform.parent.name + "LED" + 0 + "Blue");
        if (!returnString)
        {
            for (int i = 0; i < 5; i++)
            {
                udpSender.SendString((int)(red*255), (int)(green*255), (int)(blue*255));
            }
        }
        else
        {
            // Colour channels are stored as 0..1 floats and are scaled to 0..255 and cut to
            // integers, here and in every method below.
            return "" + (int) (red*255) + "&" + (int) (green*255) + "&" + (int) (blue*255);
        }
        // In send mode the result is null, not the message.
        return null;
    }

    private String SendCustomTCPMessage(bool returnString)
    {
        int patternLength = PlayerPrefs.GetInt("savedPattern" + transform.parent.name + "Length");
        String message = "custom&";
        // Message layout: custom&length followed by one r&g&b group for each LED.
        message = message + "" + patternLength;
        for (int i = 0; i < patternLength; i++)
        {
            message = message + "&" + (int)(255 * PlayerPrefs.GetFloat("savedPattern" + transform.parent.name + "LED" + i + "Red"));
            message = message + "&" + (int)(255 * PlayerPrefs.GetFloat("savedPattern" + transform.parent.name + "LED" + i + "Green"));
            message = message + "&" + (int)(255 * PlayerPrefs.GetFloat("savedPattern" + transform.parent.name + "LED" + i + "Blue"));
        }
        if (!returnString)
        {
            tcpSender.Connect(message);
        }
        return message;
    }

    private String SendChaseTCPMessage(bool returnString)
    {
        int savedSpeed = PlayerPrefs.GetInt("savedPattern" + transform.parent.name + "Speed");
        // Inverts the stored speed and scales it by 25, so a stored speed of 4 becomes 150 and 10
        // becomes 0.
        savedSpeed = 10 - savedSpeed;
        savedSpeed *= 25;
        // Chase puts speed before length: chase&speed&length, then the r&g&b groups.
        String message = "chase&" + savedSpeed + "&" + PlayerPrefs.GetInt("savedPattern" + transform.parent.name + "Length");
        for (int i = 0; i < PlayerPrefs.GetInt("savedPattern" + transform.parent.name + "Length"); i++)
        {
            message = message + "&" + (int) (255*PlayerPrefs.GetFloat("savedPattern" + transform.parent.name + "LED" + i + "Red"));
            message = message + "&" + (int)(255 * PlayerPrefs.GetFloat("savedPattern" + transform.parent.name + "LED" + i + "Green"));
            message = message + "&" + (int)(255 * PlayerPrefs.GetFloat("savedPattern" + transform.parent.name + "LED" + i + "Blue"));
        }
        Debug.Log("Chase Message = " + message);
        if (!returnString)
        {
            tcpSender.Connect(message);
        }
        return message;
    }

    private String SendMarchTCPMessage(bool returnString)
    {
        int patternLength = PlayerPrefs.GetInt("savedPattern" + transform.parent.name + "Length");
        int savedSpeed = PlayerPrefs.GetInt("savedPattern" + transform.parent.name + "Speed");
        savedSpeed = 10 - savedSpeed;
        // March uses a scale of 100 instead of 25, so a stored speed of 4 becomes 600; its layout
        // puts length before speed.
        savedSpeed *= 100;
        String message = "march&" + patternLength + "&" + savedSpeed;
        for (int i = 0; i < patternLength; i++)
        {
            message = message + "&" + (int)(255 * PlayerPrefs.GetFloat("savedPattern" + transform.parent.name + "LED" + i + "Red"));
            message = message + "&" + (int)(255 * PlayerPrefs.GetFloat("savedPattern" + transform.parent.name + "LED" + i + "Green"));
            message = message + "&" + (int)(255 * PlayerPrefs.GetFloat("savedPattern" + transform.parent.name + "LED" + i + "Blue"));
        }
        if (!returnString)
        {
            tcpSender.Connect(message);
        }
        return message;
    }

    private String SendStreakTCPMessage(bool returnString)
    {
        int patternLength = PlayerPrefs.GetInt("savedPattern" + transform.parent.name + "Length");
        int savedSpeed = PlayerPrefs.GetInt("savedPattern" + transform.parent.name + "Speed");
        int savedGap = PlayerPrefs.GetInt("savedPattern" + transform.parent.name + "Gap");
        savedSpeed = 10 - savedSpeed;
        savedSpeed *= 25;
        // Streak is sent as a march whose length counts the gap too: 3 colours and a gap of 2 give
        // march&5&speed.
        String message = "march&" + (patternLength + savedGap) + "&" + savedSpeed;
        // The tail fades as the pattern editor sends it: 1, 0.75, 0.5, 0.25 for four colours.
        float decreasingFactor = 1 / (float)patternLength;
        for (int i = 0; i < patternLength; i++)
        {
            float fade = 1 - decreasingFactor * i;
            message = message + "&" + (int)(255 * PlayerPrefs.GetFloat("savedPattern" + transform.parent.name + "LED" + i + "Red") * fade);
            message = message + "&" + (int)(255 * PlayerPrefs.GetFloat("savedPattern" + transform.parent.name + "LED" + i + "Green") * fade);
            message = message + "&" + (int)(255 * PlayerPrefs.GetFloat("savedPattern" + transform.parent.name + "LED" + i + "Blue") * fade);
        }
        // Each gap step adds one black LED after the faded colours.
        for (int i = 0; i < savedGap; i++)
        {
            message += "&0&0&0";
        }
        if (!returnString)
        {
            tcpSender.Connect(message);
        }
        return message;
    }
}
