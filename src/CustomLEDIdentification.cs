/*
 * Watches whether this LED is within 0.5 world units of x = 0 and reports each entry into that
 * zone to AlternateCustomScreenInstantiator. currentLED makes the check edge-triggered.
 * SetNewCurrentLED fires once when the LED enters, and the flag clears when it leaves. The
 * background layer changes only if the LED is not sliding vertically, not being destroyed, and the
 * screen has been instantiated.
 */
using UnityEngine;

public class CustomLEDIdentification : MonoBehaviour {

    private int ledNumber;
    private bool currentLED;
    private AlternateCustomScreenInstantiator alternateCustomScreen;
    private MarchScreenHandler marchScreen;
    private VerticalLEDSlider verticalSlider;

    void Awake()
    {
        // Needs a "Screen Instantiator" object in the scene and a VerticalLEDSlider on this same
        // object, or later calls fail.
        alternateCustomScreen = GameObject.Find("Screen Instantiator").GetComponent<AlternateCustomScreenInstantiator>();
        marchScreen = GameObject.Find("Screen Instantiator").GetComponent<MarchScreenHandler>();
        verticalSlider = GetComponent<VerticalLEDSlider>();
    }

	void Update () {
        if (!currentLED)
        {
            if (Mathf.Abs(transform.position.x) <= 0.5f)
            {
				currentLED = true;
				alternateCustomScreen.SetNewCurrentLED (ledNumber);
				if (!verticalSlider.Sliding () && !GetComponent<CustomLEDController> ().GetDestroyed () && GameObject.Find ("Screen Instantiator").GetComponent<AlternateCustomScreenInstantiator> ().ScreenInstantiated ()) {
					alternateCustomScreen.ChangeBackgroundLayer ();
				}
            }
        }
        else if (currentLED)
        {
            // Clearing the flag outside the zone lets the next entry report again.
            if (Mathf.Abs(transform.position.x) > 0.5f)
            {
                currentLED = false;
            }
        }
	}

    public void SetLEDNumber(int ledNumber)
    {
        this.ledNumber = ledNumber;
    }

    public int GetLEDNumber()
    {
        return this.ledNumber;
    }
}
