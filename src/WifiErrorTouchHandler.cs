using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Dismisses the message when a press both starts and ends on it.
/// </summary>
public class WifiErrorTouchHandler : MonoBehaviour
{
    private Collider2D hit1;
    private Collider2D hit2;
    private bool touched = false;

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Taps are ignored until the message has slid to within 0.01 of x = 0.
        if (Mathf.Abs(0 - transform.position.x) < .01f)
        {
            // Two phases of touching: finger down and finger up
            if (Input.GetMouseButtonDown(0)) // Finger down
            {
                // Checking touch 1 will check that we actually touched the message
                CheckTouch1(Input.mousePosition);
            }
            else if (Input.GetMouseButtonUp(0)) // Finger up
            {
                // Checking touch 2 will check that we release on the message to dismiss it
                CheckTouch2(Input.mousePosition);
                touched = false;
            }
        }
    }

    // A Single tap
    private void CheckTouch1(Vector3 pos)
    {
        // We need to actually hit an object 
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        hit1 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
        if (hit1 != null && hit1.gameObject == gameObject)
        {
            touched = true;
        }
    }

    private void CheckTouch2(Vector3 pos)
    {
        // We need to actually hit an object 
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        hit2 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
        if (touched && hit2 != null && hit2.gameObject == gameObject)
        {
            touched = false;
            // Both objects are found by their instantiated "(Clone)" names; a second copy or a
            // rename makes Find pick the wrong one or return null.
            GameObject.Find("Window Shade(Clone)").GetComponent<WindowShadeController>().Lighten();
            GameObject.Find("Wifi Error 1(Clone)").GetComponent<CustomLEDController>().Destroy(10, 5);
        }   
    }
}
