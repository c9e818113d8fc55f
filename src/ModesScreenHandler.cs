using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ModesScreenHandler : MonoBehaviour
{
    // Take in the current object's (LED) position, the LED background's position, options for color and animation, etc.
    [SerializeField]
    private GameObject led;
    [SerializeField]
    private GameObject ledBackground;
    [SerializeField]
    private GameObject pointLight;
    [SerializeField]
    private GameObject rainbowText;

    // The following are the game objects that make up the color wheel in the color mode option.
    private GameObject colorWheel;
    private GameObject colorSelectorCircle;
    private GameObject brightnessSlider;
    private GameObject brightnessSliderDot;
    
    // Boolean that checks whether the screen has been instantiated.
    // Preventing an unlimited number of screens from instantiating.
    // Good for mobile devices.
    private bool screenInstantiated;


    // This stores the angular value of each color wheel light's position in the set.
    private int[] colorAngle = new int[5];
    
    // The following are the original positions of the game objects making up the color wheel.
    // They are used to bring the color UI elements back into view.
    private Vector3 colorWheelPosition;
    private Vector3 colorSelectorCirclePosition;
    private Vector3 brightnessSliderPosition;
    private Vector3 brightnessSliderDotPosition;

    // Boolean that calls the rainbow light transformation.
    private bool startRainbow;

    // Variables used to store the current color wheel light layer number, instantiated object's
    // position, and rainbow text GameObject. Retains the GameObject for updates.
    private GameObject instantiatedRainbowText;
    private List<GameObject> ledList;
    private List<GameObject> lightList;
    private int count;

    // Used to pipe the values to the CalculateColor class.
    private CalculateColor calculateColor;
    
    /// <summary>
    /// Methods:
    /// Start
    /// Update
    /// Get Rid of Screen
    /// Bring Back Color UI Elements
    /// Instantiate Screen
    /// </summary>
    
    
    void Start()
    {
        colorWheel = GameObject.Find("Color Wheel");
        colorSelectorCircle = GameObject.Find("Selector Circle");
        brightnessSlider = GameObject.Find("Brightness Slider");
        brightnessSliderDot = GameObject.Find("Brightness Slider Dot");
        
        calculateColor = GameObject.Find("Color Selection Controller").GetComponent<CalculateColor>();
        
        // These positions are taken once at start, so they must be read before anything moves the
        // colour controls.
        colorWheelPosition = colorWheel.transform.position;
        colorSelectorCirclePosition = colorSelectorCircle.transform.position;
        brightnessSliderPosition = brightnessSlider.transform.position;
        brightnessSliderDotPosition = brightnessSliderDot.transform.position;

        ledList = new List<GameObject>();
        lightList = new List<GameObject>();
    }

    // Update is called once per frame
    void Update()
    {
        if (startRainbow)
        {
            foreach (GameObject light in lightList)
            {
                // Each light keeps its own angle, which grows by one degree per frame; count walks
                // 0 to 4 and wraps, so with five lights every light advances once per frame.
                colorAngle[count]++;
                light.GetComponent<Light>().color = calculateColor
                    .CalculateColorFromAngle(colorAngle[count] % 360);
                count = (count + 1) % 5;
            }
        }
    }

    public void GetRidOfScreen()
    {
        if (!screenInstantiated)
        {
            return;
        }
        screenInstantiated = false;
        startRainbow = false;
        // The lights and text slide off to the right and are destroyed on arrival; the next screen
        // brings the colour controls back if it shows them.
        foreach (GameObject background in ledList)
        {
            background.GetComponent<CustomLEDController>().Destroy(10f, 10f);
        }
        instantiatedRainbowText.GetComponent<CustomLEDController>().Destroy(10f, 10f);
        ledList.Clear();
        lightList.Clear();
    }
    
    public void BringBackColorUIElements()
    {
        colorWheel.GetComponent<CustomLEDController>().SetTargetX(colorWheelPosition.x, 10f);
        colorSelectorCircle.GetComponent<CustomLEDController>().SetTargetX(colorSelectorCirclePosition.x, 10f);
        brightnessSlider.GetComponent<CustomLEDController>().SetTargetX(brightnessSliderPosition.x, 10f);
        brightnessSliderDot.GetComponent<CustomLEDController>().SetTargetX(brightnessSliderDotPosition.x, 10f);
    }

    public void InstantiateScreen()
    {
        // Allows for the starting of the InstantiateScreen method from elsewhere
        // in the application. The actuals creation of UI objects occur here,
        // in this method. The "screenInstantiated" boolean prevents an unlimited
        // number of screens from instantiating.
        if (screenInstantiated)
        {
            return;
        }
        screenInstantiated = true;
        // Sends the colour controls and the Save button to x = 10, off to the right, while this
        // screen is shown.
        GetComponent<ScreenManager>().HideColorWheelAndSlider();
        
        
        // Five lights are built, with starting hues 72 degrees apart (0, 72, 144, 216, 288) so
        // they cover the whole colour wheel.
        for (int i = 0; i < 5; i++)
        {
            GameObject instantiatedLED = Instantiate(led,
                new Vector3(-10f - (5 * i), 0f, 0.001f),
                Quaternion.identity);
            // Each LED and its background get a layer from 8 to 12, so each point light can be
            // limited to its own pair.
            instantiatedLED.layer = (i % 5) + 8;
            GameObject instantiatedBackground = Instantiate(ledBackground,
                new Vector3(-10f - (5 * i), 0f, 0f), 
                Quaternion.identity);
            instantiatedBackground.layer = (i % 5) + 8;
            GameObject instantiatedLight = Instantiate(pointLight,
                new Vector3(-10f - (5 * i), 0f, -.2f), Quaternion.identity);
            // The mask holds just that one layer; adding 1 also sets bit 0, the Default layer, so
            // every light also falls on Default objects.
            instantiatedLight.GetComponent<Light>().cullingMask = 1 << ((i % 5) + 8);
            instantiatedLight.GetComponent<Light>().cullingMask += 1;
            // The light and LED are parented to the background, so moving the background moves all
            // three together.
            instantiatedLight.transform.parent = instantiatedBackground.transform;
            instantiatedLight.GetComponent<Light>().color = calculateColor.CalculateColorFromAngle(i * 72);
            instantiatedLED.transform.parent = instantiatedBackground.transform;
            instantiatedBackground.name = "LED " + i;
            colorAngle[i] = i * 72;
            lightList.Add(instantiatedLight);
            ledList.Add(instantiatedBackground);
            ledList[i].GetComponent<CustomLEDController>().SetTargetX(-2 + i, 10f);
        }

        instantiatedRainbowText = Instantiate(rainbowText, new Vector3(-10f, 1.25f, 0f), Quaternion.identity);
        instantiatedRainbowText.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);
        // Update only starts cycling colours once the lights exist and lightList is filled.
        startRainbow = true;

        GameObject reflectiveBackground = GameObject.Find("Reflective Background");
        // Layer 1 is one of the layers the built-in lights skip, so the reflective background
        // stops taking light from them.
        reflectiveBackground.layer = 1;
        
    }
}
