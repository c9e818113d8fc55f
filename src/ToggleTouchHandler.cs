using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Single on/off switch that sends a fixed timer name rather than a per-banner one.
/// </summary>
public class ToggleTouchHandler : MonoBehaviour
{
    [SerializeField] private GameObject toggleButton;
    private Collider2D hit1;
    private Collider2D hit2;
    private Collider2D hit3;
    private bool touched;
    private TCPSender tcpSender;

    // Use this for initialization
    void Start()
    {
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
        if (hit2 == null || (hit2 != null && hit2.gameObject != gameObject))
        {
            if (touched)
            {
                touched = false;
            }
        }
    }

    public void CheckTouch3(Vector3 pos)
    {
        // We need to actually hit an object 
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        hit3 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
        // Same press-and-release-on-target rule as the banner switch.
        if (hit3 != null && hit3.gameObject == gameObject && touched)
        {
            touched = false;
            // The device message is chosen from the state before flipping, so ToggleOn and the
            // sent command stay in step.
            if (toggleButton.GetComponent<ToggleButtonController>().ToggleOn)
            {
                toggleButton.GetComponent<ToggleButtonController>().ToggleOn = false;
                tcpSender.Connect("timerOff&timer");
            }
            else
            {
                toggleButton.GetComponent<ToggleButtonController>().ToggleOn = true;
                tcpSender.Connect("timerOn&timer");
            }
        }
        touched = false;
    }
}
