/*
 * Runs the advanced settings screen, which relies on scene objects being found by their "(Clone)"
 * names. InstantiateScreen asks the ScreenManager on "Screen Instantiator" to clear other screens
 * and the colour wheel, then reuses or creates a canvas, a slide menu icon and a settings button,
 * sliding each into place with CustomLEDController. It also fills the update button text and the
 * dropdown from PlayerPrefs. GetRidOfScreen and GetRidOfScreenAndMore slide out and destroy
 * whichever of a fixed list of named objects exist. Start must run before InstantiateScreen,
 * because that is where the screen manager is looked up.
 */
using UnityEngine;
using UnityEngine.UI;

public class AdvancedSettingsScreenHandler : MonoBehaviour {

	[SerializeField]
	GameObject canvas;

	[SerializeField]
	GameObject slideMenuIcon;

	[SerializeField]
	GameObject settingsMenuButton;

	// flags
	private bool screenInstantiated;
	/// <summary>
	/// Set only in Start; if InstantiateScreen is called before Start, its first line throws a
	/// NullReferenceException.
	/// </summary>
	private GameObject screenInstantiator;
	private Text buttonText;
	private Image image;
	public Dropdown myDropDown;

	// Use this for initialization
	void Start () {

		screenInstantiator = GameObject.Find ("Screen Instantiator");
	
	}

	/// <summary>
	/// The object named "icon" is looked up on every physics step, so it spins only while such an
	/// object exists. Time.deltaTime inside FixedUpdate gives the fixed step, so at a 0.02 s step
	/// it turns 2 degrees per call, which is 100 degrees per second.
	/// </summary>
	void FixedUpdate(){

		// rotate the update icon
		if (GameObject.Find ("icon") != null) {

			GameObject.Find ("icon").transform.Rotate (new Vector3 (0f, 0f, -100f * Time.deltaTime));

		}

	}


