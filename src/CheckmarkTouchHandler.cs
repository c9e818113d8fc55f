using UnityEngine;

/// <summary>
/// Confirm button for the number of lights: it must be pressed and released inside its own
/// collider, and a drag off it cancels the press.
/// </summary>
public class CheckmarkTouchHandler : MonoBehaviour
{
    private Collider2D hit1, hit2, hit3;
    private SpriteRenderer spriteRenderer;
    private Color oldColor;
    private bool pressed;

    [SerializeField]
    private GameObject slideMenuIcon;
    [SerializeField]
    private GameObject settingsMenuButton;

    private TCPSender tcpSender;

    private void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        oldColor = spriteRenderer.color;

        // Looked up by object name once at start, so an object named "HTTP Request Handler" must
        // exist when this runs.
        tcpSender = GameObject.Find("HTTP Request Handler").GetComponent<TCPSender>();
    }

    // Update is called once per frame
    void Update()
    {
        //  If the mouse button goes down, check whether the checkmark was pressed
        if (Input.GetMouseButtonDown(0))
        {
            CheckTouch1(Input.mousePosition);
        }
        //  If the mouse button is kept down, check whether the touch left the checkmark
        else if (Input.GetMouseButton(0))
        {
            CheckTouch2(Input.mousePosition);
        }
        //  If the mouse button goes up, check whether the checkmark was released
        else if (Input.GetMouseButtonUp(0))
        {
            CheckTouch3(Input.mousePosition);
        }
    }

    private void CheckTouch1(Vector3 pos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);

        hit1 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));

        // Only this checkmark's own collider counts, and the 0.3 alpha shows the pressed state.
        if (hit1 != null && hit1.gameObject == gameObject)
        {
            spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, 0.3f);
            pressed = true;
        }
    }

    private void CheckTouch2(Vector3 pos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        hit2 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
        // Leaving the collider while held cancels the press and restores full alpha, so a later
        // release here does nothing.
        if (hit2 == null || hit2 != null && hit2.gameObject != gameObject)
        {
            if (pressed)
            {
                pressed = false;
                spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, 1f);
            }
        }
    }

    private void CheckTouch3(Vector3 pos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);

        hit3 = Physics2D.OverlapPoint(new Vector3(wp.x, wp.y));

        //  If the player finished touching the checkmark inside it's hitbox, confirm the number of lights
        if ((hit3 != null && hit3.gameObject == gameObject) && pressed)
        {
            // The same checkmark serves two screens, and which handler reports its screen as open
            // decides what a confirm does.
            if (GameObject.Find("Screen Instantiator").GetComponent<NumberOfLightsScreenHandler>().ScreenInstantiated())
            {
                //  Gets the final LED number from the picker
                int finalNumber = 0;
                // Wheel 3 is the thousands digit and wheel 0 the units, so wheels showing 1, 2, 0,
                // 5 give 1000 + 200 + 0 + 5 = 1205.
                GameObject numberGameObject = GameObject.Find("Number Wheel 3").GetComponent<NumberWheelSpinner>().GetCurrentNumber();
                finalNumber = finalNumber + (1000 * GetCurrentNumber(numberGameObject));
                numberGameObject = GameObject.Find("Number Wheel 2").GetComponent<NumberWheelSpinner>().GetCurrentNumber();
                finalNumber = finalNumber + (100 * GetCurrentNumber(numberGameObject));
                numberGameObject = GameObject.Find("Number Wheel 1").GetComponent<NumberWheelSpinner>().GetCurrentNumber();
                finalNumber = finalNumber + (10 * GetCurrentNumber(numberGameObject));
                numberGameObject = GameObject.Find("Number Wheel 0").GetComponent<NumberWheelSpinner>().GetCurrentNumber();
                finalNumber = finalNumber + GetCurrentNumber(numberGameObject);

                // Zero is not a valid count, so an all-zero pick is stored and sent as 1.
                if (finalNumber == 0)
                    finalNumber = 1;

                //  Resets checkmark color to full
                spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, 1f);

                //  Stores the number of lights
                PlayerPrefs.SetInt("Light Number", finalNumber);

                //  Send the number of lights to the light controller
                if (!GameObject.Find("Debug Checker").GetComponent<DebugChecker>().DebugMode)
                    tcpSender.Connect("n&" + finalNumber);

                // The same value is stored a second time after the send.
                PlayerPrefs.SetInt("Light Number", finalNumber);

                //  Lastly destroys all groups of objects from the previous screen
                GameObject.Find("Screen Instantiator").GetComponent<NumberOfLightsScreenHandler>().GetRidOfScreen();

                GameObject slideMenuIconCopy;
                //  Instantiates the Slide Menu Icon and makes it slide from off the screen to the top left corner
                if (GameObject.Find("Slide Menu Icon(Clone)") == null)
                {
                    // Spawned off screen at x = -10 so it can slide in, or the existing copy is
                    // reused so repeat confirms never make duplicates.
                    slideMenuIconCopy = Instantiate(slideMenuIcon, new Vector3(-10, Camera.main.ViewportToWorldPoint(new Vector3(0, 0.95f, 0)).y, -14), Quaternion.identity);
                } else
                {
                    slideMenuIconCopy = GameObject.Find("Slide Menu Icon(Clone)");
                }
                // The second argument is passed on to CustomLEDController along with the target x.
                slideMenuIconCopy.GetComponent<CustomLEDController>().SetTargetX(Camera.main.ViewportToWorldPoint(new Vector3(0.05f, 0, 0)).x, 10);

                GameObject settingsMenuButtonCopy;
                //  Instantiates the Settings Menu Button and makes it slide from off the screen to the top right corner
                if (GameObject.Find("Settings Button(Clone)") == null)
                {
                    // Spawned off screen at x = 10 on the right, mirroring the menu icon.
                    settingsMenuButtonCopy = Instantiate(settingsMenuButton, new Vector3(10, Camera.main.ViewportToWorldPoint(new Vector3(0, 0.96f, 0)).y, -14), Quaternion.identity);
                } else
                {
                    settingsMenuButtonCopy = GameObject.Find("Settings Button(Clone)");
                }
                settingsMenuButtonCopy.GetComponent<CustomLEDController>().SetTargetX(Camera.main.ViewportToWorldPoint(new Vector3(0.95f, 0, 0)).x, 10);

                //  Sets everything up for CircleTouchHandler to be activated
                GameObject.Find("Screen Instantiator").GetComponent<HomeScreenInstantiator>().InstantiateScreen();
            } else if (GameObject.Find("Screen Instantiator").GetComponent<NumberOfLightsForPatternHandler>().ScreenInstantiated())
            {
                GameObject.Find("Screen Instantiator").GetComponent<NumberOfLightsForPatternHandler>().GetRidOfScreen();
            }
        }
        else if (pressed)
        {
            // A release outside the collider clears the press without confirming.
            pressed = false;
        }
    }

    /// <summary>
    /// Reads the digit from the prefab clone's name, so renaming the digit prefabs breaks this; an
    /// unknown name counts as 0.
    /// </summary>
    private int GetCurrentNumber(GameObject number)
    {
        switch (number.name)
        {
            case "Number of Lights 0(Clone)":
                return 0;
            case "Number of Lights 1(Clone)":
                return 1;
            case "Number of Lights 2(Clone)":
                return 2;
            case "Number of Lights 3(Clone)":
                return 3;
            case "Number of Lights 4(Clone)":
                return 4;
            case "Number of Lights 5(Clone)":
                return 5;
            case "Number of Lights 6(Clone)":
                return 6;
            case "Number of Lights 7(Clone)":
                return 7;
            case "Number of Lights 8(Clone)":
                return 8;
            case "Number of Lights 9(Clone)":
                return 9;
        }
        return 0;
    }
}
