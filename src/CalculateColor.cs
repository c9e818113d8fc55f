/*
 * Turns a point touched on the colour wheel into red, green and blue values from 0 to 1, then
 * pushes them to the lights and screens. Start records six reference points around the wheel
 * centre, then derives their angles and the angular spans between them. CalculateNewColor uses the
 * touch angle to pick a span for hue and the touch's distance from the centre to blend toward
 * white. It scales by the brightness slider and stores the result in shared colour fields, which
 * the getters, SendCustomString and the UDP sends read. CalculateNewColorNoUDP does the same maths
 * without sending, and LEDColor is a plain holder for the three values.
 */
using UnityEngine;

public class CalculateColor : MonoBehaviour {

	/// <summary>
	/// Reference points on the wheel, placed as offsets from the wheel centre, whose x is taken as
	/// 0 everywhere in this class.
	/// </summary>
	Vector2 colorWheelPosition;
    Vector2 redPosition;
    Vector2 greenPosition;
    Vector2 bluePosition;
    Vector2 yellowPosition;
    Vector2 tealPosition;
    Vector2 purplePosition;

    /// <summary>
    /// Latest colour channels in 0 to 1, reset to 1 before each calculation and read by the getters
    /// and the send methods.
    /// </summary>
    float redColorValue;
    float greenColorValue;
    float blueColorValue;
    /// <summary>
    /// brightnessFactor holds the scale last applied by ScaleLEDBrightness, so the next call can
    /// work out the change from it; both start at 1.
    /// </summary>
    float brightnessFactor;
    float scaleFactor;

    /// <summary>
    /// Angles in degrees, counterclockwise from the positive x axis around the wheel centre; those
    /// below the axis are lifted by 360 so the set rises from red toward purple.
    /// </summary>
    float redAngle;
    float greenAngle;
    float blueAngle;
    float yellowAngle;
    float tealAngle;
    float purpleAngle;
    /// <summary>
    /// Widths of the spans between neighbouring reference angles, used as divisors when placing a
    /// touch within a span.
    /// </summary>
    float redToYellowAngle;
    float yellowToGreenAngle;
    float greenToTealAngle;
    float tealToBlueAngle;
    float bluetoPurpleAngle;
    float purpleToRedAngle;
    /// <summary>
    /// Vertical position of the wheel centre, subtracted from touch y so angles and distances are
    /// taken about the centre.
    /// </summary>
    float wheelPositionY;

    int counter;

	private GameObject LED;

	private SpriteRenderer whiteDotSpriteRenderer;

    private BrightnessSliderTouchHandler brightnessSliderTouchHandler;

    private Light pointLight;

    private UDPSender udpSender;
    private CustomLEDScreenHandler customLEDScreenHandler;
    private AlternateCustomScreenInstantiator alternateCustomScreenInstantiator;
    private ChaseScreenHandler chaseScreenHandler;
    private NumberOfLightsScreenHandler numberOfLightsScreenHandler;
    private MarchScreenHandler marchScreenHandler;
    private StreakScreenHandler streakScreenHandler;

    // Use this for initialization
    void Start () {
		colorWheelPosition = new Vector2 (0f, GameObject.Find ("Color Wheel").transform.position.y);
        // Red lies 1.994 to the right of the centre at the same height, so its angle comes out as
        // 0 and the other spans count up from there.
        redPosition = new Vector2(colorWheelPosition.x + 1.994f, colorWheelPosition.y);
        greenPosition = new Vector2(colorWheelPosition.x - 1.927f, 0.508f + colorWheelPosition.y);
        bluePosition = new Vector2(colorWheelPosition.x + 0.165f, -1.979f + colorWheelPosition.y);
        yellowPosition = new Vector2(colorWheelPosition.x - 1.025f, 1.707f + colorWheelPosition.y);
        tealPosition = new Vector2(colorWheelPosition.x - 1.571f, -1.247f + colorWheelPosition.y);
        purplePosition = new Vector2(colorWheelPosition.x + 1.739f, -0.995f + colorWheelPosition.y);
        wheelPositionY = GameObject.Find("Color Wheel").transform.position.y;
        brightnessSliderTouchHandler = GameObject.Find("Brightness Slider Collision Box").GetComponent<BrightnessSliderTouchHandler>();
        // Both start at 1, meaning no dimming.
        brightnessFactor = 1f;
        scaleFactor = 1f;

        // White until the first touch is processed.
        redColorValue = 1f;
        greenColorValue = 1f;
        blueColorValue = 1f;
        udpSender = GameObject.Find("HTTP Request Handler").GetComponent<UDPSender>();
        customLEDScreenHandler = GameObject.Find("Screen Instantiator").GetComponent<CustomLEDScreenHandler>();
        numberOfLightsScreenHandler = GameObject.Find("Screen Instantiator").GetComponent<NumberOfLightsScreenHandler>();
        chaseScreenHandler = GameObject.Find("Screen Instantiator").GetComponent<ChaseScreenHandler>();
        alternateCustomScreenInstantiator = GameObject.Find("Screen Instantiator").GetComponent<AlternateCustomScreenInstantiator>();
        marchScreenHandler = GameObject.Find("Screen Instantiator").GetComponent<MarchScreenHandler>();
        streakScreenHandler = GameObject.Find("Screen Instantiator").GetComponent<StreakScreenHandler>();
        // Must run after the positions and wheelPositionY are set, since the angles are measured
        // from them.
        CalculateColorAngles();
    }
		
