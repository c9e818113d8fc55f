using UnityEngine;

/// <summary>
/// Handles the speed and gap arrows. Whether an arrow is up or down is decided once in Start, by
/// its object name.
/// </summary>
public class SpeedArrowTouchHandler : MonoBehaviour
{
    private Collider2D hit1;
    private Collider2D hit2;
    private Collider2D hit3;
    private bool touched;
    private bool upButton;
    private bool downButton;
    private SpriteRenderer spriteRenderer;
    private Color oldColor;
    private ChaseScreenHandler chaseScreenHandler;
    private AlternateCustomScreenInstantiator alternateCustomScreenInstantiator;

    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        // Both components must sit on "Screen Instantiator". Find runs only once, so the object
        // has to exist before this Start.
        chaseScreenHandler = GameObject.Find("Screen Instantiator").GetComponent<ChaseScreenHandler>();
        alternateCustomScreenInstantiator = GameObject.Find("Screen Instantiator").GetComponent<AlternateCustomScreenInstantiator>();
        oldColor = spriteRenderer.color;
        // lets us differentiate up and down buttons
        if (name == "Speed Arrows Up(Clone)" || name == "Gap Up Arrow")
        {
            upButton = true;
        }
        else if (name == "Speed Arrows Down(Clone)" || name == "Gap Down Arrow")
        {
            downButton = true;
        }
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

        if (hit1 != null && hit1.gameObject == gameObject)
        {
            touched = true;
            spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, 0.6f);
        }
    }

    private void CheckTouch2(Vector3 pos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        Vector2 touchPos = new Vector2(wp.x, wp.y);
        hit2 = Physics2D.OverlapPoint(touchPos);

        if (hit2 == null || hit2.gameObject != gameObject)
        {
            // We do this because the function is in update, which means
            // this code will be executed extremely fast (more than once
            // a frame). However, we only need this to execute once
            // when our finger touches the screen, and then once when we
            // lift our finger off
            if (touched)
            {
                touched = false;
                spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, 1f);
            }
        }
    }

    private void CheckTouch3(Vector3 pos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        Vector2 touchPos = new Vector2(wp.x, wp.y);
        hit3 = Physics2D.OverlapPoint(touchPos);
        if (hit3 != null && hit3.gameObject == gameObject && touched)
        {
            // Resets the sprite to full alpha (Color defaults to 1). Unlike the digit arrows,
            // touched is not cleared here, but the next press sets it again anyway.
            spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b);
            // floats the next number forwards or not based on the
            // boolean variable upButton
            if (upButton)
            {
                // Numbers move only on the marching, streaking or chase screens. The arrow's own
                // name is passed so the instantiator can tell which value to change.
                if (alternateCustomScreenInstantiator.IsMarchingScreen() || alternateCustomScreenInstantiator.IsStreakingScreen() || alternateCustomScreenInstantiator.ChaseScreen)
                {
                    alternateCustomScreenInstantiator.FloatSpeedNumber(true, name);
                }
            }
            else if (downButton)
            {
                if (alternateCustomScreenInstantiator.IsMarchingScreen() || alternateCustomScreenInstantiator.IsStreakingScreen() || alternateCustomScreenInstantiator.ChaseScreen)
                {
                    alternateCustomScreenInstantiator.FloatSpeedNumber(false, name);
                }
            }
        }
    }
}
