/*
 * Handles taps on banners, with one copy of this script on each banner, and chooses the action for
 * a release by the banner's GameObject name. A press on the banner dims it and its first child to
 * alpha 0.4. Dragging off restores full alpha and disarms the press. A release still over the
 * armed banner runs that banner's action, and most actions end with
 * CustomLEDController.Destroy(10, 5). Every release also checks whether this banner was pressed
 * during the gesture, and if not, and the settings button's WasTouched() is false, Destroy(10, 5)
 * is called as well.
 */
using UnityEngine;
using UnityEngine.UI;

public class NumberOfLightsBannerTouchHandler : MonoBehaviour
{
    [SerializeField] private GameObject splashScreen;

    private GameObject instantiatedSplashScreen;
    /// <summary>
    /// Each holds the collider under the pointer for its own phase (press, hold or release) and is
    /// overwritten by that phase only.
    /// </summary>
    private Collider2D hit1;
    private Collider2D hit2;
    private Collider2D hit3;
    private bool touched; // has the object been touched?
    /// <summary>
    /// True until a press lands on this banner; CheckTouch3 reads it at release to tell whether the
    /// gesture involved this banner, and it is true again after every release.
    /// </summary>
    private bool neverTouched;
    private SpriteRenderer spriteRenderer; // this object's sprite renderer
    private SpriteRenderer childSpriteRenderer; // child object's sprite renderer
    /// <summary>
    /// Captured once in Start, so every restore uses the original RGB with alpha forced to 1.0; an
    /// original alpha of 0.8 comes back as 1.0.
    /// </summary>
    private Color color; // this object's sprite renderer's color
    private Color childColor; // child object's color
    private TCPSender tcpSender;

    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        childSpriteRenderer = transform.GetChild(0).GetComponent<SpriteRenderer>();
        color = spriteRenderer.color;
        childColor = childSpriteRenderer.color;
        // Starts true, so a release before any press on this banner counts as a tap outside it.
        neverTouched = true;
        tcpSender = GameObject.Find("HTTP Request Handler").GetComponent<TCPSender>();
    }

    // Update is called once per frame
    void Update()
    {
        // The branches are exclusive and tested in this order: on the press frame GetMouseButton
        // is also true, so only CheckTouch1 runs, and the release frame reaches CheckTouch3
        // because GetMouseButton is false by then.
        if (Input.GetMouseButtonDown(0)) // first touch
        {
            CheckTouch1(Input.mousePosition);

        }
        else if (Input.GetMouseButton(0)) // held
        {
            CheckTouch2(Input.mousePosition);
        }
        else if (Input.GetMouseButtonUp(0)) // touch lifted
        {
            CheckTouch3(Input.mousePosition);
        }
    }

    private void CheckTouch1(Vector3 pos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        hit1 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
        if (hit1 != null && hit1.gameObject == gameObject)
        {
            // Marks the gesture as involving this banner, so this script skips its outside-tap
            // teardown at release.
            neverTouched = false;
            touched = true;
            spriteRenderer.color = new Color(color.r, color.g, color.b, 0.4f);
            childSpriteRenderer.color = new Color(childColor.r, childColor.g, childColor.b, 0.4f);
        }
    }

    private void CheckTouch2(Vector3 pos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        hit2 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
        //if not touching, set touch again to false
        if (hit2 == null || (hit2 != null && hit2.gameObject != gameObject))
        {
            // Only CheckTouch1 sets touched, so sliding back onto the banner does not re-arm it,
            // and the release then runs no action.
            touched = false;
            spriteRenderer.color = new Color(color.r, color.g, color.b, 1.0f);
            childSpriteRenderer.color = new Color(childColor.r, childColor.g, childColor.b, 1.0f);
        }
    }

    private void CheckTouch3(Vector3 pos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        hit3 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
        // if touch has been lifted after being initially pressed
        if (hit3 != null && hit3.gameObject == gameObject)
        {
            // number of lights banner, bring up next set
            if (touched && name == "Number Of Lights Banner(Clone)")
            {
                // Only this branch and Advanced Settings restore full opacity before acting.
                touched = false;
                spriteRenderer.color = new Color(color.r, color.g, color.b, 1.0f);
                childSpriteRenderer.color = new Color(childColor.r, childColor.g, childColor.b, 1.0f);

                GameObject.Find("Screen Instantiator").GetComponent<ScreenManager>().GetRidOfScreens();
                GameObject.Find("Screen Instantiator").GetComponent<NumberOfLightsScreenHandler>().ChangeNumberOfLightsScreen();
                GameObject.Find("Screen Instantiator").GetComponent<ScreenManager>().BringBackColorWheelAndSlider();

                GetComponent<CustomLEDController>().Destroy(10, 5); // Destroy outlines and banners

            }

            // lights off banner
            else if (touched && name == "Lights Off Banner(Clone)")
            {
                Debug.Log("Turning Lights Off");
                tcpSender.Connect("lightsOff");
                
                GetComponent<CustomLEDController>().Destroy(10, 5); // Destroy outlines and banners

            }

            // controller off banner
            else if (touched && name == "Controller Off Banner(Clone)")
            {
                Debug.Log("Turning Box Off");
                tcpSender.Connect("boxOff");

                GetComponent<CustomLEDController>().Destroy(10, 5); // Destroy outlines and banners

            }
            // timer mode banner
            else if (touched && name == "Timer Banner(Clone)")
            {
                Debug.Log("Changing to Timer");
                // bring back timer screens
                GameObject.Find("Screen Instantiator").GetComponent<ScreenManager>().GetRidOfScreens();
                GameObject.Find("Screen Instantiator").GetComponent<SchedulerScreenHandler>().InstantiateScreen();
                GetComponent<CustomLEDController>().Destroy(10, 5); // Destroy outlines and banners

            }
            
            else if (touched && name == "Change WiFi Banner(Clone)") // change wifi
            {
                Debug.Log("Change Wifi Button Pressed");
                // Spawned at the origin with z -20 and made fully transparent (alpha 0) before
                // Darken is called on its controller.
                instantiatedSplashScreen = Instantiate(splashScreen, new Vector3(0, 0, -20), Quaternion.identity);
                Color tempColor = instantiatedSplashScreen.GetComponent<SpriteRenderer>().color;
                instantiatedSplashScreen.GetComponent<SpriteRenderer>().color = new Color(tempColor.r, tempColor.g, tempColor.b, 0);
                instantiatedSplashScreen.GetComponent<SplashScreenController>().Darken();
                GameObject.Find("HTTP Request Handler").GetComponent<TCPSender>().SaveIPAddress();
            }

            // previous patterns banner
            else if (touched && name == "Saved Patterns Banner(Clone)")
            {
                // From its banner the list sends patterns, even where "+" left it choosing one.
                GameObject.Find("Screen Instantiator").GetComponent<SavedPatternsScreenHandler>().ChoosePatternForTimer = false;
                // The flag is cleared before InstantiateScreen runs, so it is already false while
                // the screen is built.
                GameObject.Find("Screen Instantiator").GetComponent<SavedPatternsScreenHandler>().InstantiateScreen();
                GetComponent<CustomLEDController>().Destroy(10, 5); // Destroy outlines and banners

            }

            // advanced settings banner
            else if (touched && name == "Advanced Settings Banner(Clone)")
            {
                touched = false;
                spriteRenderer.color = new Color(color.r, color.g, color.b, 1.0f);
                childSpriteRenderer.color = new Color(childColor.r, childColor.g, childColor.b, 1.0f);

                GameObject.Find("Screen Instantiator").GetComponent<ScreenManager>().GetRidOfScreens();
                GameObject.Find("Screen Instantiator").GetComponent<AdvancedSettingsScreenHandler>().InstantiateScreen();
                GetComponent<CustomLEDController>().Destroy(10, 5); // Destroy outlines and banners
            }
        }

        // For example, a tap on empty space leaves neverTouched true here, so Destroy(10, 5) runs
        // unless the settings button's WasTouched() is true. Because every banner runs this check,
        // a tap on one banner still triggers this call from each other banner's script.
        if (neverTouched && !GameObject.Find("Settings Button(Clone)").GetComponent<SettingsButtonTouchHandler>().WasTouched())
        {
            GetComponent<CustomLEDController>().Destroy(10, 5);
        }
        else
        {
            // Re-arms the outside-tap check for the next gesture; in the first branch it was
            // already true.
            neverTouched = true;
        }

        // Disarms after branches that leave touched set and after releases off the banner, so the
        // next gesture starts unarmed.
        if (touched)
        {
            touched = false;
        }
    }

    /// <summary>
    /// Renames the listed banners so that their names no longer match any branch in CheckTouch3,
    /// leaving their releases without an action.
    /// </summary>
    private void SetForDestruction()
    {
        GameObject.Find("Timer Banner(Clone)").name = "Set For Destruction";
        GameObject.Find("Controller Off Banner(Clone)").name = "Set For Destruction";
        GameObject.Find("Lights Off Banner(Clone)").name = "Set For Destruction";
        GameObject.Find("Number Of Lights Banner(Clone)").name = "Set For Destruction";
        GameObject.Find("Change Wifi Button(Clone)").name = "Set For Destruction";
    }

}