    /// <summary>
    /// Return the channel from the most recent CalculateNewColor or CalculateNewColorNoUDP call, or
    /// 1 before any call.
    /// </summary>
    public float GetRedColorValue()
    {
        return redColorValue;
    }

    public float GetGreenColorValue()
    {
        return greenColorValue;
    }

    public float GetBlueColorValue()
    {
        return blueColorValue;
    }

    // Update is called once per frame
    void Update() {
    }

    private void CalculateColorAngles()
    {
        // Atan2 yields -180 to 180 degrees; blue, teal and purple sit below the centre, so 360 is
        // added to them to keep the sequence rising.
        redAngle = (180 / Mathf.PI) * Mathf.Atan2(redPosition.y - wheelPositionY, redPosition.x - 0);
        greenAngle = (180 / Mathf.PI) * Mathf.Atan2(greenPosition.y - wheelPositionY, greenPosition.x - 0);
        blueAngle = 360 + (180 / Mathf.PI) * Mathf.Atan2(bluePosition.y - wheelPositionY, bluePosition.x - 0);
        // For example yellow at (-1.025, 1.707) gives about 121 degrees, and blue at (0.165,
        // -1.979) gives about -85, stored as about 275.
        yellowAngle = (180 / Mathf.PI) * Mathf.Atan2(yellowPosition.y - wheelPositionY, yellowPosition.x - 0);
        tealAngle = 360 + (180 / Mathf.PI) * Mathf.Atan2(tealPosition.y - wheelPositionY, tealPosition.x - 0);
        purpleAngle = 360 + (180 / Mathf.PI) * Mathf.Atan2(purplePosition.y - wheelPositionY, purplePosition.x - 0);

        // The spans depend on these angles, so they are recomputed right after them.
        CalculateDifferenceAngles();
    }

    private void CalculateDifferenceAngles()
    {
        // Because red is at 0, the running sum of spans up to a colour equals that colour's angle;
        // CalculateNewColor subtracts these sums to get the offset into the current span. Yellow
        // near 121 and green near 165 give a yellow-to-green span near 44.
        redToYellowAngle = yellowAngle - redAngle;
        yellowToGreenAngle = greenAngle - yellowAngle;
        greenToTealAngle = tealAngle - greenAngle;
        tealToBlueAngle = blueAngle - tealAngle;
        bluetoPurpleAngle = purpleAngle - tealAngle;
        // The last span runs from purple up to a full turn, where red starts again at 0.
        purpleToRedAngle = 360 - purpleAngle;
    }