	/// <summary>
	/// Existing screens are cleared first so this screen's objects do not overlap theirs. Each
	/// piece is then created only if no object with its clone name is found, so calling this again
	/// re-slides the same objects instead of duplicating them.
	/// </summary>
	public void InstantiateScreen()
	{

		// destroy all current screens
		screenInstantiator.GetComponent<ScreenManager> ().GetRidOfScreens ();

		// get rid of the color wheel
		screenInstantiator.GetComponent<ScreenManager> ().HideColorWheelAndSlider ();

		// Level up the save timer button
		GameObject.Find ("Save Button").GetComponent<VerticalSlide> ().SetTargetY (7);

		GameObject tempCanvas;

		// if there is not already the upper black canvas, make one
		if (GameObject.Find ("Canvas(Clone)") == null) {

			// instantiate the canvas
			tempCanvas = Instantiate (canvas, new Vector2 (-10, 0), Quaternion.identity);

			// Putting the canvas in world space with the main camera gives it a world position, so
			// the x of -10 it spawns at and the slide to 0 move it like the other objects.
			tempCanvas.GetComponent<Canvas>().renderMode = RenderMode.WorldSpace;
			tempCanvas.GetComponent<Canvas>().worldCamera = GameObject.Find ("Main Camera").GetComponent<Camera>();

		} else { // otherwise, just use the canvas we have

			tempCanvas = GameObject.Find ("Canvas(Clone)");

		}

		// slide the canvas into view
		tempCanvas.GetComponent<CustomLEDController> ().SetTargetX (0, 10);

		// if we have the update text, show it
		if (PlayerPrefs.GetString ("updateText") != string.Empty) {

			// GetString returns an empty string for a missing key, so an empty value is treated as
			// the first opening.
			GameObject.Find ("Check Update Button").transform.Find ("Update Button Text").GetComponent<Text> ().text = PlayerPrefs.GetString ("updateText");

		} else { // first time opened

			GameObject.Find ("Check Update Button").transform.Find ("Update Button Text").GetComponent<Text> ().text = "check for update";
            // Saving the default makes later openings take the branch above.
            PlayerPrefs.SetString("updateText", "check for update");

        }
        // if there is not already the button, make one

        GameObject tempGO;

		if (GameObject.Find ("Slide Menu Icon(Clone)") == null) {

			// The icon spawns off the left edge at x = -10, at 95% of the viewport height. It then
			// slides to 5% of the viewport width, so its final x follows the camera rather than a
			// fixed number.
			tempGO = Instantiate (slideMenuIcon, new Vector3 (-10, Camera.main.ViewportToWorldPoint (new Vector3 (0, 0.95f, 0)).y, -14), Quaternion.identity);

		} else {

			tempGO = GameObject.Find ("Slide Menu Icon(Clone)");

		}

		// slide the button into place
		tempGO.GetComponent<CustomLEDController> ().SetTargetX (Camera.main.ViewportToWorldPoint (new Vector3 (0.05f, 0, 0)).x, 10);

		// same for settings menu button
		if (GameObject.Find ("Settings Button(Clone)") == null) {

			// The settings button mirrors the icon: it spawns at x = 10 on the right, at 96%
			// height, and slides to 95% of the viewport width.
			tempGO = Instantiate (settingsMenuButton, new Vector3 (10, Camera.main.ViewportToWorldPoint (new Vector3 (0, 0.96f, 0)).y, -14), Quaternion.identity);

		} else {

			tempGO = GameObject.Find ("Settings Button(Clone)");

		}

		// slide the button into place
		tempGO.GetComponent<CustomLEDController> ().SetTargetX (Camera.main.ViewportToWorldPoint (new Vector3 (0.95f, 0, 0)).x, 10);

		// this is how we'll implement settings, only for advanced users

		// if there is no value for this pref, this is the first time opened, we'll set it to say choose one
		if (!PlayerPrefs.HasKey("value")) {

			// With no stored "value" key, the caption shows the prompt and index 0 is selected.
			myDropDown.captionText.text = "select one";
			myDropDown.value = 0;

		} else {

			// get the stored value for the pref and select it
			myDropDown.value = PlayerPrefs.GetInt("value");
		}

	}


		

	/// <summary>
	/// Every name is checked before use, because any of these overlays may be absent, and a missing
	/// one would make GetComponent throw. The slide menu icon and settings button are left in
	/// place.
	/// </summary>
	public void GetRidOfScreen()
	{
		// slide offscreen
		if(GameObject.Find("Canvas(Clone)")!=null)
			GameObject.Find("Canvas(Clone)").GetComponent<CustomLEDController>().Destroy(10, 5);

		if(GameObject.Find("Personal Canvas(Clone)")!=null)
			GameObject.Find("Personal Canvas(Clone)").GetComponent<CustomLEDController>().Destroy(10, 5);

		if(GameObject.Find("Controller Canvas(Clone)")!=null)
			GameObject.Find("Controller Canvas(Clone)").GetComponent<CustomLEDController>().Destroy(10, 5);

		if(GameObject.Find("updateLogo(Clone)")!=null)
			GameObject.Find("updateLogo(Clone)").GetComponent<CustomLEDController>().Destroy(10, 5);

		if(GameObject.Find("checkingUpdateText(Clone)")!=null)
			GameObject.Find("checkingUpdateText(Clone)").GetComponent<CustomLEDController>().Destroy(10, 5);

		if(GameObject.Find("Progress Canvas(Clone)")!=null)
			GameObject.Find("Progress Canvas(Clone)").GetComponent<CustomLEDController>().Destroy(10, 5);

		if(GameObject.Find("Update Complete Canvas(Clone)")!=null)
			GameObject.Find("Update Complete Canvas(Clone)").GetComponent<CustomLEDController>().Destroy(10, 5);

		if (GameObject.Find("Delete Canvas(Clone)")!=null)
			GameObject.Find ("Delete Canvas(Clone)").GetComponent<CustomLEDController> ().Destroy (10, 5);

		if (GameObject.Find("Schedules Deleted Canvas(Clone)")!=null)
			GameObject.Find ("Schedules Deleted Canvas(Clone)").GetComponent<CustomLEDController> ().Destroy (10, 5);

		if(GameObject.Find("No Internet Canvas(Clone)")!=null)
			GameObject.Find ("No Internet Canvas(Clone)").GetComponent<CustomLEDController> ().Destroy (10, 5);

		if(GameObject.Find("No Update Canvas(Clone)")!=null)
			GameObject.Find ("No Update Canvas(Clone)").GetComponent<CustomLEDController> ().Destroy (10, 5);

		if(GameObject.Find("Progress Bar Canvas(Clone)")!=null)
			GameObject.Find ("Progress Bar Canvas(Clone)").GetComponent<CustomLEDController> ().Destroy (10, 5);
    }

