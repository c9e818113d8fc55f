/*
 * Makes this sprite a press-and-release button for the primary mouse button or touch. Pressing on
 * it marks it touched and dims it, dragging off clears the mark, and releasing over it while still
 * marked hides the save-pattern dialog's text and closes that dialog, so a release only counts for
 * a press that began here.
 */
using UnityEngine;

public class CancelPatternButtonTouchHandler : MonoBehaviour, ButtonInterface
{

    SpriteRenderer spriteRenderer;

    Collider2D hit1;
    Collider2D hit2;
    Collider2D hit3;
    Color oldColor;

    bool touched;
    // Use this for initialization
    void Start()
    {
        // The original tint is cached once, so the press feedback changes only alpha and can later
        // restore it exactly.
        spriteRenderer = GetComponent<SpriteRenderer>();
        oldColor = spriteRenderer.color;
    }

    // Update is called once per frame
    void Update()
    {
        // In the press frame GetMouseButton is also true, so the else chain keeps CheckTouch1 from
        // being followed by a drag check in that same frame.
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
        }
    }
    public void CheckTouch1(Vector3 pos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        hit1 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
        if (hit1 != null && hit1.gameObject == gameObject)
        {
            touched = true;
            spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, 0.6f);
        }
    }

    public void CheckTouch2(Vector3 pos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        hit2 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
        if (hit2 == null || (hit2 != null && hit2.gameObject != gameObject))
        {
            if (touched == true)
            {
                touched = false;
                spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, 1f);
            }
        }
    }

    public void CheckTouch3(Vector3 pos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        hit3 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
        if (hit3 != null && hit3.gameObject == gameObject)
        {
            if (touched == true)
            {
                // Needs an object named "Save Pattern Dialog(Clone)" carrying both components to
                // be present when the release lands.
                GameObject.Find("Save Pattern Dialog(Clone)").GetComponent<SavePatternDialogHandler>().HideText(true);
                GameObject.Find("Save Pattern Dialog(Clone)").GetComponent<CustomLEDController>().Destroy(10f, 7f);
            }
        }
        // Every release ends the gesture, whether or not it landed here, so the next press starts
        // unmarked and fully opaque.
        touched = false;
        spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, 1f);
    }

}