    /// <summary>
    /// Maps an angle in degrees to a colour in fixed 60-degree bands. Any angle of 360 or more, and
    /// any negative angle below 0, matches no band and returns black.
    /// </summary>
    public Color CalculateColorFromAngle(float angle)
    {
        // Six equal 60-degree bands cover one full turn; in each, one channel ramps while the
        // other two sit at 0 or 1.
        float bandWidth = 60f;
        float twoBands = (2 * bandWidth);
        float threeBands = (3 * bandWidth);
        float fourBands = (4 * bandWidth);
        float fiveBands = (5 * bandWidth);

        // These stay 0 when no band matches, which gives black.
        float red = 0, green = 0, blue = 0;

        if (angle < bandWidth)
        {
            red = 1f;
            green = angle / bandWidth;
            blue = 0;
        }
        else if (angle < twoBands)
        {
            // For example 90 degrees lands here: red = 1 - (90 - 60) / 60 = 0.5, green 1, blue 0.
            red = 1f - (angle - bandWidth) / bandWidth;
            green = 1f;
            blue = 0;
        }
        else if (angle < threeBands)
        {
            red = 0;
            green = 1f;
            blue = (angle - twoBands) / bandWidth;
        }

        else if (angle < fourBands)
        {
            red = 0;
            green = 1f - (angle - threeBands) / bandWidth;
            blue = 1f;
        }
        else if (angle < fiveBands)
        {
            red = (angle - fourBands) / bandWidth;
            green = 0;
            blue = 1f;
        }
        else if (angle < 360)
        {
            red = 1f;
            green = 0;
            blue = 1f - (angle - fiveBands) / bandWidth;
        }

        return new Color(red, green, blue);
    }

