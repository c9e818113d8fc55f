/*
 * Handles page changes for the scene's UI: it clears every screen handler on the "Screen
 * Instantiator" object, slides the color wheel, brightness slider and save button off or back on,
 * and picks which open screen supplies the pattern to save. The wheelHidden flag makes hiding and
 * showing one-shot, so repeated calls send no new targets. GetRidOfScreens needs Start to have
 * found the instantiator first. GetSavedPatternBlueprint reads components on this object, not on
 * the found one.
 */
using UnityEngine;

public class ScreenManager : MonoBehaviour {

	private GameObject screenInstantiator;
	private bool wheelHidden;
	private bool saveHidden;

	// Use this for initialization
	void Start () {
		screenInstantiator = GameObject.Find("Screen Instantiator");
	}

	//Used for removing all objects that are on screen, used when changing pages
	public void GetRidOfScreens() {
		// Null before Start runs or when no object has that name; then nothing is torn down.
		if (screenInstantiator != null) {
			screenInstantiator.GetComponent<HomeScreenInstantiator>().GetRidOfScreen();
			screenInstantiator.GetComponent<AlternateCustomScreenInstantiator>().GetRidOfScreen();
			screenInstantiator.GetComponent<CustomLEDScreenHandler>().GetRidOfScreen();
			screenInstantiator.GetComponent<ModesScreenHandler>().GetRidOfScreen();
			screenInstantiator.GetComponent<ChaseScreenHandler>().GetRidOfScreen();
			screenInstantiator.GetComponent<NumberOfLightsScreenHandler>().GetRidOfScreen();
			screenInstantiator.GetComponent<TimerScreenHandler>().GetRidOfScreen();
			screenInstantiator.GetComponent<MarchScreenHandler>().GetRidOfScreen();
			screenInstantiator.GetComponent<StreakScreenHandler>().GetRidOfScreen();
			screenInstantiator.GetComponent<SavedPatternsScreenHandler>().GetRidOfScreen();
			screenInstantiator.GetComponent<AddNewTimerScreenHandler>().GetRidOfScreen();
			// SchedulerScreenHandler's own call returns at once when its screen is not up, so
			// calling it on every page change is harmless.
			screenInstantiator.GetComponent<SchedulerScreenHandler>().GetRidOfScreen();
			screenInstantiator.GetComponent<AdvancedSettingsScreenHandler>().GetRidOfScreen();
		}
	}

	/// <summary>
	/// Returns true only when it actually moved the widgets back, and false when they were already
	/// visible.
	/// </summary>
	public bool BringBackColorWheelAndSlider() {
		if (wheelHidden) {
			//Color Wheel and Slider are now going to be visible
			wheelHidden = false;
			//Show the color wheel
			GameObject.Find("Color Wheel").GetComponent<CustomLEDController>().SetTargetX(0f, 10f);
			// Keeps the selector circle's x and z but snaps its y to the wheel's current y before
			// it slides in.
			GameObject.Find("Selector Circle").transform.position = new Vector3(GameObject.Find("Selector Circle").transform.position.x, GameObject.Find("Color Wheel").transform.position.y, GameObject.Find("Selector Circle").transform.position.z);
			GameObject.Find("Selector Circle").GetComponent<CustomLEDController>().SetTargetX(0f, 10f);
			GameObject.Find("Brightness Slider").GetComponent<CustomLEDController>().SetTargetX(0f, 10f);
			GameObject.Find("Brightness Slider Dot").GetComponent<CustomLEDController>().SetTargetX(2.5f, 10f);

			//Move the save button to original position
			GameObject.Find("Save Button").GetComponent<CustomLEDController>().SetTargetX(1.83f, 10f);
			return true;

		} else {
			//If the screen is not hidden, don't need to change anything
			return false;
		}
	}

	/// <summary>
	/// Slides each widget to x = 10, but only on the first call while they are shown.
	/// </summary>
	public void HideColorWheelAndSlider() {
		if(wheelHidden) {
			return;
		} else {
			//Color Wheel and Slider are now going to be hidden
			wheelHidden = true;

			//Hide the color wheel
			GameObject.Find("Color Wheel").GetComponent<CustomLEDController>().SetTargetX(10f, 10f);
			GameObject.Find("Selector Circle").GetComponent<CustomLEDController>().SetTargetX(10f, 10f);
			GameObject.Find("Brightness Slider").GetComponent<CustomLEDController>().SetTargetX(10f, 10f);
			GameObject.Find("Brightness Slider Dot").GetComponent<CustomLEDController>().SetTargetX(10f, 10f);

			//Move the save button offscreen
			GameObject.Find("Save Button").GetComponent<CustomLEDController>().SetTargetX(10f, 10f);
		}
	}

	public SavedPatternBlueprint GetSavedPatternBlueprint() {
		// The first handler with an open screen wins; StreakScreenHandler builds its screen
		// through AlternateCustomScreenInstantiator, so March, Streak and Chase come before the
		// general check.
		if(GetComponent<HomeScreenInstantiator>().ScreenInstantiated()) {
			return GetComponent<HomeScreenInstantiator>().GetPattern();
		} else if(GetComponent<MarchScreenHandler>().ScreenInstantiated()) {
			return GetComponent<AlternateCustomScreenInstantiator>().GetMarchingPattern();
		} else if(GetComponent<StreakScreenHandler>().ScreenInstantiated()) {
			return GetComponent<AlternateCustomScreenInstantiator>().GetStreakPattern();
		} else if(GetComponent<ChaseScreenHandler>().ScreenInstantiated()) {
			return GetComponent<AlternateCustomScreenInstantiator>().GetChasePattern();
		} else if(GetComponent<AlternateCustomScreenInstantiator>().ScreenInstantiated()) {
			return GetComponent<AlternateCustomScreenInstantiator>().GetPattern();
		} else {
			// Returned when no pattern screen is open.
			return null;
		}
	}
}
