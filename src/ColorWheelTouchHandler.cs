/*
 * Lets the user drag a selector over the colour wheel, recolouring the lights while dragging. A
 * press starts a drag only when the brightness slider reports its finger lifted and the press
 * lands on this object's collider. While the button stays down, the selector follows the pointer
 * and CalculateNewColor runs every frame; release ends the drag. GetFingerLifted is false while a
 * drag is in progress.
 */
using UnityEngine;

public class ColorWheelTouchHandler : MonoBehaviour
{
    CalculateColor calculateColor;
    Vector3 wp;
    LEDColor color;
    SpriteRenderer whiteTouchDotRenderer;
    Color oldWhiteTouchDotColor;
    GameObject selectorCircle;
    Collider2D hit;
	float touchAngle, newY, newX;
    bool fingerLifted;

    BrightnessSliderTouchHandler brightnessSliderTouchHandler;

    // Use this for initialization
    void Start()
    {
        calculateColor = GameObject.Find("Color Selection Controller").GetComponent<CalculateColor>();
        selectorCircle = GameObject.Find("Selector Circle");
        brightnessSliderTouchHandler = GameObject.Find("Brightness Slider Collision Box").GetComponent<BrightnessSliderTouchHandler>();

        fingerLifted = true;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0) && brightnessSliderTouchHandler.GetFingerLifted())
        {
            CheckTouch(Input.mousePosition);
        }
        if (Input.GetMouseButton(0) && !fingerLifted)
        {
            wp = Camera.main.ScreenToWorldPoint(Input.mousePosition);
			touchAngle = Mathf.Atan2 (wp.y - transform.position.y, wp.x - 0);
			// The vertical offset over the sine of the angle is the pointer's distance from the
			// centre. Beyond 1.994 the selector is pinned to the rim at the same angle, though the
			// colour below is still computed from the raw pointer.
			if ((wp.y - transform.position.y) / Mathf.Sin (touchAngle) > 1.994f) {
				newX = 1.994f * Mathf.Cos (touchAngle);
				newY = (1.994f * Mathf.Sin (touchAngle)) + transform.position.y;
				selectorCircle.transform.position = new Vector3 (newX, newY, -1);
			} else {
				selectorCircle.transform.position = new Vector3 (wp.x, wp.y, -1);
			}
            color = calculateColor.CalculateNewColor(wp.x, wp.y);

        }
        if (Input.GetMouseButtonUp(0) && !fingerLifted)
        {
            fingerLifted = true;
        }
    }

    private void CheckTouch(Vector3 pos)
    {

        wp = Camera.main.ScreenToWorldPoint(pos);
        hit = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
        if (hit != null && hit.gameObject == gameObject)
        {
            fingerLifted = false;
            selectorCircle.transform.position = new Vector3(wp.x, wp.y, -1);
            color = calculateColor.CalculateNewColor(wp.x, wp.y);
        }


    }

    public bool GetFingerLifted()
    {
        return fingerLifted;
    }
}