    /// <summary>
    /// Computes the colour for a touch at world point (x, y), then sends and shows it according to
    /// which screen is open, and returns it; the brightness slider is read once at the start and
    /// scales every channel.
    /// </summary>
    public LEDColor CalculateNewColor(float x, float y)
    {
        redColorValue = 1f;
        greenColorValue = 1f;
        blueColorValue = 1f;
        float newAngle;
        float brightnessValue = brightnessSliderTouchHandler.GetBrightness();
        // If either world coordinate is exactly 0, the angle is not computed and is fixed at 45
        // degrees.
        if (x != 0f && y != 0f)
        {
            newAngle = (180f / Mathf.PI) * Mathf.Atan2(y - wheelPositionY, x - 0f);
        }
        else
        {
            newAngle = 45f;
        }
        // Negative angles are shifted by a full turn so the angle lies in 0 to 360, matching how
        // the reference angles were stored; -90 becomes 270.
        if (newAngle < 0)
        {
            newAngle = (180 + (180 + newAngle));
        }
        // With the thresholds from Start rising yellow, green, teal, blue, purple, each angle from
        // 0 up to 360 lands in one branch. In every branch (y - wheelPositionY) / sin(angle) is
        // the distance from the centre, because the vertical offset is distance times sine, and
        // dividing by 1.994 makes the rim 1. The channel that is on at full hue gets the
        // brightness, the ramping channel is blended toward 1 near the centre, and the off channel
        // is 1 minus that normalised distance.
        if (newAngle < yellowAngle)
        {
            redColorValue = 1f * brightnessValue;
            redColorValue = Mathf.Clamp(brightnessValue, 0f, 1f);
            // Green is the fraction of the red-to-yellow span covered; 60 degrees over a span near
            // 121 gives about 0.5.
            greenColorValue = Mathf.Clamp((newAngle / redToYellowAngle), 0, 1);
			float temp = 1 - greenColorValue;
			// Blends green toward 1 as the touch nears the centre: green 0.5 with a touch halfway
			// out gives 0.5 + 0.5 - 0.5 × 0.5 = 0.75, before brightness.
			greenColorValue = greenColorValue + (temp - (temp * ((y - wheelPositionY) / Mathf.Sin (Mathf.PI / 180f * newAngle) / 1.994f)));
			greenColorValue = Mathf.Clamp (greenColorValue*brightnessValue, 0, 1);
			// Blue is 1 at the centre, 0.5 halfway out and 0 at the rim; the clamp turns negative
			// values from beyond the rim into 0.
			blueColorValue = 1 - ((y - wheelPositionY) / Mathf.Sin(Mathf.PI / 180f *newAngle) / 1.994f);
            blueColorValue = Mathf.Clamp(blueColorValue*brightnessValue, 0f, 1f);
        }
        else if (newAngle < greenAngle)
        {
            // Red falls from 1 at yellow to 0 at green; an angle of 143 with yellow near 121 and a
            // span near 44 gives 1 - 22/44 = 0.5.
            redColorValue = Mathf.Clamp(1f - ((newAngle - redToYellowAngle) / yellowToGreenAngle), 0f, 1f);
			float temp = 1 - redColorValue;
			redColorValue = redColorValue + (temp - (temp * ((y - wheelPositionY) / Mathf.Sin (Mathf.PI / 180f * newAngle) / 1.994f)));
			redColorValue = Mathf.Clamp (redColorValue*brightnessValue, 0, 1);
            greenColorValue = Mathf.Clamp(brightnessValue, 0f, 1f);
			blueColorValue = 1 - ((y - wheelPositionY) / Mathf.Sin(Mathf.PI / 180f *newAngle) / 1.994f);
            blueColorValue = Mathf.Clamp(blueColorValue*brightnessValue, 0f, 1f);
        }
        else if (newAngle < tealAngle)
        {
			// From green to teal red is the off channel, while blue ramps up with the offset past
			// green.
			redColorValue = 1 - ((y - wheelPositionY)/ Mathf.Sin(Mathf.PI / 180f*newAngle) / 1.994f);
			redColorValue = Mathf.Clamp(redColorValue*brightnessValue, 0f, 1f);
            greenColorValue = Mathf.Clamp(brightnessValue, 0f, 1f);
            blueColorValue = Mathf.Clamp((newAngle - redToYellowAngle - yellowToGreenAngle) / greenToTealAngle, 0f, 1f);
			float temp = 1 - blueColorValue;
			blueColorValue = blueColorValue + (temp - (temp * ((y - wheelPositionY) / Mathf.Sin (Mathf.PI / 180f * newAngle) / 1.994f)));
			blueColorValue = Mathf.Clamp (blueColorValue*brightnessValue, 0, 1);
        }
        else if (newAngle < blueAngle)
        {
			redColorValue = 1 - ((y - wheelPositionY)/ Mathf.Sin(Mathf.PI / 180f*newAngle) / 1.994f);
			redColorValue = Mathf.Clamp(redColorValue*brightnessValue, 0f, 1f);
            // Green falls from 1 at teal to 0 at blue.
            greenColorValue = Mathf.Clamp(1f - ((newAngle - redToYellowAngle - yellowToGreenAngle-greenToTealAngle) / tealToBlueAngle), 0f, 1f);
			float temp = 1 - greenColorValue;
			greenColorValue = greenColorValue + (temp - (temp * ((y - wheelPositionY) / Mathf.Sin (Mathf.PI / 180f * newAngle) / 1.994f)));
			greenColorValue = Mathf.Clamp (greenColorValue*brightnessValue, 0, 1);
            blueColorValue = Mathf.Clamp(brightnessValue, 0f, 1f);
        }
        else if (newAngle < purpleAngle)
        {
			// Red rises toward purple; the fraction is doubled before clamping, so red reaches 1
			// once the offset past blue is half of bluetoPurpleAngle.
			redColorValue = Mathf.Clamp(2f * ((newAngle - redToYellowAngle - yellowToGreenAngle-greenToTealAngle-tealToBlueAngle) / bluetoPurpleAngle), 0f, 1f);
			float temp = 1 - redColorValue;
			redColorValue = redColorValue + (temp - (temp * ((y - wheelPositionY) / Mathf.Sin (Mathf.PI / 180f * newAngle) / 1.994f)));
			redColorValue = Mathf.Clamp (redColorValue*brightnessValue, 0, 1);

            // Green is off in this span, so it carries only the whiteness from nearness to the
            // centre.
            greenColorValue = 1f - ((y - wheelPositionY) / Mathf.Sin(Mathf.PI / 180f * newAngle) / 1.994f);
            greenColorValue = Mathf.Clamp(greenColorValue*brightnessValue, 0f, 1f);

            blueColorValue = Mathf.Clamp(brightnessValue, 0f, 1f);
        }
        else if (newAngle < 360)
        {
            // From purple back round to red, red is full and blue falls from 1 at purple to 0 at a
            // full turn.
            redColorValue = Mathf.Clamp(brightnessValue, 0f, 1f);
            greenColorValue = 1f - ((y - wheelPositionY) / Mathf.Sin(Mathf.PI / 180f *newAngle) / 1.994f);
            greenColorValue = Mathf.Clamp(greenColorValue*brightnessValue, 0f, 1f);
            blueColorValue = Mathf.Clamp((360f - newAngle) / purpleToRedAngle, 0f, 1f);
			float temp = 1 - blueColorValue;
			blueColorValue = blueColorValue + (temp - (temp * ((y - wheelPositionY) / Mathf.Sin (Mathf.PI / 180f * newAngle) / 1.994f)));
			blueColorValue = Mathf.Clamp (blueColorValue*brightnessValue, 0, 1);
        }

        // Screens are tested in this order and the first match wins. The custom LED screen sends
        // to the selected LED alone, and the others broadcast. If the number-of-lights screen is
        // open and nothing before it matched, nothing is sent.
        if (customLEDScreenHandler.GetScreenInstantiated())
        {
            SendCustomString(customLEDScreenHandler.GetCurrentLED().GetComponent<CustomLEDController>().GetLEDNumber());
            customLEDScreenHandler.SetBlueprintColor(redColorValue, greenColorValue, blueColorValue);
            // Colours the first child of the selected LED that has a Light, then stops.
            for(int i = 0; i < customLEDScreenHandler.GetCurrentLED().transform.childCount; i++)
            {
                if(customLEDScreenHandler.GetCurrentLED().transform.GetChild(i).GetComponent<Light>() != null)
                {
                    SendCustomString(customLEDScreenHandler.GetCurrentLED().GetComponent<CustomLEDController>().GetLEDNumber());
                    customLEDScreenHandler.GetCurrentLED().transform.GetChild(i).GetComponent<Light>().color = new Color(redColorValue, greenColorValue, blueColorValue);
                    customLEDScreenHandler.SetBlueprintColor(redColorValue, greenColorValue, blueColorValue);
                    break;
                }
            }
        }
        else if (marchScreenHandler.ScreenInstantiated() || streakScreenHandler.ScreenInstantiated() || alternateCustomScreenInstantiator.ChaseScreen)
        {
            // Channels become 0 to 255 integers by truncation, so 0.5 becomes 127.
            udpSender.SendString((int) (redColorValue * 255), (int) (greenColorValue * 255), (int) (blueColorValue * 255));
            alternateCustomScreenInstantiator.SetLEDColor(redColorValue, greenColorValue, blueColorValue);
            // The speed text light takes the colour, and the gap text light does too when the
            // streak screen is open.
            GameObject.Find("Speed Text(Clone)").GetComponentInChildren<Light>().color = new Color(redColorValue, greenColorValue, blueColorValue);
           if(streakScreenHandler.ScreenInstantiated())
            {
                GameObject.Find("Gap Text(Clone)").GetComponentInChildren<Light>().color = new Color(redColorValue, greenColorValue, blueColorValue);
            }
        }
        else if(alternateCustomScreenInstantiator.ScreenInstantiated())
        {
            udpSender.SendString((int)(redColorValue * 255), (int)(greenColorValue * 255), (int)(blueColorValue * 255));
            alternateCustomScreenInstantiator.SetLEDColor(redColorValue, greenColorValue, blueColorValue);
        }
        else if(chaseScreenHandler.ScreenInstantiated())
        {
            udpSender.SendString((int)(redColorValue * 255), (int)(greenColorValue * 255), (int)(blueColorValue * 255));
            chaseScreenHandler.ChangeColor(new Color(redColorValue, greenColorValue, blueColorValue));
        }
        else if(!customLEDScreenHandler.GetScreenInstantiated() && !numberOfLightsScreenHandler.ScreenInstantiated())
        {
            udpSender.SendString((int)(redColorValue * 255), (int)(greenColorValue * 255), (int)(blueColorValue * 255));

            // The point light is cached after the first successful lookup, and later calls reuse
            // it.
            if (pointLight == null && GameObject.Find("Point Light") != null)
            {
                pointLight = GameObject.Find("Point Light").GetComponent<Light>();
            }

            if (pointLight != null)
            {
                pointLight.color = new Color(redColorValue, greenColorValue, blueColorValue);
            }

            // The text light is looked up on every call and skipped when absent.
            if(GameObject.Find("Text Light") != null)
            {
                GameObject.Find("Text Light").GetComponent<Light>().color = new Color(redColorValue, greenColorValue, blueColorValue);
            }
        }

        // The returned holder carries the same values now stored in the fields.
        return new LEDColor(redColorValue, greenColorValue, blueColorValue);
    }

