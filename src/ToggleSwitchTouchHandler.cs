using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Toggle for one timer banner; the parent must carry TimerBannerIdentification, whose TimerNumber
/// keys the PlayerPrefs entries "Timer{n}Active" and "Timer{n}Name".
/// </summary>
public class ToggleSwitchTouchHandler : MonoBehaviour, ButtonInterface
{
    private bool touched;
    private bool active;
    private Collider2D hit1;
    private Collider2D hit2;
    private Collider2D hit3;
    private TCPSender tcpSender;

    // Use this for initialization
    void Start()
    {
        // Any stored value other than the exact string "true", including a missing key, leaves the
        // switch off.
        if (PlayerPrefs.GetString("Timer" + transform.parent.GetComponent<TimerBannerIdentification>().TimerNumber + "Active")== "true")
        {
            active = true;
        }
        // The sender is looked up by scene object name, so renaming "HTTP Request Handler" breaks
        // every toggle.
        tcpSender = GameObject.Find("HTTP Request Handler").GetComponent<TCPSender>();
    }

    // Update is called once per frame
    void Update()
    {
        // Three phases of touching: finger down, finger down and moving, and finger up
        
        if (Input.GetMouseButtonDown(0)) // Finger down
        {
            // Checking touch 1 will check that we actually touched the switch
            CheckTouch1(Input.mousePosition);
        }
        else if (Input.GetMouseButton(0)) // Finger down and moving
        {
            // Checking touch 2 will see if we drag off the switch, cancelling the touch
            CheckTouch2(Input.mousePosition);
        }
        else if (Input.GetMouseButtonUp(0)) // Finger up
        {
            // Checking touch 3 will check that we release on the switch to cause a toggle
            CheckTouch3(Input.mousePosition);
        }
    }

    // A Single tap
    public void CheckTouch1(Vector3 pos)
    {
        // We need to actually hit an object 
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        // OverlapPoint returns only one collider, so an overlapping collider on top can hide this
        // switch from the tap.
        hit1 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
        if (hit1 != null && hit1.gameObject == gameObject)
        {
            touched = true;
        }
    }

    // Checks if we dragged off the toggle switch
    public void CheckTouch2(Vector3 pos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        hit2 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
        // Any frame spent off the switch while held cancels the tap, even if the finger comes back
        // before release.
        if (hit2 == null || (hit2 != null && hit2.gameObject != gameObject))
        {
            touched = false;
        }
    }

    public void CheckTouch3(Vector3 pos)
    {
        // We need to actually hit an object 
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        hit3 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
        // A toggle needs both a press that started on the switch and a release on it.
        if (hit3 != null && hit3.gameObject == gameObject && touched)
        {
            SetCorrectTogglePosition(true);
        }
        // Cleared on every release so a later tap must begin with a fresh finger-down.
        touched = false;
    }

    // Sets the toggle switch to the correct position
    public void SetCorrectTogglePosition(bool flickSwitch)
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            // Sets the toggle switch to the correct color
            if (transform.GetChild(i).name == "Background")
            {
                // The state is read before the Nub branch writes it, so Background and Nub agree
                // only if Background comes first among the children.
                if (PlayerPrefs.GetString("Timer" + transform.parent.GetComponent<TimerBannerIdentification>().TimerNumber + "Active") == "true") 
                {
                    if (flickSwitch)
                    {
                        // Flicking from on shows the colour of the new off state.
                        transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(1.0f, 0.14509805f, 0.08235294f); // Red
                    }
                    else
                    {
                        transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(0.0f, 1.0f, 0.2509804f); // Green
                    }
                }
                else
                {
                    if (flickSwitch)
                    {
                        transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(0.0f, 1.0f, 0.2509804f); // Green
                    }
                    else
                    {
                        transform.GetChild(i).GetComponent<SpriteRenderer>().color = new Color(1.0f, 0.14509805f, 0.08235294f); // Red
                    }
                }
            }
            else if (transform.GetChild(i).name == "Nub")
            {
                // Re-read for the Nub; if Background came later it would see the already flipped
                // value and show the opposite colour.
                if (PlayerPrefs.GetString("Timer" + transform.parent.GetComponent<TimerBannerIdentification>().TimerNumber + "Active") == "true")
                {
                    if (flickSwitch)
                    {
                        active = false;
                        transform.GetChild(i).GetComponent<CustomLEDController>().SetTargetX(2.28f, 10.0f);
                        // Saved before sending, so the local state changes even if the network
                        // call fails.
                        PlayerPrefs.SetString("Timer" + transform.parent.GetComponent<TimerBannerIdentification>().TimerNumber + "Active", "false");
                        // Message format is "timerOff&" followed by the stored timer name; a
                        // missing name sends an empty suffix.
                        tcpSender.Connect("timerOff&" + PlayerPrefs.GetString("Timer" + transform.parent.GetComponent<TimerBannerIdentification>().TimerNumber + "Name"));
                    }
                    else
                    {
                        // Nub offsets are relative to the parent's x: 2.565 is on, 2.28 is off.
                        transform.GetChild(i).transform.position = new Vector3(2.565f + transform.parent.transform.position.x, transform.GetChild(i).transform.position.y, transform.GetChild(i).transform.position.z);
                    }
                }
                else
                {
                    if (flickSwitch)
                    {
                        active = true;
                        transform.GetChild(i).GetComponent<CustomLEDController>().SetTargetX(2.565f, 10.0f);
                        PlayerPrefs.SetString("Timer" + transform.parent.GetComponent<TimerBannerIdentification>().TimerNumber + "Active", "true");
                        tcpSender.Connect("timerOn&" + PlayerPrefs.GetString("Timer" + transform.parent.GetComponent<TimerBannerIdentification>().TimerNumber + "Name"));
                    }
                    else
                    {
                        transform.GetChild(i).transform.position = new Vector3(2.28f + transform.parent.transform.position.x, transform.GetChild(i).transform.position.y, transform.GetChild(i).transform.position.z);
                    }
                }
            }
        }
    }
}
