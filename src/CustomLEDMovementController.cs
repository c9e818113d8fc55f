/*
 * Lets the user drag the LED row sideways by pressing this LED. A press on this object's own
 * collider starts the drag. While the button is held, each frame's change in world x since the
 * previous frame goes to TranslateAllLEDs. On release, SlowDownLights is called. Only the LED that
 * was pressed passes on movement, so one drag moves the row once rather than once per LED.
 */
using UnityEngine;

public class CustomLEDMovementController : MonoBehaviour {

    Collider2D hit;
    Vector3 previousPosition;
    private AlternateCustomScreenInstantiator alternateCustomScreen;
    private MarchScreenHandler marchScreenHandler;
    bool touched;

    void Start()
    {
		alternateCustomScreen = GameObject.Find ("Screen Instantiator").GetComponent<AlternateCustomScreenInstantiator> ();
        marchScreenHandler = GameObject.Find("Screen Instantiator").GetComponent<MarchScreenHandler>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            CheckTouch(Input.mousePosition);
        }
        else if (Input.GetMouseButton(0))
        {
            CheckTouch2(Input.mousePosition);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            // Only the LED that started the drag triggers the slow-down, so releasing elsewhere
            // does nothing here.
            if (touched)
            {
				if (alternateCustomScreen.ScreenInstantiated()) {
					alternateCustomScreen.SlowDownLights ();

				} 
				touched = false;
            }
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
                // The starting point of the drag; CheckTouch2 measures each frame's movement from
                // it.
                previousPosition = wp;
                touched = true;
            }
        }
    }

    private void CheckTouch2(Vector3 pos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        if (touched)
        {
			if (alternateCustomScreen.ScreenInstantiated ()) {
				// Sends only this frame's delta: previous x 1.2 and current x 1.5 move every LED
				// by 0.3.
				alternateCustomScreen.TranslateAllLEDs (wp.x - previousPosition.x);
			}
            previousPosition = wp;
        }
    }

    /// <summary>
    /// Ends a drag from outside this component, so the next release does not call SlowDownLights.
    /// </summary>
    public void NotTouched()
    {
        touched = false;
    }

    
}
