/*
 * Drives the tutorial's Wifi setup screens. Three methods each spawn one prefab off screen at x =
 * -10 and set its target x to 0. OnGUI draws a text field for the Wifi name and a masked password
 * field whenever showWifiNameField is set. CreateWifiNameAndPasswordFields and
 * StopShowingWifiNameField turn that flag on and off. GetWifiName and GetWifiPassword return
 * whatever has been typed so far. The fields are sized from the camera's pixel dimensions, so they
 * scale with the screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class TutorialController : MonoBehaviour
{
    [SerializeField] GameObject tutorialShade1;
    [SerializeField] GameObject changeWifiBanner;
    [SerializeField] GameObject wifiSSIDandPasswordBanner;
    [SerializeField] GameObject windowShade;
    [SerializeField] GameObject wrongWifiSlide;
    private GameObject instantiatedChangeWifiBanner;
    private GameObject instantiatedSSIDandPasswordBanner;
    private GameObject instantiatedWindowShade;
    private GameObject instantiatedWrongWifiSlide;
    private string wifiName;
    private string wifiPassword;
    private bool showWifiNameField;
    private float wifiPasswordHeight = 623.3f;
    private float wifiNameHeight = 521.61f;
    private GUIStyle guiStyle;
    /// <summary>
    /// The field rectangle is the screen size divided by these factors. On a 1920x1080 screen each
    /// field starts at x = 1920/2.97 ≈ 646 px, is 1920/3.04 ≈ 632 px wide and 1080/22.43 ≈ 48 px
    /// tall.
    /// </summary>
    private float xDivisionFactor = 2.97f;
    /// <summary>
    /// GUI y counts down from the top. On a 1080-pixel-high screen the name field sits at 1080/2.02
    /// ≈ 535 px and the password field below it at 1080/1.69 ≈ 639 px.
    /// </summary>
    private float yDivisionFactor1 = 2.02f;
    private float yDivisionFactor2 = 1.69f;
    private float horizontalStretchFactor = 3.04f;
    private float verticalStretchFactor = 22.43f;

    // Use this for initialization
    void Start()
    {
        wifiName = string.Empty;
        wifiPassword = string.Empty;
        guiStyle = new GUIStyle();
        // Integer division, so a 1080-pixel-high camera gives a 30 px font (1080/35 = 30.86,
        // truncated).
        guiStyle.fontSize = Camera.main.pixelHeight / 35;
    }

    // Update is called once per frame
    void Update()
    {
    }

    public void InstantiateWrongWifiSlide()
    {
        instantiatedWrongWifiSlide = Instantiate(wrongWifiSlide, new Vector3(-10, 2), Quaternion.identity);
        instantiatedWrongWifiSlide.GetComponent<CustomLEDController>().SetTargetX(0, 5f);
    }

    public void StopShowingWifiNameField()
    {
        showWifiNameField = false;
    }

    void OnGUI()
    {
        if (showWifiNameField)
        {
            // The GUI field returns the edited text on each GUI event, so assigning it back is
            // what keeps the user's typing.
            wifiName = GUI.TextField(new Rect(Camera.main.pixelWidth / xDivisionFactor, Camera.main.pixelHeight / yDivisionFactor1, 
                Camera.main.pixelWidth / horizontalStretchFactor, Camera.main.pixelHeight / verticalStretchFactor), wifiName, guiStyle);
            // "*"[0] takes the first char of the string to use as the mask character.
            wifiPassword = GUI.PasswordField(new Rect(Camera.main.pixelWidth / xDivisionFactor, Camera.main.pixelHeight / yDivisionFactor2, 
                Camera.main.pixelWidth / horizontalStretchFactor, Camera.main.pixelHeight / verticalStretchFactor), wifiPassword, "*"[0], guiStyle);
        }
    }

    public void InstantiatedChangeWifiBanner()
    {
        instantiatedChangeWifiBanner = Instantiate(changeWifiBanner, new Vector3(-10, 0), Quaternion.identity);
        // Switching the canvas to world space with the main camera lets it be positioned and slid
        // like the other scene objects.
        instantiatedChangeWifiBanner.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
        instantiatedChangeWifiBanner.GetComponent<Canvas>().worldCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        instantiatedChangeWifiBanner.GetComponent<CustomLEDController>().SetTargetX(0, 10f);
    }

    public void InstantiateWifiNameAndPasswordBanner()
    {
        // This banner is spawned at z = -1, unlike the other spawns at z = 0.
        instantiatedSSIDandPasswordBanner = Instantiate(wifiSSIDandPasswordBanner, new Vector3(-10, 0, -1), Quaternion.identity);
        instantiatedSSIDandPasswordBanner.GetComponent<SlideAndDestroy>().SetTargetX(0);
    }

    public void CreateWifiNameAndPasswordFields()
    {    
        showWifiNameField = true;
    }

    public string GetWifiName()
    {
        return wifiName;
    }
        
    public string GetWifiPassword()
    {
        return wifiPassword;
    }
}
