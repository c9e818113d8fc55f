using UnityEngine;

/// <summary>
/// Lets the finger drag the side menu horizontally, then hands off to SlideMenuSlideController to
/// snap it open or closed on release.
/// </summary>
public class SlideMenuBoxColliderTouchHandler : MonoBehaviour
{
    private Collider2D hit1;
    private Collider2D hit2;
    private Collider2D hit3;
    private bool touched;
    private bool touchedHalfwayOrMore;
    private GameObject slideMenu;
    private float previousX;
    private float pressX;
    private float furthestX;
    private float midpointX;
    private float distanceFingerMoved;
    private float slideMenuEdge;
    private BoxCollider2D boxCollider;

    // Start is called before the first frame update
    void Start()
    {
        slideMenu = GameObject.Find("Slide Menu");
        previousX = transform.position.x;
        // Viewport x below 0 lies off the left of the screen. These give the open limit (-0.1) and
        // the snap threshold (-0.5) in world units.
        furthestX = Camera.main.ViewportToWorldPoint(new Vector3(-0.1f, 0)).x;
        midpointX = Camera.main.ViewportToWorldPoint(new Vector3(-0.5f, 0)).x;
        // 3.454 is a fixed world-unit offset from the open limit. A press at or beyond it counts
        // as a press on the menu's second button.
        slideMenuEdge = furthestX + 3.454f;
        distanceFingerMoved = 0;
        Debug.Log("slideMenuEdge = " + slideMenuEdge);
        boxCollider = GetComponent<BoxCollider2D>();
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
        }
    }

    private void CheckTouch1(Vector3 pos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        Vector2 touchPos = new Vector2(wp.x, wp.y);
        hit1 = Physics2D.OverlapPoint(touchPos);
        // checks if we are touching
        if (hit1 != null && hit1.gameObject == gameObject)
        {
            previousX = wp.x;
            pressX = wp.x;
            slideMenu.GetComponent<SlideMenuSlideController>().StopSlide();

            // Widens the collider to 15 units while the menu is held, so the drag area covers the
            // menu's range.
            boxCollider.size = new Vector2(15, boxCollider.size.y);

            // below we differentiate the two slide buttons
            // where the reason for the second if statement is that moving slide menu left causes the left character to
            // move left, and vice versa with the right character 
            if (wp.x >= slideMenuEdge && !slideMenu.GetComponent<SlideMenuSlideController>().IsHome())
            {
                touchedHalfwayOrMore = true;
            }
            touched = true;
        }
    }

    private void CheckTouch2(Vector3 pos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        if (touched)
        {
            if (touchedHalfwayOrMore)
            {
                // Records how far the finger is from the press point for tap detection. It stays 0 unless
                // touchedHalfwayOrMore is set.
                distanceFingerMoved = Mathf.Abs(wp.x - pressX);
            }
            // if you are not moving to the right
            if (slideMenu.transform.position.x + (wp.x - previousX) < furthestX)
            {

                slideMenu.transform.Translate(new Vector3(wp.x - previousX, 0, 0));
                previousX = wp.x;
            }
            else
            {
                slideMenu.transform.position = new Vector3(furthestX, 0, -12);
                
            }
        }
    }

    private void CheckTouch3(Vector3 pos)
    {
        if (touched)
        {
            // start the slide towards the side with gender button
            if (touchedHalfwayOrMore && distanceFingerMoved <= 0.15f)
            {
                slideMenu.GetComponent<SlideMenuSlideController>().Slide(true);
               
            }
            // This means that you did not move your finger half way to 
            // the opposite mode. Therefore, whichever way you were going
            // is what way you will stay. For example, if you start in the customCharacter
            // mode, and you move your finger past a half way to the standard mode, then
            // release your finger, you will slide to the standard mode. Conversely, if
            // you move your finger just a little bit, and release your finger, you will slide
            // back to the customCharacter mode
            else
            {
                touched = false;
                // After a drag, the menu snaps to whichever side of midpointX it was released on.
                if (slideMenu.transform.position.x < midpointX)
                {

                    slideMenu.GetComponent<SlideMenuSlideController>().Slide(true);
                }
                else
                {
                    slideMenu.GetComponent<SlideMenuSlideController>().Slide(false);
                }
            }
        }
        // Reset in every case, so a release that did not begin on the menu clears stale drag
        // state.
        touched = false;
        distanceFingerMoved = 0;
        touchedHalfwayOrMore = false;
    }
}
