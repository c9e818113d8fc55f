/*
 * Button handlers for an advanced-settings screen that swap panels and send commands over the
 * controller connection. Most handlers clear the current screen through
 * AdvancedSettingsScreenHandler.GetRidOfScreenAndMore, create a prefab at x = -10 and let its
 * CustomLEDController slide it to x = 0. State is shared through PlayerPrefs: "updateText" picks
 * the update flow, "IPAddress" picks the wifi flow, "value" keeps the dropdown choice and
 * "TimerNumber" bounds the timer wipe. Objects made by one handler are found again by their
 * "(Clone)" names in a later one, so checkUpdate must come before noInternet, and updateAvailable
 * before noUpdateOk, with "updateText" unchanged in between.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PersonalTouchHandler : MonoBehaviour {

    /// <summary>
    /// Prefabs assigned in the Inspector; the handlers below instantiate them, and none is created
    /// in Start.
    /// </summary>
    [SerializeField]
    private GameObject personalCanvas;

    [SerializeField]
    private GameObject noUpdateCanvas;

    [SerializeField]
    private GameObject controllerCanvas;

    [SerializeField]
    private GameObject updateCompleteCanvas;

    [SerializeField]
    private GameObject progressCanvas;

    [SerializeField]
    private GameObject noInternetCanvas;

    [SerializeField]
    private GameObject deleteCanvas;

    [SerializeField]
    private GameObject schedulesDeletedCanvas;

    [SerializeField]
    private GameObject changeWifi;

    [SerializeField]
    private GameObject slider;

    [SerializeField]
    private GameObject canvas;

    [SerializeField]
    private GameObject icon;

    [SerializeField]
    private GameObject updateText;

    [SerializeField]
    private GameObject hsmiley;
    [SerializeField]
    private GameObject ssmiley;

    [SerializeField]
    private GameObject available;

    [SerializeField]
    private GameObject navailable;

    /// <summary>
    /// The selected index is sent as a colour-order command in changeOrder and saved under the
    /// "value" key so Start can restore it.
    /// </summary>
    public Dropdown myDropDown;

    // Use this for initialization
    void Start() {
        if(myDropDown != null) { // only turns off when we switch to advanced settings scene
            // With no saved choice, the caption gets placeholder text and the index is set to 0;
            // otherwise the saved index is applied.
            if(!PlayerPrefs.HasKey("value")) {
                myDropDown.captionText.text = "select one";
                myDropDown.value = 0;
            } else {
                myDropDown.value = PlayerPrefs.GetInt("value");
            }
        }
    }

    /// <summary>
    /// Never set in Start; each handler that sends a command first looks it up again on the "HTTP
    /// Request Handler" object.
    /// </summary>
    TCPSender tcpSender;

    public void okButtonPressed() {
        // Removes the panel being shown and rebuilds the advanced-settings screen through the same
        // handler, in that order.
        GameObject.Find("Screen Instantiator").GetComponent<AdvancedSettingsScreenHandler>().GetRidOfScreenAndMore();
        GameObject.Find("Screen Instantiator").GetComponent<AdvancedSettingsScreenHandler>().InstantiateScreen();
    }

    public void changeToHouseWifi() {
        

        // The branch depends on whether the saved address equals the hard-coded one. If it
        // differs, the personal panel slides in; if it matches, the helper objects are prepared
        // and the Bluetooth scene is loaded.
        if (PlayerPrefs.GetString("IPAddress") != "172.24.1.1") {
            
            GameObject.Find("Screen Instantiator").GetComponent<AdvancedSettingsScreenHandler>().GetRidOfScreenAndMore();
            
            GameObject temp = Instantiate(personalCanvas, new Vector3(-10f, 0f), Quaternion.identity);
            // World-space rendering lets the canvas sit at x = -10 and be moved like any scene
            // object; Main Camera is given as its camera.
            temp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            temp.GetComponent<Canvas>().worldCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
            temp.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);
        } else {

            GameObject wc;
            // Find-or-create under a fixed name avoids a second copy on repeated presses. Later
            // GameObject.Find calls depend on these exact names.
            if(GameObject.Find("ChangeWifiTCP") == null) {
                wc = Instantiate(changeWifi);
                wc.name = "ChangeWifiTCP";
            } else {
                wc = GameObject.Find("ChangeWifiTCP");
            }

            GameObject slide;
            if(GameObject.Find("Slide Handler") == null) {
                slide = Instantiate(slider);
                slide.name = "Slide Handler";
            } else {
                slide = GameObject.Find("Slide Handler");
            }

            SceneManager.LoadScene("Bluetooth Scene");
        }
    }

    public void changeToControllerWifi() {


        // make sure that a banner is not in the way because that would mean that the user is cycling through events still
        if(GameObject.Find("Saved Patterns Banner(Clone)") == null) {

            

            // This is the mirror of changeToHouseWifi: a matching address shows the controller
            // panel, and any other address starts a network switch.
            if(PlayerPrefs.GetString("IPAddress") == "172.24.1.1") {
                GameObject.Find("Screen Instantiator").GetComponent<AdvancedSettingsScreenHandler>().GetRidOfScreenAndMore();

                GameObject temp = Instantiate(controllerCanvas, new Vector3(-10f, 0f), Quaternion.identity);
                temp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
                temp.GetComponent<Canvas>().worldCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
                temp.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);
            } else {

                GameObject wc;
                if(GameObject.Find("ChangeWifiTCP") == null) {
                    wc = Instantiate(changeWifi);
                    wc.name = "ChangeWifiTCP";
                } else {
                    wc = GameObject.Find("ChangeWifiTCP");
                }

                GameObject slide;
                if(GameObject.Find("Slide Handler") == null) {
                    slide = Instantiate(slider);
                    slide.name = "Slide Handler";
                } else {
                    slide = GameObject.Find("Slide Handler");
                }

                // The screen is cleared first. The switch then relies on the objects named just
                // above: the slide handler shows its changing text and ChangeWifiTCP connects with
                // "pifi".
                GameObject.Find("Screen Instantiator").GetComponent<AdvancedSettingsScreenHandler>().GetRidOfScreenAndMore();
                GameObject.Find("Slide Handler").GetComponent<SelectWifiSlideHandler>().InstantiateChangingWifiText();
                GameObject.Find("ChangeWifiTCP").GetComponent<ChangeWifiTCP>().Connect("pifi");
            }
        }

    }

    public void checkUpdate() {
        GameObject.Find("Screen Instantiator").GetComponent<AdvancedSettingsScreenHandler>().GetRidOfScreenAndMore();

        // The flow is chosen by the "updateText" string. If it holds neither of the two values,
        // the screen is cleared and nothing else happens.
        if(PlayerPrefs.GetString("updateText") == "check for update") {
            GameObject logo;
            // Unity names instantiated copies "<prefab>(Clone)", so this lookup reuses a logo left
            // by an earlier press instead of stacking another.
            if(GameObject.Find("updateLogo(Clone)") == null) {
                logo = Instantiate(icon, new Vector3(-10f, 2.5f), Quaternion.identity);
            } else {
                logo = GameObject.Find("updateLogo(Clone)");
            }
            logo.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);

            GameObject text;
            if(GameObject.Find("checkingUpdateText(Clone)") == null) {
                text = Instantiate(updateText, new Vector3(-10f, 0f), Quaternion.identity);
            } else {
                text = GameObject.Find("checkingUpdateText(Clone)");
            }
            text.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);

            tcpSender = GameObject.Find("HTTP Request Handler").GetComponent<TCPSender>();
            // A check uses ConnectUpdate, while the other branch uses Connect to start the update
            // itself.
            tcpSender.ConnectUpdate("checkupdate");

        } else if(PlayerPrefs.GetString("updateText") == "update controller now") {
            GameObject temp = Instantiate(progressCanvas, new Vector3(-10f, 0f), Quaternion.identity);
            temp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
            temp.GetComponent<Canvas>().worldCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
            temp.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);

            tcpSender = GameObject.Find("HTTP Request Handler").GetComponent<TCPSender>();
            tcpSender.Connect("update");
        }



    }

    public void updateDone() {
        GameObject.Find("Screen Instantiator").GetComponent<AdvancedSettingsScreenHandler>().GetRidOfScreenAndMore();
        // Resetting the text means the next checkUpdate press checks again rather than starting
        // another update.
        PlayerPrefs.SetString("updateText", "check for update");

        GameObject temp = Instantiate(updateCompleteCanvas, new Vector3(-10f, 0f), Quaternion.identity);
        temp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
        temp.GetComponent<Canvas>().worldCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        temp.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);
    }

    public void changeOrder() {
        tcpSender = GameObject.Find("HTTP Request Handler").GetComponent<TCPSender>();
        // The index is saved before sending, so Start restores it even if the send fails.
        PlayerPrefs.SetInt("value", myDropDown.value);
        string input = string.Empty;
        // Index to command: 0 is "rgb", 1 is "grb", 2 is "rgb2strands" and 3 is "grb2strands". For
        // example, index 2 sends "rgb2strands"; an index outside 0 to 3 leaves input as
        // string.Empty, and that is still passed to Connect.
        switch(myDropDown.value) {
            case 0:
                input = "rgb";
                break;
            case 1:
                input = "grb";
                break;
            case 2:
                input = "rgb2strands";
                break;
            case 3:
                input = "grb2strands";
                break;
        }

        tcpSender.Connect(input);
    }

    public void updateAvailable() {
        GameObject.Find("Screen Instantiator").GetComponent<AdvancedSettingsScreenHandler>().GetRidOfScreenAndMore();

        // "check for update" shows the sad smiley with the no-update label; any other value shows
        // the happy smiley with the available label. The smiley sits at y = -0.33 and the label at
        // y = 2.5.
        if(PlayerPrefs.GetString("updateText") == "check for update") {
            GameObject sad = Instantiate(ssmiley, new Vector3(-10f, -0.33f), Quaternion.identity);
            sad.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);

            GameObject noUpdateAvailable = Instantiate(navailable, new Vector3(-10f, 2.5f), Quaternion.identity);
            noUpdateAvailable.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);
        } else {
            GameObject happy = Instantiate(hsmiley, new Vector3(-10f, -0.33f), Quaternion.identity);
            happy.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);

            GameObject temp = Instantiate(available, new Vector3(-10f, 2.5f), Quaternion.identity);
            temp.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);
        }

        // This panel is shown in both cases and carries the OK button handled by noUpdateOk.
        GameObject noUpdateTemp = Instantiate(noUpdateCanvas, new Vector3(-10f, 0f), Quaternion.identity);
        noUpdateTemp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
        noUpdateTemp.GetComponent<Canvas>().worldCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        noUpdateTemp.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);
    }

    public void noUpdateOk() {
        // It removes the pair that updateAvailable created, chosen by the same "updateText" test.
        // If one is missing, Find returns null and the GetComponent call throws.
        if(PlayerPrefs.GetString("updateText") == "check for update") {
            GameObject.Find("Sad Smiley(Clone)").GetComponent<CustomLEDController>().Destroy(10, 5);
            GameObject.Find("No Update Available(Clone)").GetComponent<CustomLEDController>().Destroy(10, 5);
        } else if(PlayerPrefs.GetString("updateText") == "update controller now") {
            GameObject.Find("Happy Smiley(Clone)").GetComponent<CustomLEDController>().Destroy(10, 5);
            GameObject.Find("Update Available(Clone)").GetComponent<CustomLEDController>().Destroy(10, 5);
        }

        // Once the pair has been handed to CustomLEDController.Destroy(10, 5), the settings screen
        // is rebuilt.
        GameObject.Find("Screen Instantiator").GetComponent<AdvancedSettingsScreenHandler>().GetRidOfScreenAndMore();
        GameObject.Find("Screen Instantiator").GetComponent<AdvancedSettingsScreenHandler>().InstantiateScreen();

    }

    public void noInternet() {
        GameObject.Find("Screen Instantiator").GetComponent<AdvancedSettingsScreenHandler>().GetRidOfScreenAndMore();
        // Precondition: checkUpdate's first branch must have created the checking text and logo,
        // because these lookups do not check for null.
        GameObject.Find("checkingUpdateText(Clone)").GetComponent<CustomLEDController>().Destroy(10, 5);
        GameObject.Find("updateLogo(Clone)").GetComponent<CustomLEDController>().Destroy(10, 5);
        GameObject temp = Instantiate(noInternetCanvas, new Vector3(-10f, 0f), Quaternion.identity);
        temp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
        temp.GetComponent<Canvas>().worldCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        temp.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);

    }

    /// <summary>
    /// Only the confirmation panel is shown here; deleteYesPressed does the actual deletion.
    /// </summary>
    public void deleteButtonPressed() {
        GameObject.Find("Screen Instantiator").GetComponent<AdvancedSettingsScreenHandler>().GetRidOfScreenAndMore();
        GameObject temp = Instantiate(deleteCanvas, new Vector3(-10f, 0f), Quaternion.identity);
        temp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
        temp.GetComponent<Canvas>().worldCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        temp.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);
    }

    public void deleteYesPressed() {
        tcpSender = GameObject.Find("HTTP Request Handler").GetComponent<TCPSender>();
        // The delete command is sent first. The local timer flags below are changed whatever the
        // reply, and no reply is awaited.
        tcpSender.Connect("timerDeleteAll");


        // send information to the controller to delete all timers - regardless of when we receive that information, we need to change our playerprefs. 
        // timers deleted until the timer we have been at
        if(PlayerPrefs.HasKey("TimerNumber")) {
            // Every timer from 1 to TimerNumber is marked with the strings "true" and "false". For
            // example, TimerNumber 3 writes Timer1Destroyed through Timer3Destroyed and
            // Timer1Active through Timer3Active. With no key, nothing is written.
            for(int i = 0; i < PlayerPrefs.GetInt("TimerNumber"); i++) {
                PlayerPrefs.SetString("Timer" + (i + 1) + "Destroyed", "true");
                PlayerPrefs.SetString("Timer" + (i + 1) + "Active", "false");
            }
        }

        // The confirmation panel is found by its clone name, so deleteButtonPressed must have run.
        // Unlike most handlers, this one does not call GetRidOfScreenAndMore before showing the
        // result panel.
        GameObject.Find("Delete Canvas(Clone)").GetComponent<CustomLEDController>().Destroy(10, 5);

        GameObject temp = Instantiate(schedulesDeletedCanvas, new Vector3(-10f, 0f), Quaternion.identity);
        temp.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
        temp.GetComponent<Canvas>().worldCamera = GameObject.Find("Main Camera").GetComponent<Camera>();
        temp.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);
    }
}
