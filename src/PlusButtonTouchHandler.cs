/*
 * Turns a tap on the plus button into a MoveLEDs call on the Screen Instantiator's
 * AlternateCustomScreenInstantiator, made only when that component reports its screen is
 * instantiated. While the pointer is held over the button, its horizontal travel is summed frame
 * by frame. A release over the armed button counts as a tap only if that sum stays under 0.1 world
 * units.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlusButtonTouchHandler : MonoBehaviour
{
    private Collider2D hit1;
    private Collider2D hit2;
    private Collider2D hit3;
    // horizontal distance moved since user touched object
    private float horizontalDistanceMoved;
    /// <summary>
    /// Previous frame's world point, used as the start of each step measured in CheckTouch2; only x
    /// is read.
    /// </summary>
    private Vector3 originalPosition;
    // has user touched object?
    private bool touched;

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
            originalPosition = wp;
            touched = true;
        }
    }


    private void CheckTouch2(Vector3 pos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        hit2 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
        if (hit2 == null || (hit2 != null && hit2.gameObject != gameObject))

        {
            // Leaving the button disarms the tap, and only a new press re-arms it.
            touched = false;
        } else
        {
            horizontalDistanceMoved += Mathf.Abs(wp.x - originalPosition.x);
            originalPosition = wp;
        }
    }


    private void CheckTouch3(Vector3 pos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        hit3 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
        // if touch has been lifted after being initially pressed
        if (hit3 != null && hit3.gameObject == gameObject)
        {
            // touched and didn't move horizontally past threshold
            if (touched && horizontalDistanceMoved < 0.1f)
            {
                touched = false;

                if (GameObject.Find("Screen Instantiator").GetComponent<AlternateCustomScreenInstantiator>().ScreenInstantiated()) // if the screen is instantiated....
                {
                    GameObject.Find("Screen Instantiator").GetComponent<AlternateCustomScreenInstantiator>().MoveLEDs();
                }
            }
        }
        // Cleared on every release, hit or not, because nothing else resets the sum before the
        // next press.
        horizontalDistanceMoved = 0;
    }
}
