using UnityEngine;

public class LEDPatternScreenHandler : MonoBehaviour
{
    // Take in the current object's (LED) position, the LED background's position, options for color and animation, etc.
    [SerializeField]
    private GameObject led;
    [SerializeField]
    private GameObject ledBackground;
    [SerializeField]
    private GameObject ledCollisionBox;
    [SerializeField]
    private GameObject pointLight;

    [SerializeField]
    private GameObject zero;
    [SerializeField]
    private GameObject one;
    [SerializeField]
    private GameObject two;
    [SerializeField]
    private GameObject three;
    [SerializeField]
    private GameObject four;
    [SerializeField]
    private GameObject five;
    [SerializeField]
    private GameObject six;
    [SerializeField]
    private GameObject seven;
    [SerializeField]
    private GameObject eight;
    [SerializeField]
    private GameObject nine;
    
    // Boolean that checks whether the screen has been instantiated.
    // Preventing an unlimited number of screens from instantiating.
    // Good for mobile devices.
    private bool screenInstantiated;

    // Set if the number of lights is less than 20. 
    // If more than 20, this variable is used to show
    // the first 20 lights.
    private int lightNumber;
    
    // The last LED number, if there are less than 20 LEDs.
    private int last;
    
    // The first LED number. This should always be 0.
    private int first;

    // The array that stores the LED GameObjects, to use later.
    private GameObject[] ledArray;
    private LEDBlueprint[] blueprintArray;
    
    // The current LED that should display the most recent code changes.
    // This is only used for this class. The document "Custom LED Controller.cs"
    // uses and creates LEDBlueprint objects, which are eventually stored in an
    // array and sent to the Arduino.
    private GameObject currentLED;
    private CalculateColor calculateColor;


    /// <summary>
    /// Methods: 
    /// Instantiated Screen
    /// </summary>
    private void Start()
    {
        // Looks up the controller by scene name, so it must exist under that exact name when this
        // object starts.
        calculateColor = GameObject.Find("Color Selection Controller").GetComponent<CalculateColor>();
    }


    public void InstantiatedScreen(int lightNumber)
    {
        // Allows for the starting of the InstantiateScreen method from elsewhere
        // in the application. The actual creation of LED objects occurs here,
        // in this method. The "screenInstantiated" boolean prevents an unlimited
        // number of screens from instantiating.
        if (screenInstantiated)
        {
            return;
        }
        // The stored light number is set only on the first call; later calls return before
        // reaching here.
        this.lightNumber = lightNumber;

        // "lightNumber" can exceed 20, so count must stay within scene bounds.
        // "lightNumber" can also equal 0, if light number is not specified.
        int count;
        // Values of 20 or more leave "last" unchanged and cap the visible row at 20; a value of 0
        // makes count 0 and sets last to -1.
        if (lightNumber < 20)
        {
            count = lightNumber;
            last = lightNumber - 1;
        }
        else
        {
            count = 20;
        }
        
        // Both arrays are sized by the full light number, not by count, so with more than 20
        // lights the slots past the shown ones stay null.
        ledArray = new GameObject[lightNumber];
        blueprintArray = new LEDBlueprint[lightNumber];
        
        if (!screenInstantiated)
        {
            screenInstantiated = true;
            GameObject instantiatedLED;
            
            // Create an empty parent game object to store the LEDs in the scene hierarchy
            GameObject ledParent = new GameObject();
            ledParent.name = "LED Parent";
            
            // Instantiate the black background below the custom LEDs.
            instantiatedLED = Instantiate(ledBackground, new Vector3(-10f, 3.5f, 0.001f),
                Quaternion.identity);
            // The background is placed at x = -10 and slides from the left towards x = 0.
            instantiatedLED.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);
            
            // Instantiate the LEDs, starting at an x value of 10f and incrementing by 5f.
            for (int i = 0; i < count; i++)
            {
                // The loop places indices 0 to 19 at most, so up to 20 LEDs appear; with more
                // lights the slots past them stay null.
                if (i < 20)
                {
                    // LEDs start at x = 10 + 5i, so the 20th sits at x = 105; every one slides in
                    // from the right.
                    instantiatedLED = Instantiate(led,
                        new Vector3(10f + (i * 5), 3.5f, 0f),
                        Quaternion.identity);
                    
                    // Set the LED number of the instantiated LED.
                    CustomLEDController controller = instantiatedLED.GetComponent<CustomLEDController>();
                    controller.SetLEDNumber(i);
                    InstantiateLEDNumber(instantiatedLED, i + 1);
                    
                    // If this is the first LED to be instantiated, make it the current.
                    // The current LED should be used, also, because it changes as soon
                    // as the new LED slides in.
                    if (i == 0)
                    {
                        currentLED = instantiatedLED;
                        CustomLEDController script = currentLED.GetComponent<CustomLEDController>();
                            script.SetBlueprintValues(
                                calculateColor.GetRedColorValue(),
                                calculateColor.GetGreenColorValue(),
                                calculateColor.GetBlueColorValue(),
                                i, true);
                        // The same red, green and blue values are read again here, so they match
                        // the ones sent to the controller only if the selection does not change in
                        // between.
                        blueprintArray[i] = new LEDBlueprint(calculateColor.GetRedColorValue(),
                            calculateColor.GetGreenColorValue(),
                            calculateColor.GetBlueColorValue(),
                            i, true);
                            
                    }
                    // The target x passed here is the loop index, so LED i slides from 10 + 5i
                    // towards x = i.
                    instantiatedLED.GetComponent<CustomLEDController>().SetTargetX(i, 10f);
                    ledArray[i] = instantiatedLED;
                    
                    // Set the parent of the current LED as the parent that was created above.
                    // This is so that we can reset the parent's local position variable, and
                    // move every LED. Thus, moving all LEDs from one position to another, such
                    // as moving the entire layout to the top half of the scene.
                    instantiatedLED.transform.parent = ledParent.transform;
                }
            }
            
            // Instantiate a collision box behind all of the custom LEDs. This is so that no
            // other screen can be instantiated or clicked when the custom LEDs are present.
            instantiatedLED = Instantiate(ledCollisionBox, new Vector3(0f, 3.51f,
                -10f), Quaternion.identity);
            
            // Set bool to true.
            screenInstantiated = true;
        }
    }

    private void InstantiateLEDNumber(GameObject led, int number)
    {
    }
}
