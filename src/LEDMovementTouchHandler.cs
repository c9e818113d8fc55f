/*
 * Drags all LEDs sideways with inertia, then centres the current LED. A press on this collider
 * starts a drag, and each frame's change in x is passed to MoveAllLEDs. After release, while the
 * LEDs are in place, the last movement shrinks by 5% per frame. Once the movement is at most 0.01,
 * correction mode moves all LEDs by 1/15 of the current LED's offset from x = 0 each frame. Within
 * 0.01 of centre, the remainder is applied exactly, motion stops and a point light is requested.
 */
using UnityEngine;

public class LEDMovementTouchHandler : MonoBehaviour {

    Collider2D hit;
    private bool touched, instantiatePointLight, stopMoving, reachedInitialPosition;
    private bool positionCorrectionMode;
    private CustomLEDScreenHandler screenHandler;
    private float previousX, movementDistance;

    // Use this for initialization
    void Start()
    {
        screenHandler = GameObject.Find("Screen Instantiator").GetComponent<CustomLEDScreenHandler>();
        // This flag is only set here; the rest of the code shown never reads it.
        instantiatePointLight = true;
    }

    public bool GetPositionCorrectionMode()
    {
        return positionCorrectionMode;
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            // Any new press anywhere ends correction mode, which GetPositionCorrectionMode reports
            // to other code.
            positionCorrectionMode = false;
            CheckTouch(Input.mousePosition);
        }
        else if (touched && Input.GetMouseButton(0))
        {
            // Measured before previousX is updated, so this is the movement since the last frame.
            movementDistance = Camera.main.ScreenToWorldPoint(Input.mousePosition).x - previousX;
            previousX = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
            screenHandler.MoveAllLEDs(movementDistance);
        }
        else if (!touched && !stopMoving && screenHandler.GetLEDsInPlace())
        {
            if (Mathf.Abs(movementDistance) > 0.01f)
            {
                // Geometric decay: a flick of 0.2 falls to 0.01 or below after about 59 frames.
                movementDistance *= 0.95f;
                screenHandler.MoveAllLEDs(movementDistance);
            }
            else
            {
                if (!positionCorrectionMode)
                {
                    positionCorrectionMode = true;
                }
                // Moves a fixed fraction of the remaining offset: an offset of 1.5 moves by 0.1,
                // leaving 1.4.
                screenHandler.MoveAllLEDs(-(screenHandler.GetCurrentLED().transform.position.x / 15f));
                if (Mathf.Abs(screenHandler.GetCurrentLED().transform.position.x) < 0.01f)
                {
                    stopMoving = true;
                    positionCorrectionMode = false;
                    // Removes the last sub-0.01 offset so the current LED sits exactly at x = 0.
                    screenHandler.MoveAllLEDs(-screenHandler.GetCurrentLED().transform.position.x);
                    screenHandler.InstantiatePointLight();
                }
            }

        }
        else if (Input.GetMouseButtonUp(0))
        {
            touched = false;
        }
    }

    private void CheckTouch(Vector3 pos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        hit = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
        if (hit != null)
        {
            if (hit.gameObject == this.gameObject)
            {
                stopMoving = false;
                previousX = wp.x;
                touched = true;
            }
        }
    }
}