	/// <summary>
	/// Same as GetRidOfScreen, but it also removes the settings button and slide menu icon, so
	/// nothing created by InstantiateScreen is left.
	/// </summary>
	public void GetRidOfScreenAndMore()
	{
		// slide offscreen
		if (GameObject.Find ("Canvas(Clone)") != null)
			GameObject.Find ("Canvas(Clone)").GetComponent<CustomLEDController> ().Destroy (10, 5);

		if (GameObject.Find ("Personal Canvas(Clone)") != null)
			GameObject.Find ("Personal Canvas(Clone)").GetComponent<CustomLEDController> ().Destroy (10, 5);

		if (GameObject.Find ("Controller Canvas(Clone)") != null)
			GameObject.Find ("Controller Canvas(Clone)").GetComponent<CustomLEDController> ().Destroy (10, 5);

		if (GameObject.Find ("updateLogo(Clone)") != null)
			GameObject.Find ("updateLogo(Clone)").GetComponent<CustomLEDController> ().Destroy (10, 5);

		if (GameObject.Find ("checkingUpdateText(Clone)") != null)
			GameObject.Find ("checkingUpdateText(Clone)").GetComponent<CustomLEDController> ().Destroy (10, 5);

		if (GameObject.Find ("Progress Canvas(Clone)") != null)
			GameObject.Find ("Progress Canvas(Clone)").GetComponent<CustomLEDController> ().Destroy (10, 5);

		if (GameObject.Find ("Update Complete Canvas(Clone)") != null)
			GameObject.Find ("Update Complete Canvas(Clone)").GetComponent<CustomLEDController> ().Destroy (10, 5);

		if (GameObject.Find ("Delete Canvas(Clone)") != null)
			GameObject.Find ("Delete Canvas(Clone)").GetComponent<CustomLEDController> ().Destroy (10, 5);

		if (GameObject.Find ("Schedules Deleted Canvas(Clone)") != null)
			GameObject.Find ("Schedules Deleted Canvas(Clone)").GetComponent<CustomLEDController> ().Destroy (10, 5);

		if (GameObject.Find ("No Internet Canvas(Clone)") != null)
			GameObject.Find ("No Internet Canvas(Clone)").GetComponent<CustomLEDController> ().Destroy (10, 5);

		if (GameObject.Find ("Settings Button(Clone)") != null)
			GameObject.Find ("Settings Button(Clone)").GetComponent<CustomLEDController> ().Destroy (10, 5);

		if (GameObject.Find ("Slide Menu Icon(Clone)") != null)
			GameObject.Find ("Slide Menu Icon(Clone)").GetComponent<CustomLEDController> ().Destroy (10, 5);

		if (GameObject.Find ("No Update Canvas(Clone)") != null)
			GameObject.Find ("No Update Canvas(Clone)").GetComponent<CustomLEDController> ().Destroy (10, 5);

		if (GameObject.Find ("Progress Bar Canvas(Clone)") != null)
			GameObject.Find ("Progress Bar Canvas(Clone)").GetComponent<CustomLEDController> ().Destroy (10, 5);

    }

}