    /// <summary>
    /// Same colour computation as CalculateNewColor, with no sending or scene updates; it still
    /// overwrites the shared fields, so later getter calls and SendCustomString use this colour.
    /// </summary>
    public LEDColor CalculateNewColorNoUDP(float x, float y)
    {
		redColorValue = 1f;
		greenColorValue = 1f;
		blueColorValue = 1f;
		float newAngle;
		float brightnessValue = brightnessSliderTouchHandler.GetBrightness();
		if (x != 0f && y != 0f)
		{
			newAngle = (180f / Mathf.PI) * Mathf.Atan2(y - wheelPositionY, x - 0f);
		}
		else
		{
			newAngle = 45f;
		}
		if (newAngle < 0)
		{
			newAngle = (180 + (180 + newAngle));
		}
		if (newAngle < yellowAngle)
		{
			redColorValue = 1f * brightnessValue;
			redColorValue = Mathf.Clamp(brightnessValue, 0f, 1f);
			greenColorValue = Mathf.Clamp((newAngle / redToYellowAngle), 0, 1);
			float temp = 1 - greenColorValue;
			greenColorValue = greenColorValue + (temp - (temp * ((y - wheelPositionY) / Mathf.Sin (Mathf.PI / 180f * newAngle) / 1.994f)));
			greenColorValue = Mathf.Clamp (greenColorValue*brightnessValue, 0, 1);
			blueColorValue = 1 - ((y - wheelPositionY) / Mathf.Sin(Mathf.PI / 180f *newAngle) / 1.994f);
			blueColorValue = Mathf.Clamp(blueColorValue*brightnessValue, 0f, 1f);
		}
		else if (newAngle < greenAngle)
		{
			redColorValue = Mathf.Clamp(1f - ((newAngle - redToYellowAngle) / yellowToGreenAngle), 0f, 1f);
			float temp = 1 - redColorValue;
			redColorValue = redColorValue + (temp - (temp * ((y - wheelPositionY) / Mathf.Sin (Mathf.PI / 180f * newAngle) / 1.994f)));
			redColorValue = Mathf.Clamp (redColorValue*brightnessValue, 0, 1);
			greenColorValue = Mathf.Clamp(brightnessValue, 0f, 1f);
			blueColorValue = 1 - ((y - wheelPositionY) / Mathf.Sin(Mathf.PI / 180f *newAngle) / 1.994f);
			blueColorValue = Mathf.Clamp(blueColorValue*brightnessValue, 0f, 1f);
		}
		else if (newAngle < tealAngle)
		{
			redColorValue = 1 - ((y - wheelPositionY)/ Mathf.Sin(Mathf.PI / 180f*newAngle) / 1.994f);
			redColorValue = Mathf.Clamp(redColorValue*brightnessValue, 0f, 1f);
			greenColorValue = Mathf.Clamp(brightnessValue, 0f, 1f);
			blueColorValue = Mathf.Clamp((newAngle - redToYellowAngle - yellowToGreenAngle) / greenToTealAngle, 0f, 1f);
			float temp = 1 - blueColorValue;
			blueColorValue = blueColorValue + (temp - (temp * ((y - wheelPositionY) / Mathf.Sin (Mathf.PI / 180f * newAngle) / 1.994f)));
			blueColorValue = Mathf.Clamp (blueColorValue*brightnessValue, 0, 1);
		}
		else if (newAngle < blueAngle)
		{
			redColorValue = 1 - ((y - wheelPositionY)/ Mathf.Sin(Mathf.PI / 180f*newAngle) / 1.994f);
			redColorValue = Mathf.Clamp(redColorValue*brightnessValue, 0f, 1f);
			greenColorValue = Mathf.Clamp(1f - ((newAngle - redToYellowAngle - yellowToGreenAngle-greenToTealAngle) / tealToBlueAngle), 0f, 1f);
			float temp = 1 - greenColorValue;
			greenColorValue = greenColorValue + (temp - (temp * ((y - wheelPositionY) / Mathf.Sin (Mathf.PI / 180f * newAngle) / 1.994f)));
			greenColorValue = Mathf.Clamp (greenColorValue*brightnessValue, 0, 1);
			blueColorValue = Mathf.Clamp(brightnessValue, 0f, 1f);
		}
		else if (newAngle < purpleAngle)
		{
			redColorValue = Mathf.Clamp(2f * ((newAngle - redToYellowAngle - yellowToGreenAngle-greenToTealAngle-tealToBlueAngle) / bluetoPurpleAngle), 0f, 1f);
			float temp = 1 - redColorValue;
			redColorValue = redColorValue + (temp - (temp * ((y - wheelPositionY) / Mathf.Sin (Mathf.PI / 180f * newAngle) / 1.994f)));
			redColorValue = Mathf.Clamp (redColorValue*brightnessValue, 0, 1);

			greenColorValue = 1f - ((y - wheelPositionY) / Mathf.Sin(Mathf.PI / 180f * newAngle) / 1.994f);
			greenColorValue = Mathf.Clamp(greenColorValue*brightnessValue, 0f, 1f);

			blueColorValue = Mathf.Clamp(brightnessValue, 0f, 1f);
		}
		else if (newAngle < 360)
		{
			redColorValue = Mathf.Clamp(brightnessValue, 0f, 1f);
			greenColorValue = 1f - ((y - wheelPositionY) / Mathf.Sin(Mathf.PI / 180f *newAngle) / 1.994f);
			greenColorValue = Mathf.Clamp(greenColorValue*brightnessValue, 0f, 1f);
			blueColorValue = Mathf.Clamp((360f - newAngle) / purpleToRedAngle, 0f, 1f);
			float temp = 1 - blueColorValue;
			blueColorValue = blueColorValue + (temp - (temp * ((y - wheelPositionY) / Mathf.Sin (Mathf.PI / 180f * newAngle) / 1.994f)));
			blueColorValue = Mathf.Clamp (blueColorValue*brightnessValue, 0, 1);
		}

		return new LEDColor(redColorValue, greenColorValue, blueColorValue);
	}

