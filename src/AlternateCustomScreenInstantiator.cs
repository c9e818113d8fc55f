/*
 * Builds and runs a horizontally scrolling row of LED tiles for composing a colour pattern. It has
 * a plain mode and marching, streaking and chase modes, which add speed controls, and for
 * streaking also gap controls. A mode is chosen by SetAsMarchingScreen, SetAsStreakingScreen or
 * ChaseScreen before InstantiateScreen slides the first LED, a plus button, a set-pattern button
 * and title texts in from off screen; GetRidOfScreen animates them away and clears the mode.
 * ledList holds each LED's background object left to right, and currentLEDNumber indexes the
 * selected one, which the colour, culling-mask and centring methods act on. Drags arrive through
 * TranslateAllLEDs, after which Update runs SlowLights for coasting or CenterLights to bring the
 * selected LED to x = 0, and the Get*Pattern methods read every LED's light colour plus the shown
 * digits into a SavedPatternBlueprint.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Lighting uses five layers, 8 to 12: the LED at index n sits on layer (n % 5) + 8 and its light's
/// mask holds bit 8 + n % 5, so adjacent LEDs never share a layer and one LED's light does not
/// reach its neighbours; index 6, for example, uses layer 9.
/// </summary>
public class AlternateCustomScreenInstantiator : MonoBehaviour
{
    [SerializeField] private GameObject led;
    [SerializeField] private GameObject ledBackground;
    [SerializeField] private GameObject plusSign;
    [SerializeField] private GameObject pointLight;
    [SerializeField] private GameObject selectionSquare;
    [SerializeField] private GameObject setPatternButton;

    [SerializeField] private GameObject customText;
    [SerializeField] private GameObject marchingText;
    [SerializeField] private GameObject streakingText;
    [SerializeField] private GameObject chaseText;
    [SerializeField] private GameObject speedText;
    [SerializeField] private GameObject upArrow;
    [SerializeField] private GameObject downArrow;
    /// <summary>
    /// Digit prefabs for the speed and gap readouts; their clones are recognised later only by
    /// names of the form "Speed Numbers N(Clone)", so GetSpeed and the number lookups depend on
    /// those names.
    /// </summary>
    [SerializeField] private GameObject one;
    [SerializeField] private GameObject two;
    [SerializeField] private GameObject three;
    [SerializeField] private GameObject four;
    [SerializeField] private GameObject five;
    [SerializeField] private GameObject six;
    [SerializeField] private GameObject seven;
    [SerializeField] private GameObject eight;
    [SerializeField] private GameObject nine;
    [SerializeField] private GameObject gapText;

    [SerializeField] private GameObject smallPatternButton;

    /// <summary>
    /// Moves with the row during drags and centring, and each new LED is placed one unit to its
    /// left.
    /// </summary>
    private GameObject instantiatedPlusButton;
    private GameObject instantiatedSetPatternButton;
    private GameObject instantiatedSelectionSquare;
    private GameObject instantiatedCustomText;
    private GameObject textLight;
    private GameObject instantiatedTextLight;
    private GameObject instantiatedSpeedText;
    /// <summary>
    /// Point Light child of the speed text, found by name in each mode's extras; chase mode colours
    /// it from the first LED.
    /// </summary>
    private GameObject speedPointLight;
    private GameObject instantiatedUpArrow;
    private GameObject instantiatedDownArrow;
    /// <summary>
    /// Replaced by a fresh clone whenever an arrow changes the digit, and its name is what GetSpeed
    /// reads.
    /// </summary>
    private GameObject instantiatedSpeedNumber;
    private GameObject instantiatedGapText;
    private GameObject instantiatedGapUpArrow;
    private GameObject instantiatedGapNumber;
    private GameObject instantiatedGapDownArrow;
    private GameObject instantiatedBaseColorSlide;

    /// <summary>
    /// Background objects of the LEDs in creation order; for LEDs added by InstantiateNewLED the
    /// index equals the number given to CustomLEDIdentification.
    /// </summary>
    private List<GameObject> ledList = new List<GameObject>();

    private bool screenInstantiated = false;
    private bool instantiatingNewLED = false;
    private bool correctLEDPositions = false;
    /// <summary>
    /// At most one of slowDownLights and centerLights drives a frame in Update, and slowDownLights
    /// is checked first.
    /// </summary>
    private bool slowDownLights = false;
    private bool centerLights = false;
    /// <summary>
    /// Set before InstantiateScreen and cleared in GetRidOfScreen; if several are set,
    /// InstantiateScreen and GetRidOfScreen both favour marching, then streaking, then chase.
    /// </summary>
    private bool marchingScreen = false;
    private bool streakingScreen = false;
    private bool chaseScreen = false;

    /// <summary>
    /// Index into ledList of the selected LED; every method that indexes with it needs it below
    /// ledList.Count.
    /// </summary>
    private int currentLEDNumber = 0;
    private int ledNumber = 0;
    /// <summary>
    /// Layer handed to the slider of the most recently added LED.
    /// </summary>
    private int layerNumber = 0;
    /// <summary>
    /// Count of LEDs created, raised by InstantiateScreen and InstantiateNewLED; GetNumberOfLights
    /// reports ledList.Count instead.
    /// </summary>
    private int ledCount = 0;

    /// <summary>
    /// Last horizontal drag step; SlowLights keeps applying it with decay, so it serves as the
    /// row's momentum.
    /// </summary>
    private float transformX = 0.0f;
    /// <summary>
    /// Signed x of the selected LED; CenterLights moves the whole row by a fraction of it each
    /// frame.
    /// </summary>
    private float currentDistanceFromCenter = 0.0f;
    private float speed = 5.0f;

    private CalculateColor calculateColor;

    void Awake()
    {
        // The scene must contain an object with this exact name carrying CalculateColor; otherwise
        // Find returns null and the GetComponent call throws.
        calculateColor = GameObject.Find("Color Selection Controller").GetComponent<CalculateColor>();
    }

    // Update is called once per frame
    void Update()
    {
        // Coasting takes priority; SlowLights itself hands over to centring by setting
        // centerLights once it stops.
        if (slowDownLights)
        {
            SlowLights();
        }
        else if (centerLights)
        {
            CenterLights();
        }
    }

    public bool ScreenInstantiated()
    {
        return screenInstantiated;
    }

    public void SlowDownLights()
    {
        slowDownLights = true;
    }

    /// <summary>
    /// The mode setters only raise a flag, so they affect which extras InstantiateScreen builds
    /// only if called before it.
    /// </summary>
    public void SetAsMarchingScreen()
    {
        marchingScreen = true;
    }

    public bool ChaseScreen
    {
        get { return chaseScreen; }
        set { chaseScreen = value; }
    }

    public bool IsMarchingScreen()
    {
        return marchingScreen;
    }

    public void SetAsStreakingScreen()
    {
        streakingScreen = true;
    }
    
    public bool IsStreakingScreen()
    {
        return streakingScreen;
    }

    /// <summary>
    /// Does nothing if the screen already exists; otherwise creates the first LED and the controls,
    /// and only at the end marks the screen as instantiated.
    /// </summary>
    public void InstantiateScreen()
    {
        if (screenInstantiated)
        {
            return;
        }

        // The returned flag decides the first LED's colour below: when true the LED starts white,
        // otherwise it takes the colour under the selector circle.
        bool deactivatedAlready = GetComponent<ScreenManager>().BringBackColorWheelAndSlider();

        // Move the mini save button up
        GameObject.Find("Save Button").GetComponent<VerticalSlide>().SetTargetY(4.58f);

        // Instantiate the gameobjects on the scene
        GameObject selectorCircle = GameObject.Find("Selector Circle");
        // Parts of the LED row start off screen to the right and text starts to the left;
        // SetTargetX(target, 10) slides each into place, and the selection square settles at x 0,
        // where the selected LED is centred.
        instantiatedSelectionSquare = Instantiate(selectionSquare,
            new Vector3(10.0f, 3.5f, 0.0f),
            Quaternion.identity);
        instantiatedSelectionSquare.GetComponent<CustomLEDController>().SetTargetX(0.0f, 10.0f);
        GameObject instantiatedLED = Instantiate(led,
            new Vector3(15.0f, 3.5f, 0.0f),
            Quaternion.identity);
        // Layer 8 is the layer of index 0, matching the mask its light gets below.
        instantiatedLED.layer = 8;

        GameObject instantiatedPointLight = Instantiate(pointLight,
            new Vector3(15.0f, 3.5f, -0.1f),
            Quaternion.identity);
        LEDColor ledColor;
        if (!deactivatedAlready)
        {
            // The colour is computed from the selector circle's x and y without the network send
            // that the method name's NoUDP suffix separates out.
            ledColor = calculateColor.CalculateNewColorNoUDP(selectorCircle.transform.position.x, selectorCircle.transform.position.y);
        }
        else
        {
            ledColor = new LEDColor(1.0f, 1.0f, 1.0f);
        }
        instantiatedPointLight.GetComponent<Light>().color = new Color(ledColor.GetRed(), ledColor.GetGreen(), ledColor.GetBlue());
        // 256 is bit 8, so the light reaches layer 8; the increment then adds value 1, bit 0,
        // making the mask 257.
        instantiatedPointLight.GetComponent<Light>().cullingMask = 0b0000_0001_0000_0000 << 0; // show in texts
        instantiatedPointLight.GetComponent<Light>().cullingMask++; // show in background since at layer 8
        // With currentLEDNumber at 0, as on a fresh component and after GetRidOfScreen, this is
        // layer 8, the same layer the first light covers.
        GameObject.Find("Reflective Background").layer = (currentLEDNumber % 5) + 8;
        GameObject backObject = Instantiate(ledBackground,
            new Vector3(15.0f, 3.5f, 0.001f),
            Quaternion.identity);
        backObject.GetComponent<CustomLEDController>().SetTargetX(0.0f, 10.0f);
        backObject.layer = 8;

        // Make the light children of the background object and the LED children of the light
        instantiatedLED.transform.parent = backObject.transform;
        instantiatedPointLight.transform.parent = backObject.transform;

        // Exactly one title is created: the plain custom text when no mode flag is set, otherwise
        // the first mode found in the order marching, streaking, chase.
        if (!marchingScreen && !streakingScreen && !chaseScreen)
        {
            instantiatedCustomText = Instantiate(customText,
                new Vector3(-10.0f, 4.57f, 0.2f),
                Quaternion.identity);
            instantiatedCustomText.GetComponent<CustomLEDController>().SetTargetX(0.0f, 10.0f);
        }
        else if (marchingScreen)
        {
            InstantiateMarchingScreenExtras();
        }
        else if (streakingScreen)
        {
            Debug.Log("Instantiating Streaking Screen Extras");
            InstantiateStreakingScreenExtras();
        }
        else if (chaseScreen)
        {
            // The extras must be built first because they look up speedPointLight, which is then
            // given the first LED's colour.
            InstantiateChaseScreenExtras();
            speedPointLight.GetComponent<Light>().color = new Color(ledColor.GetRed(), ledColor.GetGreen(), ledColor.GetBlue());
        }

        // Set the instantiated background object as the first LED in the list
        backObject.name = "LED 1";
        // Becomes index 0 of ledList; the drag bounds in TranslateAllLEDs and SlowLights test this
        // object's x.
        backObject.AddComponent<CustomLEDMovementController>();
        backObject.AddComponent<CustomLEDIdentification>();
        ledList.Add(backObject);

        // Instantiate another background object as the plus sign
        backObject = Instantiate(ledBackground,
            new Vector3(20.0f, 3.5f, 0.001f),
            Quaternion.identity);
        // A second background prefab serves as the plus button, so it shares the LED tile's look
        // and its CustomLEDController.
        backObject.name = "Plus Sign Button";
        backObject.AddComponent<PlusButtonTouchHandler>();
        backObject.layer = 8;

        // Instantiate the plus sign from the background object
        GameObject instantiatedPlusSign = Instantiate(plusSign,
            new Vector3(20.0f, 3.5f, 0.2f),
            Quaternion.identity);
        instantiatedPlusSign.transform.parent = backObject.transform;
        instantiatedPlusSign.layer = 8;
        instantiatedPlusButton = backObject;
        instantiatedPlusButton.AddComponent<CustomLEDMovementController>();
        // The plus button settles at x 1, one unit right of the first LED at 0; InstantiateNewLED
        // puts each new LED at the plus button's x minus 1 after MoveLEDs has shifted the row
        // left.
        backObject.GetComponent<CustomLEDController>().SetTargetX(1.0f, 10.0f);

        // Instantiate the set pattern button
        instantiatedSetPatternButton = Instantiate(setPatternButton, new Vector3(25.0f, 2.0f, 0.0f), Quaternion.identity);
        instantiatedSetPatternButton.GetComponent<CustomLEDController>().SetTargetX(1.5f, 10.0f);

        // Counts the first LED created above.
        ledCount++;

        // Set only after every object exists, so GetRidOfScreen, which returns early while this is
        // false, always finds the objects it destroys.
        screenInstantiated = true;

        // Possibly change the reflective background color
        instantiatedPointLight.GetComponent<Light>().color = new Color(ledColor.GetRed(), ledColor.GetGreen(), ledColor.GetBlue());
        if (instantiatedTextLight != null)
        {
            instantiatedTextLight.GetComponent<Light>().color = new Color(ledColor.GetRed(), ledColor.GetGreen(), ledColor.GetBlue());
        }
    }

    /// <summary>
    /// Reads one colour per LED in ledList order, from the first child named Point Light(Clone). An
    /// LED with no such child adds nothing, so the list can be shorter than ledList. Colours are
    /// rebuilt from r, g and b, so alpha is 1.
    /// </summary>
    public SavedPatternBlueprint GetPattern()
    {
        SavedPatternBlueprint blueprint = new SavedPatternBlueprint();
        List<Color> colors = new List<Color>();

        foreach (GameObject led in ledList)
        {
            for (int i = 0; i < led.transform.childCount; i++)
            {
                if (led.transform.GetChild(i).name == "Point Light(Clone)")
                {
                    Light lightComponent = led.transform.GetChild(i).GetComponent<Light>();
                    colors.Add(new Color(lightComponent.color.r, lightComponent.color.g, lightComponent.color.b));
                    break;
                }
            }
        }
        blueprint.SetCustomPattern(colors);

        return blueprint;
    }

    /// <summary>
    /// Same colour list as GetPattern, plus a speed value of 10 minus ten times GetSpeed. Digit 3
    /// gives 0.7 and 10 - 7 = 3, so the value follows the shown digit, but the int cast truncates,
    /// so float rounding in the product matters. Outside a mode GetSpeed is -1, which gives 10 -
    /// (-10) = 20.
    /// </summary>
    public SavedPatternBlueprint GetChasePattern()
    {
        SavedPatternBlueprint blueprint = new SavedPatternBlueprint();
        List<Color> colors = new List<Color>();

        foreach (GameObject led in ledList)
        {
            for (int i = 0; i < led.transform.childCount; i++)
            {
                if (led.transform.GetChild(i).name == "Point Light(Clone)")
                {
                    Light lightComponent = led.transform.GetChild(i).GetComponent<Light>();
                    colors.Add(new Color(lightComponent.color.r, lightComponent.color.g, lightComponent.color.b));
                    break;
                }
            }
        }
        blueprint.SetChasePattern(colors, 10 - (int)(GetSpeed() * 10.0f));

        return blueprint;
    }

    /// <summary>
    /// Same colour list and speed conversion as GetChasePattern, stored as a march pattern.
    /// </summary>
    public SavedPatternBlueprint GetMarchingPattern()
    {
        SavedPatternBlueprint blueprint = new SavedPatternBlueprint();
        List<Color> colors = new List<Color>();

        foreach (GameObject led in ledList)
        {
            for (int i = 0; i < led.transform.childCount; i++)
            {
                if (led.transform.GetChild(i).name == "Point Light(Clone)")
                {
                    Light lightComponent = led.transform.GetChild(i).GetComponent<Light>();
                    colors.Add(new Color(lightComponent.color.r, lightComponent.color.g, lightComponent.color.b));
                    break;
                }
            }
        }
        blueprint.SetMarchPattern(colors, 10 - (int)(GetSpeed() * 10.0f));

        return blueprint;
    }

    /// <summary>
    /// Adds the gap digit from GetNumberOfGaps, which is 0 if the gap number's name matches no
    /// digit.
    /// </summary>
    public SavedPatternBlueprint GetStreakPattern()
    {
        SavedPatternBlueprint blueprint = new SavedPatternBlueprint();
        List<Color> colors = new List<Color>();

        foreach (GameObject led in ledList)
        {
            for (int i = 0; i < led.transform.childCount; i++)
            {
                if (led.transform.GetChild(i).name == "Point Light(Clone)")
                {
                    Light lightComponent = led.transform.GetChild(i).GetComponent<Light>();
                    colors.Add(new Color(lightComponent.color.r, lightComponent.color.g, lightComponent.color.b));
                    break;
                }
            }
        }
        blueprint.SetStreakPattern(colors, 10 - (int)(GetSpeed() * 10.0f), GetNumberOfGaps());

        return blueprint;
    }

    /// <summary>
    /// Stacks speed text, up arrow, digit and down arrow at x -2.04 with y 2.64, 2.22, 1.76 and
    /// 1.29; the digit always starts at 1, which GetSpeed turns into 0.9.
    /// </summary>
    private void InstantiateMarchingScreenExtras()
    {
        instantiatedCustomText = Instantiate(marchingText,
                new Vector3(-10.0f, 4.57f, 0.2f),
                Quaternion.identity);
        instantiatedCustomText.GetComponent<CustomLEDController>().SetTargetX(0.0f, 10.0f);

        instantiatedSpeedText = Instantiate(speedText,
            new Vector3(-20.0f, 2.64f, 0.0f),
            Quaternion.identity);
        instantiatedSpeedText.GetComponent<CustomLEDController>().SetTargetX(-2.04f, 10.0f);
        // A child of an instantiated prefab keeps its prefab name, so this looks for "Point
        // Light"; the LED lights are instantiated on their own and carry "(Clone)".
        for (int i = 0; i < instantiatedSpeedText.transform.childCount; i++)
        {
            if (instantiatedSpeedText.transform.GetChild(i).name == "Point Light")
            {
                speedPointLight = instantiatedSpeedText.transform.GetChild(i).gameObject;
                break;
            }
        }
        instantiatedUpArrow = Instantiate(upArrow,
            new Vector3(-20.0f, 2.22f, 0.0f),
            Quaternion.identity);
        instantiatedUpArrow.GetComponent<CustomLEDController>().SetTargetX(-2.04f, 10.0f);
        instantiatedSpeedNumber = Instantiate(one,
            new Vector3(-20.0f, 1.76f, 0.0f),
            Quaternion.identity);
        instantiatedSpeedNumber.GetComponent<CustomLEDController>().SetTargetX(-2.04f, 10.0f);
        instantiatedDownArrow = Instantiate(downArrow,
            new Vector3(-20.0f, 1.29f, 0.0f),
            Quaternion.identity);
        instantiatedDownArrow.GetComponent<CustomLEDController>().SetTargetX(-2.04f, 10.0f);
    }

    /// <summary>
    /// Builds two columns: speed controls at x -2.22 and gap controls at x -1.18. The gap parts sit
    /// at z 1 and start on layer 8; ChangeBackgroundLayer and ChangeCustomTextLayer later move them
    /// to the selected LED's layer.
    /// </summary>
    private void InstantiateStreakingScreenExtras()
    {
        instantiatedCustomText = Instantiate(streakingText,
                new Vector3(-10.0f, 4.57f, 0.2f),
                Quaternion.identity);
        instantiatedCustomText.GetComponent<CustomLEDController>().SetTargetX(0.0f, 10.0f);

        instantiatedSpeedText = Instantiate(speedText,
            new Vector3(-20.0f, 2.64f, 0.0f),
            Quaternion.identity);
        instantiatedSpeedText.GetComponent<CustomLEDController>().SetTargetX(-2.22f, 10.0f);
        for (int i = 0; i < instantiatedSpeedText.transform.childCount; i++)
        {
            if (instantiatedSpeedText.transform.GetChild(i).name == "Point Light")
            {
                speedPointLight = instantiatedSpeedText.transform.GetChild(i).gameObject;
                break;
            }
        }

        instantiatedGapText = Instantiate(gapText,
            new Vector3(-20.0f, 2.64f, 1.0f),
            Quaternion.identity);
        instantiatedGapText.GetComponent<CustomLEDController>().SetTargetX(-1.18f, 10.0f);
        instantiatedGapText.layer = 8;

        instantiatedUpArrow = Instantiate(upArrow,
            new Vector3(-20.0f, 2.22f, 0.0f),
            Quaternion.identity);
        instantiatedUpArrow.GetComponent<CustomLEDController>().SetTargetX(-2.22f, 10.0f);
        instantiatedGapUpArrow = Instantiate(upArrow,
            new Vector3(-20.0f, 2.22f, 1.0f),
            Quaternion.identity);
        instantiatedGapUpArrow.GetComponent<CustomLEDController>().SetTargetX(-1.18f, 10.0f);
        instantiatedGapUpArrow.layer = 8;
        // FloatSpeedNumber tells the gap arrows apart by these names, while the speed arrows keep
        // their clone names.
        instantiatedGapUpArrow.name = "Gap Up Arrow";

        instantiatedSpeedNumber = Instantiate(one,
            new Vector3(-20.0f, 1.76f, 0.0f),
            Quaternion.identity);
        instantiatedSpeedNumber.GetComponent<CustomLEDController>().SetTargetX(-2.22f, 10.0f);
        // The gap digit also starts at 1, and GetNumberOfGaps reads it by name.
        instantiatedGapNumber = Instantiate(one,
            new Vector3(-20.0f, 1.76f, 1.0f),
            Quaternion.identity);
        instantiatedGapNumber.GetComponent<CustomLEDController>().SetTargetX(-1.18f, 10.0f);
        instantiatedGapNumber.layer = 8;

        instantiatedDownArrow = Instantiate(downArrow,
            new Vector3(-20.0f, 1.29f, 0.0f),
            Quaternion.identity);
        instantiatedDownArrow.GetComponent<CustomLEDController>().SetTargetX(-2.22f, 10.0f);
        instantiatedGapDownArrow = Instantiate(downArrow,
            new Vector3(-20.0f, 1.29f, 1.0f),
            Quaternion.identity);
        instantiatedGapDownArrow.GetComponent<CustomLEDController>().SetTargetX(-1.18f, 10.0f);
        instantiatedGapDownArrow.layer = 8;
        instantiatedGapDownArrow.name = "Gap Down Arrow";
    }

    /// <summary>
    /// Same layout as the marching extras at x -2.04, with the chase title instead.
    /// </summary>
    private void InstantiateChaseScreenExtras()
    {
        instantiatedCustomText = Instantiate(chaseText,
                new Vector3(-10.0f, 4.57f, 0.2f),
                Quaternion.identity);
        instantiatedCustomText.GetComponent<CustomLEDController>().SetTargetX(0.0f, 10.0f);

        instantiatedSpeedText = Instantiate(speedText,
            new Vector3(-20.0f, 2.64f, 0.0f),
            Quaternion.identity);
        instantiatedSpeedText.GetComponent<CustomLEDController>().SetTargetX(-2.04f, 10.0f);
        for (int i = 0; i < instantiatedSpeedText.transform.childCount; i++)
        {
            if (instantiatedSpeedText.transform.GetChild(i).name == "Point Light")
            {
                speedPointLight = instantiatedSpeedText.transform.GetChild(i).gameObject;
                break;
            }
        }
        instantiatedUpArrow = Instantiate(upArrow,
            new Vector3(-20.0f, 2.22f, 0.0f),
            Quaternion.identity);
        instantiatedUpArrow.GetComponent<CustomLEDController>().SetTargetX(-2.04f, 10.0f);
        instantiatedSpeedNumber = Instantiate(one,
            new Vector3(-20.0f, 1.76f, 0.0f),
            Quaternion.identity);
        instantiatedSpeedNumber.GetComponent<CustomLEDController>().SetTargetX(-2.04f, 10.0f);
        instantiatedDownArrow = Instantiate(downArrow,
            new Vector3(-20.0f, 1.29f, 0.0f),
            Quaternion.identity);
        instantiatedDownArrow.GetComponent<CustomLEDController>().SetTargetX(-2.04f, 10.0f);
    }

    /// <summary>
    /// Does nothing unless a screen exists. It resets the selection and layer counters, animates
    /// every object away with Destroy(10, 10), and calls the active mode's handler so that
    /// handler's own objects go as well.
    /// </summary>
    public void GetRidOfScreen()
    {
        if (!screenInstantiated)
        {
            return;
        }

        screenInstantiated = false;

        ledNumber = 0;
        layerNumber = 0;
        currentLEDNumber = 0;
        foreach (GameObject led in ledList)
        {
            led.GetComponent<CustomLEDController>().Destroy(10.0f, 10.0f);
        }
        // The list is emptied at once, while the objects are still animating away, so later
        // methods see no LEDs.
        ledList.Clear();

        instantiatedPlusButton.GetComponent<CustomLEDController>().Destroy(10.0f, 10.0f);
        instantiatedSetPatternButton.GetComponent<CustomLEDController>().Destroy(10.0f, 10.0f);
        instantiatedSelectionSquare.GetComponent<CustomLEDController>().Destroy(10.0f, 10.0f);
        instantiatedCustomText.GetComponent<CustomLEDController>().Destroy(10.0f, 10.0f);

        if (marchingScreen)
        {
            instantiatedSpeedText.GetComponent<CustomLEDController>().Destroy(10.0f, 10.0f);
            instantiatedUpArrow.GetComponent<CustomLEDController>().Destroy(10.0f, 10.0f);
            instantiatedSpeedNumber.GetComponent<CustomLEDController>().Destroy(10.0f, 10.0f);
            instantiatedDownArrow.GetComponent<CustomLEDController>().Destroy(10.0f, 10.0f);

            // Possibly destroy other object
            GameObject.Find("Screen Instantiator").GetComponent<MarchScreenHandler>().GetRidOfScreen();

            // Clearing the flag makes the next InstantiateScreen build the plain screen unless a
            // mode is set again.
            marchingScreen = false;
        }
        else if (streakingScreen)
        {
            instantiatedSpeedText.GetComponent<CustomLEDController>().Destroy(10.0f, 10.0f);
            instantiatedUpArrow.GetComponent<CustomLEDController>().Destroy(10.0f, 10.0f);
            instantiatedSpeedNumber.GetComponent<CustomLEDController>().Destroy(10.0f, 10.0f);
            instantiatedDownArrow.GetComponent<CustomLEDController>().Destroy(10.0f, 10.0f);
            instantiatedGapText.GetComponent<CustomLEDController>().Destroy(10.0f, 10.0f);
            instantiatedGapUpArrow.GetComponent<CustomLEDController>().Destroy(10.0f, 10.0f);
            instantiatedGapNumber.GetComponent<CustomLEDController>().Destroy(10.0f, 10.0f);
            instantiatedGapDownArrow.GetComponent<CustomLEDController>().Destroy(10.0f, 10.0f);

            GameObject.Find("Screen Instantiator").GetComponent<StreakScreenHandler>().GetRidOfScreen();

            streakingScreen = false;
        }
        else if (chaseScreen)
        {
            instantiatedSpeedText.GetComponent<CustomLEDController>().Destroy(10.0f, 10.0f);
            instantiatedUpArrow.GetComponent<CustomLEDController>().Destroy(10.0f, 10.0f);
            instantiatedSpeedNumber.GetComponent<CustomLEDController>().Destroy(10.0f, 10.0f);
            instantiatedDownArrow.GetComponent<CustomLEDController>().Destroy(10.0f, 10.0f);

            GameObject.Find("Screen Instantiator").GetComponent<ChaseScreenHandler>().GetRidOfScreen();

            chaseScreen = false;
        }
    }

    /// <summary>
    /// Applies one drag step while the row still overlaps the centre: the first LED must be left of
    /// x 0.5 and the last LED right of x -0.5. Past either bound it stops the drag on every LED and
    /// switches to centring instead.
    /// </summary>
    public void TranslateAllLEDs(float transformX)
    {
        slowDownLights = false;
        centerLights = false;
        this.transformX = transformX;

        // Example: if the first LED is at x 0.6 the row has been dragged too far right, so this
        // branch is skipped and centring begins.
        if ((!instantiatingNewLED && ledList[0].transform.position.x < 0.5f && ledList[ledList.Count - 1].transform.position.x > -0.5f))
        {
            foreach (GameObject led in ledList)
            {
                led.transform.Translate(new Vector3(transformX, 0, 0));
            }
            instantiatedPlusButton.transform.Translate(new Vector3(transformX, 0, 0));
        }
        else
        {
            foreach (GameObject led in ledList)
            {
                led.GetComponent<CustomLEDMovementController>().NotTouched();
            }
            centerLights = true;
        }
    }

    /// <summary>
    /// No range check here; the caller must pass an index within ledList.
    /// </summary>
    public void SetNewCurrentLED(int number)
    {
        currentLEDNumber = number;
    }

    /// <summary>
    /// Clears extra mask bits on every LED, moves the gap controls to the selected LED's layer,
    /// then raises the selected light's mask by one.
    /// </summary>
    public void ChangeCustomTextLayer()
    {
        ResetLightCullingMasks();
        if (IsStreakingScreen())
        {
            Debug.Log("Changing Gap Layer");
            instantiatedGapText.layer = (currentLEDNumber % 5) + 8;
            instantiatedGapUpArrow.layer = (currentLEDNumber % 5) + 8;
            instantiatedGapNumber.layer = (currentLEDNumber % 5) + 8;
            instantiatedGapDownArrow.layer = (currentLEDNumber % 5) + 8;
        }
        // Paired with GetRidOfCurrentLEDCullingMask; a second increment without a reset would
        // carry into bit 1 instead of leaving bit 0 set.
        ledList[currentLEDNumber].GetComponentInChildren<Light>().cullingMask++;
    }

    public void MoveLEDs()
    {
        // Adding is blocked while the selected LED is still sliding in, so an LED is not added on
        // top of one that is still moving, and while the row still coasts, when InstantiateNewLED
        // would add none.
        if (slowDownLights || ledList[currentLEDNumber].GetComponent<VerticalLEDSlider>() != null && ledList[currentLEDNumber].GetComponent<VerticalLEDSlider>().Sliding())
        {
            return;
        }
        
        // Every LED's target moves one unit left, freeing the slot at the plus button's x minus 1
        // that the new LED then takes; the plus button itself stays put.
        foreach (GameObject led in ledList)
        {
            led.GetComponent<CustomLEDController>().SetTargetX(led.transform.position.x - 1.0f, 10.0f);
        }
        InstantiateNewLED();
    }

    /// <summary>
    /// Adds an LED above the row at y 10, one unit left of the plus button, and lets its
    /// VerticalLEDSlider drop it to y 3.5 on its layer. Skipped while the row coasts.
    /// </summary>
    public void InstantiateNewLED()
    {
        if (slowDownLights)
        {
            return;
        }
        // Taken before the Add below, so it equals the new LED's 0-based index.
        int currentLEDCount = ledList.Count;
        ledCount++;

        // Starts high at y 10 so the slider can bring it down into the row.
        GameObject backObject = Instantiate(ledBackground,
                new Vector3(instantiatedPlusButton.transform.position.x - 1.0f, 10.0f, 0.001f),
                Quaternion.identity);
        GameObject instantiatedLED = Instantiate(led,
            new Vector3(backObject.transform.position.x, 10.0f, 0.0f),
            Quaternion.identity);
        instantiatedLED.transform.parent = backObject.transform;

        backObject.AddComponent<CustomLEDMovementController>();
        ledList.Add(backObject);
        // The name is 1-based ("LED 3" for index 2), while SetLEDNumber receives the 0-based
        // index.
        backObject.name = "LED " + (currentLEDCount + 1);
        backObject.AddComponent<CustomLEDIdentification>();

        // Decide layer based on LED number because of the different possible culling masks
        layerNumber = (currentLEDCount % 5) + 8;

        // Get the current button going down to make space
        backObject.GetComponent<VerticalLEDSlider>().SetTargetY(3.5f, 10.0f, layerNumber);
        // ResetLightCullingMasks reads this number to rebuild the light's mask.
        backObject.GetComponent<CustomLEDIdentification>().SetLEDNumber(currentLEDCount);
    }

    /// <summary>
    /// Undoes the increment from ChangeCustomTextLayer or ChangeBackgroundLayer on the selected
    /// LED.
    /// </summary>
    public void GetRidOfCurrentLEDCullingMask()
    {
        ledList[currentLEDNumber].GetComponentInChildren<Light>().cullingMask--;
    }

    /// <summary>
    /// Acts only when the selected LED is the newest; it then lowers the mask of the LED just
    /// before it. With one LED this would index -1, so at least two LEDs are needed in that case.
    /// </summary>
    public void GetRidOfLEDCullingMask()
    {
        if (ledList[currentLEDNumber] == ledList[ledList.Count - 1]) // Deselecting the newest LED
        {
            for (int i = 0; i < ledList[currentLEDNumber - 1].transform.childCount; i++)
            {
                if (ledList[currentLEDNumber - 1].transform.GetChild(i).name == "Point Light(Clone)")
                {
                    ledList[currentLEDNumber - 1].transform.GetChild(i).gameObject.GetComponent<Light>().cullingMask--;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Runs each frame while coasting. The step decays by 5% per frame, so a step of 0.5 falls
    /// below 0.1 after 32 frames. Leaving the row's bounds ends coasting early.
    /// </summary>
    public void SlowLights()
    {
        transformX *= 0.95f;

        // Unlike TranslateAllLEDs the bounds are inclusive, so a row exactly at x 0.5 or -0.5
        // still coasts.
        if ((!instantiatingNewLED && ledList[0].transform.position.x <= 0.5f && ledList[ledList.Count - 1].transform.position.x >= -0.5f))
        {
            foreach (GameObject led in ledList)
            {
                led.transform.Translate(new Vector3(transformX, 0, 0));
            }
            instantiatedPlusButton.transform.Translate(new Vector3(transformX, 0, 0));
        }
        else
        {
            foreach (GameObject led in ledList)
            {
                led.GetComponent<CustomLEDMovementController>().NotTouched();
            }
            // Centring starts from the currentDistanceFromCenter last stored, which is refreshed
            // after CenterLights' first step.
            slowDownLights = false;
            centerLights = true;
        }

        // Once the momentum is small either way, the distance of the selected LED from x = 0 is
        // recorded so that CenterLights can close that gap.
        if (Mathf.Abs(transformX) < 0.1f)
        {
            slowDownLights = false;
            currentDistanceFromCenter = ledList[currentLEDNumber].transform.position.x;
            centerLights = true;
        }
    }

    /// <summary>
    /// Moves the row by three times the selected LED's x per second, so the gap shrinks smoothly.
    /// With x 1.0 and a 1/60 s frame the first step is 0.05. Once within 0.01 it stops and snaps.
    /// </summary>
    private void CenterLights()
    {
        foreach (GameObject led in ledList)
        {
            led.transform.Translate(new Vector3(-(currentDistanceFromCenter * Time.deltaTime * 3.0f), 0, 0));
        }
        instantiatedPlusButton.transform.Translate(new Vector3(-(currentDistanceFromCenter * Time.deltaTime * 3.0f), 0, 0));

        currentDistanceFromCenter = ledList[currentLEDNumber].transform.position.x;

        if (Mathf.Abs(currentDistanceFromCenter) < 0.01f)
        {
            bool unsettled = false;
            centerLights = false;
            foreach (GameObject led in ledList)
            {
                // Rounding x to whole units puts every LED back on the one-unit grid that MoveLEDs
                // and InstantiateNewLED rely on.
                led.transform.position = new Vector3(Mathf.Round(led.transform.position.x), led.transform.position.y, led.transform.position.z);
                if (led.GetComponent<VerticalLEDSlider>().Sliding())
                {
                    unsettled = true; // Some LEDs are sliding to their respective positions
                }
            }
            instantiatedPlusButton.transform.position = new Vector3(Mathf.Round(instantiatedPlusButton.transform.position.x),
                instantiatedPlusButton.transform.position.y,
                instantiatedPlusButton.transform.position.z);
            // The reflective background changes layer only when no LED is still sliding in, so it
            // waits for a settled row.
            if (!unsettled)
            {
                GameObject.Find("Reflective Background").layer = (currentLEDNumber % 5) + 8;
            }
        }
    }

    /// <summary>
    /// Only the selected LED changes. The outer loop finds child positions named Point Light(Clone)
    /// in each LED, and the selected LED's child at that same position is recoloured; the
    /// childCount check keeps the index in range. The set-pattern button's Point Light children
    /// take the same colour.
    /// </summary>
    public void SetLEDColor(float red, float green, float blue)
    {
        foreach (GameObject led in ledList)
        {
            for (int i = 0; i < led.transform.childCount; i++)
            {
                if (led.transform.GetChild(i).name == "Point Light(Clone)" && ledList[currentLEDNumber].transform.childCount > i)
                {
                    ledList[currentLEDNumber].transform.GetChild(i).GetComponent<Light>().color = new Color(red, green, blue);
                }
            }
        }
        for (int i = 0; i < instantiatedSetPatternButton.transform.childCount; i++)
        {
            if (instantiatedSetPatternButton.transform.GetChild(i).name == "Point Light")
            {
                instantiatedSetPatternButton.transform.GetChild(i).GetComponent<Light>().color = new Color(red, green, blue);
            }
        }
    }

    /// <summary>
    /// Returns the first Light in the LED's hierarchy; i must be a valid index into ledList.
    /// </summary>
    public Color GetLEDColor(int i)
    {
        return ledList[i].GetComponentInChildren<Light>().color;
    }

    /// <summary>
    /// Call before any per-LED increment, since masks are rebuilt from scratch here and extra bits
    /// do not survive.
    /// </summary>
    private void ResetLightCullingMasks()
    {
        foreach (GameObject led in ledList)
        {
            // Each LED light sees only its own layer. For example, LED 7 gets 256 << 2 = 1024,
            // which is layer 10. This resets any extra bit added earlier. An LED still sliding in
            // has no light yet; VerticalLEDSlider sets its mask when it lands.
            Light light = led.GetComponentInChildren<Light>();
            if (light != null)
            {
                light.cullingMask = 0b0000_0001_0000_0000
                    << (led.GetComponent<CustomLEDIdentification>().GetLEDNumber() % 5);
            }
        }
    }

    /// <summary>
    /// Moves the reflective background to the selected LED's layer, resets masks and raises the
    /// selected light's mask, then recolours the set-pattern button, the speed text light and the
    /// gap controls to match.
    /// </summary>
    public void ChangeBackgroundLayer()
    {
        GameObject.Find("Reflective Background").layer = (currentLEDNumber % 5) + 8;
        ResetLightCullingMasks();

        ledList[currentLEDNumber].GetComponentInChildren<Light>().cullingMask++; // Also include the reflective background

        // White is used if the selected LED has no Point Light(Clone) child yet.
        Color currentLEDColor = new Color(1.0f, 1.0f, 1.0f);
        for (int i = 0; i < ledList[currentLEDNumber].transform.childCount; i++)
        {
            if (ledList[currentLEDNumber].transform.GetChild(i).name == "Point Light(Clone)")
            {
                currentLEDColor = ledList[currentLEDNumber].transform.GetChild(i).GetComponent<Light>().color;
                break;
            }
        }
        // The button is a darker shade of the LED colour: (1.0, 0.5, 0.2) becomes (0.71, 0.21,
        // 0.0) after subtracting 0.29 and clamping to 0.
        for (int i = 0; i < instantiatedSetPatternButton.transform.childCount; i++)
        {
            if (instantiatedSetPatternButton.transform.GetChild(i).name == "Point Light")
            {
                instantiatedSetPatternButton.transform.GetChild(i).GetComponent<Light>().color = new Color(
                    Mathf.Clamp(currentLEDColor.r - 0.29f, 0.0f, 1.0f),
                    Mathf.Clamp(currentLEDColor.g - 0.29f, 0.0f, 1.0f),
                    Mathf.Clamp(currentLEDColor.b - 0.29f, 0.0f, 1.0f));
            }
        }

        // Only marching and streaking recolour the speed text here; chase mode sets it once in
        // InstantiateScreen.
        if (IsMarchingScreen() || IsStreakingScreen())
        {
            instantiatedSpeedText.GetComponentInChildren<Light>().color = ledList[currentLEDNumber].GetComponentInChildren<Light>().color;
        }
        if (IsStreakingScreen())
        {
            Debug.Log("Changing Gap Layer");
            instantiatedGapText.layer = (currentLEDNumber % 5) + 8;
            instantiatedGapUpArrow.layer = (currentLEDNumber % 5) + 8;
            instantiatedGapNumber.layer = (currentLEDNumber % 5) + 8;
            instantiatedGapDownArrow.layer = (currentLEDNumber % 5) + 8;
        }
    }

    /// <summary>
    /// Maps the shown speed digit to a value from 0.9 for digit 1 down to 0.1 for digit 9; outside
    /// the three modes it returns -1.
    /// </summary>
    public float GetSpeed()
    {
        if (IsMarchingScreen() || IsStreakingScreen() || chaseScreen)
        {
            switch (instantiatedSpeedNumber.name)
            {
                case "Speed Numbers 1(Clone)":
                    return 0.9f;
                case "Speed Numbers 2(Clone)":
                    return 0.8f;
                case "Speed Numbers 3(Clone)":
                    return 0.7f;
                case "Speed Numbers 4(Clone)":
                    return 0.6f;
                case "Speed Numbers 5(Clone)":
                    return 0.5f;
                case "Speed Numbers 6(Clone)":
                    return 0.4f;
                case "Speed Numbers 7(Clone)":
                    return 0.3f;
                case "Speed Numbers 8(Clone)":
                    return 0.2f;
                case "Speed Numbers 9(Clone)":
                    return 0.1f;
                default:
                    // Also reached if the digit object's name has no "(Clone)" suffix or any other
                    // unknown form.
                    return -1.0f; // Shouldn't happen
            }
        }
        return -1;
    }

    public int GetNumberOfLights()
    {
        return ledList.Count;
    }

    /// <summary>
    /// Returns the prefab for one digit lower; digit 1 and unknown names give null, which
    /// FloatSpeedNumber treats as the floor.
    /// </summary>
    private GameObject GetNextDownNumber(GameObject lastNumber)
    {
        switch (lastNumber.name)
        {
            case "Speed Numbers 9(Clone)":
                return eight;
            case "Speed Numbers 8(Clone)":
                return seven;
            case "Speed Numbers 7(Clone)":
                return six;
            case "Speed Numbers 6(Clone)":
                return five;
            case "Speed Numbers 5(Clone)":
                return four;
            case "Speed Numbers 4(Clone)":
                return three;
            case "Speed Numbers 3(Clone)":
                return two;
            case "Speed Numbers 2(Clone)":
                return one;
            default:
                return null;
        }
    }

    /// <summary>
    /// Returns the prefab for one digit higher; digit 9 and unknown names give null, which
    /// FloatSpeedNumber treats as the ceiling.
    /// </summary>
    private GameObject GetNextUpNumber(GameObject lastNumber)
    {
        switch (lastNumber.name)
        {
            case "Speed Numbers 1(Clone)":
                return two;
            case "Speed Numbers 2(Clone)":
                return three;
            case "Speed Numbers 3(Clone)":
                return four;
            case "Speed Numbers 4(Clone)":
                return five;
            case "Speed Numbers 5(Clone)":
                return six;
            case "Speed Numbers 6(Clone)":
                return seven;
            case "Speed Numbers 7(Clone)":
                return eight;
            case "Speed Numbers 8(Clone)":
                return nine;
            default:
                return null;
        }
    }

    /// <summary>
    /// Parses the digit from the clone name; 0 means the name matched no digit.
    /// </summary>
    private int GetNumberFromGameObject(GameObject number)
    {
        switch (number.name)
        {
            case "Speed Numbers 1(Clone)":
                return 1;
            case "Speed Numbers 2(Clone)":
                return 2;
            case "Speed Numbers 3(Clone)":
                return 3;
            case "Speed Numbers 4(Clone)":
                return 4;
            case "Speed Numbers 5(Clone)":
                return 5;
            case "Speed Numbers 6(Clone)":
                return 6;
            case "Speed Numbers 7(Clone)":
                return 7;
            case "Speed Numbers 8(Clone)":
                return 8;
            case "Speed Numbers 9(Clone)":
                return 9;
            default:
                return 0;
        }
    }

    public int GetNumberOfGaps()
    {
        return GetNumberFromGameObject(instantiatedGapNumber);
    }

    /// <summary>
    /// Changes the speed or gap digit by one. The old digit floats away and a new clone of the next
    /// digit appears at y 1.71, fully transparent, and floats to 1.76. At 9 going up or at 1 going
    /// down nothing changes.
    /// </summary>
    public void FloatSpeedNumber(bool up, string arrowName)
    {
        // arrowName must be one of the four names below, so that a digit object is chosen before
        // its name is read.
        GameObject speedNumberToUse = null;
        if (arrowName == "Speed Arrows Up(Clone)" || arrowName == "Speed Arrows Down(Clone)")
        {
            speedNumberToUse = instantiatedSpeedNumber;

        }
        else if (arrowName == "Gap Up Arrow" || arrowName == "Gap Down Arrow")
        {
            speedNumberToUse = instantiatedGapNumber;
        }
        if (up)
        {
            if (GetNextUpNumber(speedNumberToUse) != null)
            {
                speedNumberToUse.GetComponent<NumberFloater>().FloatAway();
                // The new clone takes the old digit's x but always starts at z 0, which is why the
                // gap branch pushes it back to z 1.
                speedNumberToUse = Instantiate(GetNextUpNumber(speedNumberToUse), new Vector3(speedNumberToUse.transform.position.x, 1.71f, 0.0f), Quaternion.identity);
                speedNumberToUse.GetComponent<SpriteRenderer>().color = new Color(speedNumberToUse.GetComponent<SpriteRenderer>().color.r,
                    speedNumberToUse.GetComponent<SpriteRenderer>().color.g,
                    speedNumberToUse.GetComponent<SpriteRenderer>().color.b,
                    0.0f);

                speedNumberToUse.GetComponent<NumberFloater>().FloatToPosition(1.76f);
                if (arrowName == "Gap Up Arrow")
                {
                    // A new gap digit is put straight onto the selected LED's layer, matching the
                    // other gap controls.
                    speedNumberToUse.layer = (currentLEDNumber % 5) + 8;
                    speedNumberToUse.transform.Translate(new Vector3(0, 0, 1.0f)); // Appear in front of gap speed text
                }
            }
        }
        else
        {
            if (GetNextDownNumber(speedNumberToUse) != null)
            {
                speedNumberToUse.GetComponent<NumberFloater>().FloatAway();
                speedNumberToUse = Instantiate(GetNextDownNumber(speedNumberToUse), new Vector3(speedNumberToUse.transform.position.x, 1.71f, 0.0f), Quaternion.identity);
                speedNumberToUse.GetComponent<SpriteRenderer>().color = new Color(speedNumberToUse.GetComponent<SpriteRenderer>().color.r,
                    speedNumberToUse.GetComponent<SpriteRenderer>().color.g,
                    speedNumberToUse.GetComponent<SpriteRenderer>().color.b,
                    0.0f);
                speedNumberToUse.GetComponent<NumberFloater>().FloatToPosition(1.76f);
                if (arrowName == "Gap Down Arrow")
                {
                    speedNumberToUse.layer = (currentLEDNumber % 5) + 8;
                    speedNumberToUse.transform.Translate(new Vector3(0, 0, 1.0f)); // Appear in front of gap speed text
                }
            }
        }

        // The field is updated with the new clone so that GetSpeed and GetNumberOfGaps read the
        // shown digit; when no change happened it stays the same object.
        if (arrowName == "Speed Arrows Up(Clone)" || arrowName == "Speed Arrows Down(Clone)")
        {
            instantiatedSpeedNumber = speedNumberToUse;
        }
        else if (arrowName == "Gap Up Arrow" || arrowName == "Gap Down Arrow")
        {
            instantiatedGapNumber = speedNumberToUse;
        }
    }
}
