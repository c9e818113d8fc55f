using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Clears the current timer both in the app and on the controller, then closes the banners.
/// </summary>
public class ResetTimerTouchHandler : MonoBehaviour
{
    private Collider2D hit1;
    private Collider2D hit2;
    private Collider2D hit3;
    private bool touched; // has the object been touched?
    private SpriteRenderer spriteRenderer; // this object's sprite renderer
    private Color oldColor; // this object's sprite renderer's color

    private TCPSender tcpSender;

    void Start()
    {
        tcpSender = GameObject.Find("HTTP Request Handler").GetComponent<TCPSender>();
        // set sprite stuff
        spriteRenderer = GetComponent<SpriteRenderer>();
        oldColor = spriteRenderer.color;
    }

    // Update is called once per frame
    void Update()
    {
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
            touched = true;
            spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, 0.6f);
        }
    }

    private void CheckTouch2(Vector3 pos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        hit2 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
        // if not touching, set touch again to false
        if (hit2 == null || (hit2 != null && hit2.gameObject != gameObject))
        {
            touched = false;
            spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, 1.0f);
        }
    }

    private void CheckTouch3(Vector3 pos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        hit3 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
        // if touch has been lifted after being initially pressed
        if (hit3 != null && hit3.gameObject == gameObject && touched)
        {
            touched = false;
            spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, 1.0f);

            GameObject.Find("Screen Instantiator").GetComponent<TimerScreenHandler>().DeleteCurrentTimer();
            // The local timer is deleted first, then "cancel timer" is sent to the controller.
            tcpSender.Connect("cancel timer");

            GetComponent<CustomLEDController>().Destroy(10, 5); // Destroy outlines and banners

        }
    }

}