    public void SendCustomString(int ledNumber)
    {
        // Sends the current shared colour as 0 to 255 integers, addressed to one LED number.
        udpSender.SendCustomLightString(ledNumber, (int) (redColorValue * 255), (int)(greenColorValue * 255), (int)(blueColorValue * 255));
    }

    /// <summary>
    /// Adjusts the LED sprite by the change between the previous scale and the new one, not by the
    /// scale itself. Going from 1 to 0.5 with red at 1 lowers the white dot's current red by 0.5.
    /// Repeating the same scale gives a delta of 0 and copies the dot's colour unchanged.
    /// </summary>
    public void ScaleLEDBrightness(float scaleFactor)
    {

        // scaleFactor = 0 -> LED brightness = 0
        // scaleFactor = 1 -> LED brightness is normal

        this.scaleFactor = scaleFactor;

        // Stays 0 when the scale is unchanged.
        float deltaBrightnessFactor = 0;

        if (brightnessFactor != scaleFactor)
        {
            deltaBrightnessFactor = brightnessFactor - scaleFactor;
        }

        brightnessFactor = scaleFactor;

        float newRed, newGreen, newBlue;
        newRed = whiteDotSpriteRenderer.color.r; // get old color from the white dot
        newGreen = whiteDotSpriteRenderer.color.g;
        newBlue = whiteDotSpriteRenderer.color.b;

        newRed -= redColorValue * deltaBrightnessFactor; // subtract the delta percentage from the color value
        newGreen -= greenColorValue * deltaBrightnessFactor;
        newBlue -= blueColorValue * deltaBrightnessFactor;

        Debug.Log("newRed = " + newRed);
        Debug.Log("newGreen = " + newGreen);
        Debug.Log("newBlue = " + newBlue);
        // set new LED brightness
        LED.GetComponent<SpriteRenderer>().color = new Color(newRed, newGreen, newBlue);
    }
}

/// <summary>
/// Plain mutable holder for one colour's red, green and blue values, as returned by the colour
/// calculations.
/// </summary>
public class LEDColor
{
    private float red;
    private float green;
    private float blue;

    public LEDColor(float red, float green, float blue)
    {
        this.red = red;
        this.green = green;
        this.blue = blue;
    }

    public float GetRed()
    {
        return red;
    }

    public float GetGreen()
    {
        return green;
    }

    public float GetBlue()
    {
        return blue;
    }

    public void SetRed(float red)
    {
        this.red = red;
    }

    public void SetGreen(float green)
    {
        this.green = green;
    }

    public void SetBlue(float blue)
    {
        this.blue = blue;
    }
}
