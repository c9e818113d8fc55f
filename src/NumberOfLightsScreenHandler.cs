using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NumberOfLightsScreenHandler : MonoBehaviour
{
    //The following values are set in the Unity Inspector.
    [SerializeField]
    private GameObject numberWheel;
    [SerializeField]
    private GameObject numberOfLightsText;
    [SerializeField]
    private GameObject border;
    [SerializeField]
    private GameObject checkMark;

    [SerializeField]
    private GameObject slideMenuIcon;
    [SerializeField]
    private GameObject settingsMenuButton;

    
    /// <summary>
    /// This int stores the LightNumber value that is set in the Settings and fed through
    /// the "HomeAnnouncementImage").
    /// </summary>
    private int lightNumber;

    /// <summary>
    /// The screenInstantiated boolean makes sure that no more than 1 screen is suspended
    /// in the view.
    /// </summary>
    private bool screenInstantiated;
    
    /// <summary>
    /// An array to store the instantiated game objects.
    /// </summary>
    private GameObject[] gameObjectArray = new GameObject[8];

    private void Awake()
    {        
        // Check the player's preferences for light number value in the Settings.
        if (PlayerPrefs.HasKey("Light Number"))
        {
            // Leaves lightNumber at 0 when no value is saved, and Start treats 0 as "not set yet".
            lightNumber = PlayerPrefs.GetInt("Light Number");
        }
    }

    /// <summary>
    /// Screen Handlers:
    /// Start
    /// InstantiateDelayedScreen
    /// DelayedTargeting
    /// Screen Instantiated
    /// Change Number of Lights Screen
    /// Instantiate Screen
    /// Get Rid of Screen
    /// Screen Instantiated
    /// </summary>
    
    
    
    private void Start()
    {        
        // If the light number is 0, then the user has not set the light number in the Settings.
        // Instantiate the Number of Lights Screen from the start.
        if (lightNumber == 0 && 
            !PlayerPrefs.HasKey("ResetSequence"))
        {
            InstantiateDelayedScreen();
        }
        // If there is a saved light number from the Settings, then move the slide menu button and settings button off screen.
        // Instantiate the Home Screen.
        else if (!PlayerPrefs.HasKey("ResetSequence"))
        {
            GameObject menuButtonCopy;
            
            // The menu icon and settings button are reused when one is already in the scene, so
            // going back to this screen does not make duplicates.
            if (GameObject.Find("Slide Menu Icon(Clone)") == null)
            {
                menuButtonCopy = Instantiate(slideMenuIcon, 
                    new Vector3
                    (-10f, 
                        Camera.main.ViewportToWorldPoint(new Vector3(0, .95f, 0)).y, 
                        -14), 
                    Quaternion.identity);
            }
            else
            {
                menuButtonCopy = GameObject.Find("Slide Menu Icon(Clone)");
            }

            menuButtonCopy.GetComponent<CustomLEDController>().SetTargetX
                (Camera.main.ViewportToWorldPoint(new Vector3(.05f, 0f, 0f)).x, 
                    10f);
            
            if (GameObject.Find("Settings Button(Clone)") == null)
            {
                menuButtonCopy = Instantiate(settingsMenuButton, 
                    new Vector3
                    (10f, 
                        Camera.main.ViewportToWorldPoint(new Vector3(0, .96f, 0)).y,
                        -14),
                    Quaternion.identity);
            }
            else
            {
                menuButtonCopy = GameObject.Find("Settings Button(Clone)");
            }

            menuButtonCopy.GetComponent<CustomLEDController>().SetTargetX
                (Camera.main.ViewportToWorldPoint(new Vector3(.95f, 0f, 0f)).x, 
                    10f);
            GameObject.Find("Screen Instantiator").GetComponent<HomeScreenInstantiator>()
                .InstantiateScreen();
        }
    }

    private void InstantiateDelayedScreen()
    {
        // Moves the save button to y = 7, out of the way of the number wheels.
        GameObject.Find("Save Button").GetComponent<VerticalSlide>().SetTargetY(7f);

        gameObjectArray[0] = Instantiate(numberWheel,
            new Vector3(-10, -10f, -10f), Quaternion.identity);
        // The wheels hold back their own movement, so they come in together with the one-second
        // delay below.
        gameObjectArray[0].GetComponent<NumberWheelSpinner>().DelayTargeting();
        gameObjectArray[0].name = "Number Wheel 0";
        
        gameObjectArray[1] = Instantiate(numberWheel,
            new Vector3(-10, -10f, -10f), Quaternion.identity);
        gameObjectArray[1].GetComponent<NumberWheelSpinner>().DelayTargeting();
        gameObjectArray[1].name = "Number Wheel 1";
        
        gameObjectArray[2] = Instantiate(numberWheel,
            new Vector3(-10, -10f, -10f), Quaternion.identity);
        gameObjectArray[2].GetComponent<NumberWheelSpinner>().DelayTargeting();
        gameObjectArray[2].name = "Number Wheel 2";
        
        gameObjectArray[3] = Instantiate(numberWheel,
            new Vector3(-10, -10f, -10f), Quaternion.identity);
        gameObjectArray[3].GetComponent<NumberWheelSpinner>().DelayTargeting();
        gameObjectArray[3].name = "Number Wheel 3";
        
        gameObjectArray[4] = Instantiate(numberOfLightsText,
            new Vector3(-10f, 4.27f, 0), Quaternion.identity);
        
        gameObjectArray[5] = Instantiate(border,
            new Vector3(-10f, 4.07f, 0), Quaternion.identity);
        gameObjectArray[5].name = "Top Border";
        
        gameObjectArray[6] = Instantiate(border,
            new Vector3(-10f, 1.86f, 0), Quaternion.identity);
        gameObjectArray[6].name = "Bottom Border";
        
        gameObjectArray[7] = Instantiate(checkMark,
            new Vector3(10f, 1.19f, 0), Quaternion.identity);

        // The screen counts as shown from now, so ChangeNumberOfLightsScreen and InstantiateScreen
        // build no second set during the delay.
        screenInstantiated = true;
        // Started by method name as a string, so renaming DelayedTargeting without changing this
        // string silently stops it from running.
        StartCoroutine("DelayedTargeting");
    }

    private IEnumerator DelayedTargeting()
    {
        yield return new WaitForSeconds(1f);
        gameObjectArray[4].GetComponent<LEDNumberPickerController>().
            SetTargetX(0f);
        gameObjectArray[5].GetComponent<LEDNumberPickerController>().
            SetTargetX(0f);
        gameObjectArray[6].GetComponent<LEDNumberPickerController>().
            SetTargetX(0f);
        gameObjectArray[7].GetComponent<LEDNumberPickerController>().
            SetTargetX(1.85f);
    }
    
    public bool ScreenInstantiated()
    {
        return screenInstantiated;
    }

    /// <summary>
    /// This method is used whenever the user selects the "change number of lights" option.
    /// Don't need to delay. This is called more often than the other screen options; delaying
    /// would not work well in the app as a user interface for the Light Display.
    /// </summary>
    public void ChangeNumberOfLightsScreen()
    {
        if (screenInstantiated)
        {
            return;
        }
        
        Debug.Log("Sending Save Button Away");
        // Push the save button down.
        GameObject.Find("Save Button").GetComponent<VerticalSlide>().
            SetTargetY(7f);
        
        // Instantiate the screen properties.
        screenInstantiated = true;
        
        // Call a helper method.
        SetLightNumberHelper();
    }

    /// <summary>
    /// Instantiate the Number of Lights Screen. This means setting the number wheels,
    /// pushing down the save button, and making way for the user to select a light number.
    /// InstantiateScreen is the method called by the NumberOfLightsHelper, which is the master
    /// method used and called by Box Collider interactive game objects.
    /// </summary>
    public void InstantiateScreen()
    {
        // Once a light number is saved, this always opens the custom LED screen with it and never
        // shows the wheels.
        if (PlayerPrefs.HasKey("Light Number"))
        {
            GameObject.Find("Screen Instantiator")
                .GetComponent<CustomLEDScreenHandler>()
                .InstantiateScreen(
                    PlayerPrefs.GetInt("Light Number")
                    );
            // Returning here leaves screenInstantiated unchanged.
            return;
        }
 
        
        // If the light number is not set, then instantiate the Number Wheel game objects.
        if (screenInstantiated)
        {
            return;
        }
        // Push the save button down.
        GameObject.Find("Save Button").GetComponent<VerticalSlide>().
            SetTargetY(7f);
        
        // Instantiate the screen properties.
        screenInstantiated = true;
        
        // Call a helper method.
        SetLightNumberHelper();
    }

    /// <summary>
    /// Helper method for InstantiateScreen.
    /// </summary>
    private void SetLightNumberHelper()
    {
        // The following creates the game objects and sets their target x values
        // to a value in the viewable screeen space.
        GameObject instantiatedGameObject;
        // The wheels start at y = 10, above the view, unlike the delayed version, which starts
        // them at y = -10.
        instantiatedGameObject = Instantiate(numberWheel,
            new Vector3(-10, 10f, -10f), 
            Quaternion.identity);
        instantiatedGameObject.name = "Number Wheel 0";
        instantiatedGameObject = Instantiate(numberWheel,
            new Vector3(-10, 10f, -10f), Quaternion.identity);
        instantiatedGameObject.name = "Number Wheel 1";
        instantiatedGameObject = Instantiate(numberWheel,
            new Vector3(-10, 10f, -10f), Quaternion.identity);
        instantiatedGameObject.name = "Number Wheel 2";
        instantiatedGameObject = Instantiate(numberWheel,
            new Vector3(-10, 10f, -10f), Quaternion.identity);
        instantiatedGameObject.name = "Number Wheel 3";
        instantiatedGameObject = Instantiate(numberOfLightsText,
            new Vector3(-10f, 4.27f, 0), Quaternion.identity);
        instantiatedGameObject.GetComponent<LEDNumberPickerController>().
            SetTargetX(0f);
        instantiatedGameObject = Instantiate(border,
            new Vector3(-10f, 4.07f, 0), Quaternion.identity);
        instantiatedGameObject.GetComponent<LEDNumberPickerController>().
            SetTargetX(0f);
        instantiatedGameObject.name = "Top Border";
        instantiatedGameObject = Instantiate(border,
            new Vector3(-10f, 1.86f, 0), Quaternion.identity);
        instantiatedGameObject.GetComponent<LEDNumberPickerController>().
            SetTargetX(0f);
        instantiatedGameObject.name = "Bottom Border";
        instantiatedGameObject = Instantiate(checkMark,
            new Vector3(10f, 1.19f, 0), Quaternion.identity);
        instantiatedGameObject.GetComponent<LEDNumberPickerController>().
            SetTargetX(1.85f);
    }

    public void GetRidOfScreen()
    {
        if (!screenInstantiated)
        {
            return;
        }
        // All eight parts are found by name, so this only works on a screen built with these exact
        // names; a missing one makes GetComponent fail on null.
        GameObject.Find("Number Wheel 0").GetComponent<NumberWheelSpinner>()
            .StartDestroy(-10, 4f);
        GameObject.Find("Number Wheel 1").GetComponent<NumberWheelSpinner>()
            .StartDestroy(-10, 4f);
        GameObject.Find("Number Wheel 2").GetComponent<NumberWheelSpinner>()
            .StartDestroy(-10, 4f);
        GameObject.Find("Number Wheel 3").GetComponent<NumberWheelSpinner>()
            .StartDestroy(-10, 4f);
        GameObject.Find("Top Border").GetComponent<LEDNumberPickerController>()
            .StartDestroy(-10f, 4f);
        GameObject.Find("Bottom Border").GetComponent<LEDNumberPickerController>()
            .StartDestroy(-10f, 4f);
        GameObject.Find("Number of Lights Text(Clone)").GetComponent<LEDNumberPickerController>()
            .StartDestroy(-10f, 4f);
        GameObject.Find("Checkmark(Clone)").GetComponent<LEDNumberPickerController>()
            .StartDestroy(10f, 4f);
        
        // Also removes the first object named "Point Light", which this class never creates.
        Destroy(GameObject.Find("Point Light"));

        screenInstantiated = false;
    }
}
