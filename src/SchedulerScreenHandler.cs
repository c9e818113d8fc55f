using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Lists saved schedules as banners read from PlayerPrefs keys of the form
/// "Timer&lt;n&gt;&lt;field&gt;", with n counting from 1 up to "TimerNumber".
/// </summary>
public class SchedulerScreenHandler : MonoBehaviour {

	[SerializeField] private GameObject timerText;
	[SerializeField] private GameObject numberWheel;
	[SerializeField] private GameObject plusSign;
	[SerializeField] private GameObject plusSignBackground;
	[SerializeField] private GameObject choosePatternButton;
	[SerializeField] private GameObject timerTemplate;
	[SerializeField] private GameObject zero;
	[SerializeField] private GameObject one;
	[SerializeField] private GameObject two;
	[SerializeField] private GameObject three;
	[SerializeField] private GameObject four;
	[SerializeField] private GameObject five;
	[SerializeField] private GameObject six;
	[SerializeField] private GameObject seven;
	[SerializeField] private GameObject eight;
	[SerializeField] private GameObject nine;
	[SerializeField] private GameObject timerBanner;

	private bool screenInstantiated = false; 
	private bool timerSet = false;
	private GameObject screenInstantiator;
	private GameObject instantiatedPlusSign;
	private GameObject instantiatedTimerText;
	private GameObject instantiatedChoosePatternButton;
	private GameObject instantiatedTimerTemplate;
	private List<GameObject> timerList;
	//Declare string variables to hold saved value of timer times
	private string startTime1, startTime2, startTime3, startTime4, endTime1, endTime2, endTime3, endTime4, startTimeAM, endTimeAM;
	//Number of total timers the user has made
	private int numberOfTimers;

	// Use this for initialization
	void Start () {
		screenInstantiator = GameObject.Find ("Screen Instantiator");

		//Check if there are saved timers
		if(PlayerPrefs.HasKey("timerSet") && PlayerPrefs.GetString("timerSet") == "true") {
			timerSet = true;
		} else {
			timerSet = false;
		}

		timerList = new List<GameObject>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public void InstantiateNewPlusSign() {
		// Starts off screen at x = -10 and slides to x = 0 at speed 10.
		instantiatedPlusSign = Instantiate(plusSign, new Vector3(-10f, 0, 0f), Quaternion.identity);
		instantiatedPlusSign.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);
	}

	public void InstantiateScreen() {
		// Guard so a second call does not spawn a duplicate title, banners or plus sign.
		if(screenInstantiated){
			return;
		} else {
			// Clear every other screen first, which also runs this class's own GetRidOfScreen
			// while screenInstantiated is still false, so it returns at once.
			screenInstantiator.GetComponent<ScreenManager>().GetRidOfScreens();
			screenInstantiator.GetComponent<ScreenManager>().HideColorWheelAndSlider();

			//Instantiate the title of the screen 
			GameObject.Find("Save Button").GetComponent<VerticalSlide>().SetTargetY(7f);

			// Layer 0 is Unity's Default layer.
			GameObject.Find("Reflective Background").layer = 0;
			instantiatedTimerText = Instantiate(timerText, new Vector3(-10, 4.59f, 0f), Quaternion.identity);
			instantiatedTimerText.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);

			//Check whether any saved timer has not been destroyed
			bool hasActiveTimer = false;
			// Only decides which branch to take, so it stops at the first timer whose "Destroyed"
			// value is exactly "false"; a missing key reads as empty and counts as destroyed.
			if (PlayerPrefs.HasKey("TimerNumber")) {
				for (int i = 0 ; i < PlayerPrefs.GetInt("TimerNumber") ; i++) {
					if (PlayerPrefs.GetString("Timer" + (i + 1) + "Destroyed") == "false") {
						hasActiveTimer = true;
						break;
					}
				}
			}

			if (!hasActiveTimer) {
				//Instantiate the '+' sign
				instantiatedPlusSign = Instantiate(plusSign, new Vector3(-10f, 0, 0f), Quaternion.identity);
				instantiatedPlusSign.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);
			} else {
				//Create a banner for every timer that still exists
				int placementIndex = 0;
				for (int timerIndex = 1 ; timerIndex <= PlayerPrefs.GetInt("TimerNumber") ; timerIndex++) {
					if (PlayerPrefs.GetString("Timer" + timerIndex + "Destroyed") == "false") {
						CreateNewTimer(placementIndex, timerIndex);
						placementIndex++;
					}
				}

				// The small add button is offered only while fewer than six banners are shown.
				if (timerList.Count < 6) {
					InstantiateTinyAddTimerButton();
				}
			}
			
			screenInstantiated = true;
		}
	}


	/// <summary>
	/// Maps a cloned speed-digit object's name back to its prefab; any other name, including one
	/// without the "(Clone)" suffix, gives null.
	/// </summary>
	public GameObject GetGameObjectFromName(String savedName) {
		Debug.Log("savedName = " + savedName);
		switch(savedName){
			case "Speed Numbers 0(Clone)": {
				return zero;
			}
			case "Speed Numbers 1(Clone)": {
				return one;
			}
			case "Speed Numbers 2(Clone)": {
				return two;
			}
			case "Speed Numbers 3(Clone)": {
				return three;
			}
			case "Speed Numbers 4(Clone)": {
				return four;
			}
			case "Speed Numbers 5(Clone)": {
				return five;
			}
			case "Speed Numbers 6(Clone)": {
				return six;
			}
			case "Speed Numbers 7(Clone)": {
				return seven;
			}
			case "Speed Numbers 8(Clone)": {
				return eight;
			}
			case "Speed Numbers 9(Clone)": {
				return nine;
			} default: {
				return null;
			}
		}
	}

	/// <summary>
	/// The title is destroyed without a null check, so this relies on screenInstantiated being true
	/// only after InstantiateScreen created it.
	/// </summary>
	public void GetRidOfScreen() {

		if(!screenInstantiated) {
			return;
		} else {
			if (instantiatedPlusSign != null) {
				instantiatedPlusSign.GetComponent<CustomLEDController>().Destroy(10f, 5f);
			}
			foreach (GameObject timer in timerList) {
				if(timer != null) {
					timer.GetComponent<CustomLEDController>().Destroy(10f, 5f);
				}
			}
			instantiatedTimerText.GetComponent<CustomLEDController>().Destroy(10f, 5f);
			// Banners are already told to destroy themselves, so clearing only drops the
			// references.
			timerList.Clear();

			screenInstantiated = false;
		}

		
	}

	public void GetRidOfScreenKeepTitle() {
		//If another screen is instantiated, keep the words that already exist on the screen
		//i.e the title at the top
		if(!screenInstantiated) {
			return;
		} else {
			if (instantiatedPlusSign != null) {
				instantiatedPlusSign.GetComponent<CustomLEDController>().Destroy(10f, 5f);
			}
			foreach (GameObject timer in timerList) {
				if(timer != null) {
					timer.GetComponent<CustomLEDController>().Destroy(10f, 5f);
				}
			}
			timerList.Clear();

			screenInstantiated = false;
		}

	}

	/// <summary>
	/// Each banner starts further off screen and lower down; placementIndex 2 spawns at x = -30, y
	/// = 3.38 - 3 = 0.38, then slides to x = 0.
	/// </summary>
	private void CreateNewTimer(int placementIndex, int timerIndex) {
		//Create a new timer template that has the restart/delete button, the time
		GameObject newTimer = Instantiate(timerBanner, new Vector3(-10 - placementIndex * 10, 3.38f - placementIndex * 1.5f, 0f), Quaternion.identity);
		for (int i = 0 ; i < newTimer.transform.childCount ; i++) {
			if (newTimer.transform.GetChild(i).name == "StartTime Endtime") {
				newTimer.transform.GetChild(i).GetComponent<TextMesh>().text = GetStartTimeEndTimeString(timerIndex);
			} else if (newTimer.transform.GetChild(i).name == "Pattern Name") {
				newTimer.transform.GetChild(i).GetComponent<TextMesh>().text = "Pattern: " + PlayerPrefs.GetString("Timer" + timerIndex + "PatternName");
			} else if (newTimer.transform.GetChild(i).name == "Repeated Days") {
				newTimer.transform.GetChild(i).GetComponent<TextMesh>().text = GetRepeatedDaysText(PlayerPrefs.GetString("Timer" + timerIndex + "RepeatDays"));
			}
		}
		// Stores the saved timer number so DeleteTimer and MoveTimersUp can map the banner back to
		// its PlayerPrefs keys.
		newTimer.GetComponent<TimerBannerIdentification>().TimerNumber = timerIndex;
		SetTimerToggleSwitchToCorrectPosition(newTimer);
		timerList.Add(newTimer);

		newTimer.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);

	}

	//Helper method to create the string for the start time and end time, used for both default times and when adding a new timer banner to the scheduler screen
	private string GetStartTimeEndTimeString(int timerIndex) {
		string startTime = string.Empty;
		string endTime = string.Empty;

		//Get the time in 24 hr time format (5 would be midnight, 815 would be 8:15 am, 1111 would be 11:11am, 1200 would be 12:00pm or noon etc.
		string sTime = PlayerPrefs.GetString("Timer" + timerIndex + "StartTime");
		// Int32.Parse throws if the saved key is missing (empty string) or not a number.
		int timeOfStartTime = Int32.Parse(sTime);
		string eTime = PlayerPrefs.GetString("Timer" + timerIndex + "EndTime");
		int timeOfEndTime = Int32.Parse(eTime);

		//***************************************************************************************************************************
		//START TIME
		string amOrpm = "am";
		//Convert hours under 59 to 24 hr format
		if(0 <= timeOfStartTime && timeOfStartTime <= 59) {
			// Midnight is shifted to 12xx so it prints as 12; e.g. 5 becomes 1205, shown as
			// 12:05am.
			timeOfStartTime = timeOfStartTime + 1200;
		} else if (timeOfStartTime >= 1200) {
			amOrpm = "pm";
		}

		// Converts afternoon hours to 12-hour form; e.g. 1330 becomes 130, shown as 1:30pm.
		if (timeOfStartTime >= 1300) {
			timeOfStartTime = timeOfStartTime - 1200;
		}

		//If the start time has more than three digits, display the hour
		if ((timeOfStartTime / 1000) != 0) {
			startTime += (timeOfStartTime / 1000);
		}
		// The minute digits are always printed separately, keeping a leading zero, e.g. 1205 shows
		// as 12:05.
		startTime += (timeOfStartTime % 1000 / 100) + ":";
		startTime += ((timeOfStartTime % 100 )/ 10);
		startTime += (timeOfStartTime % 10) + amOrpm;

		//***************************************************************************************************************************
		//END TIME
		amOrpm = "am";
		//Convert hours under 59 to 24 hr format
		if(0 <= timeOfEndTime && timeOfEndTime <= 59) {
			// Same midnight shift as the start time.
			timeOfEndTime = timeOfEndTime + 1200;
		} else if ( timeOfEndTime >= 1200) {
			amOrpm = "pm";
		}

		if (timeOfEndTime >= 1300) {
			timeOfEndTime = timeOfEndTime - 1200;
		}

		//If the end time has more than three digits, display the hour
		if ((timeOfEndTime / 1000) != 0) {
			endTime += (timeOfEndTime / 1000);
		}
		endTime += (timeOfEndTime % 1000 / 100) + ":";
		endTime += ((timeOfEndTime % 100 )/ 10);
		endTime += (timeOfEndTime % 10) + amOrpm;

		return startTime + " - " + endTime;
	}

	private string GetRepeatedDaysText(string repeatedDays) {

		//Create the string that represents the repeated days from the 1s and 0s in the form of 0,3,4 (Sun, Wed, Thurs), no comma at the end
		string repeatedDaysText = "Repeat: ";
		int numberOfDays = 0;

		// Input is day digits separated by commas; all seven days "0,1,2,3,4,5,6" is 13
		// characters, the only length above 12.
		if (repeatedDays.Length > 12) {
			repeatedDaysText += "Everyday";
		} else if (repeatedDays.Length == 0) {
			repeatedDaysText += "Never";
		} else {
			for (int i = 0 ; i < repeatedDays.Length ; i++) {
				if (repeatedDays[i] != ',') {
					// numberOfDays only flags that the first day is written, so later days get a
					// ", " separator in front.
					if (numberOfDays > 0) {
						repeatedDaysText += ", " + getDayFromNumber(repeatedDays[i]);
					} else {
						numberOfDays += 1;
						repeatedDaysText += getDayFromNumber(repeatedDays[i]);
					}
				}
			}
		}

		return repeatedDaysText;
	}

	/// <summary>
	/// Any character other than '0' to '6' gives null, which appends nothing to the text.
	/// </summary>
	private string getDayFromNumber(char number) {
		switch(number){
			case '0': {return "Sun";}
			case '1': {return "Mon";}
			case '2': {return "Tues";}
			case '3': {return "Wed";}
			case '4': {return "Thurs";}
			case '5': {return "Fri";}
			case '6': {return "Sat";}
			default: {
				return null;
			}
		}
	}

	

	/// <summary>
	/// Only banners after the removed one in timerList move up, by one 1.5 row spacing.
	/// </summary>
	public void MoveTimersUp(GameObject destroyedTimer) {
		//Screens are moved up by 1.5
		bool trigger = false;
		foreach(GameObject timer in timerList) {
			if(trigger) {
				if(timer != null) {
					timer.GetComponent<CustomLEDController>().SetTargetY(timer.transform.position.y + 1.5f, 10f);
				}
			} else if (timer == destroyedTimer) {
				trigger = true;
			}
		}

		timerList.Remove(destroyedTimer);
		//Snap back the add timer button if the timer list drops to 5 with reflective pads at the bottom
		if(timerList.Count == 5) {
			InstantiateTinyAddTimerButton();
		}

		// Marks the timer deleted in PlayerPrefs so InstantiateScreen skips it next time.
		PlayerPrefs.SetString("Timer" + destroyedTimer.GetComponent<TimerBannerIdentification>().TimerNumber + "Destroyed", "true");

		if (timerList.Count == 0) {
			// GameObject.Find returns null if no "Add Timer Button(Clone)" exists, which makes
			// GetComponent throw here.
			GameObject.Find("Add Timer Button(Clone)").GetComponent<CustomLEDController>().DestroyVertical(10f, 5f);
			InstantiateNewPlusSign();
			timerList.Clear();			
		}
	}

	private void InstantiateTinyAddTimerButton() {
		// Starts above the view at y = 10, shrunk to a tenth, and drops to the title's height of
		// 4.59.
		instantiatedPlusSign = Instantiate(plusSign, new Vector3(1.68f, 10f, 1.56f), Quaternion.identity);
	
		instantiatedPlusSign.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
		instantiatedPlusSign.layer = 0;
		instantiatedPlusSign.GetComponent<CustomLEDController>().SetTargetY(4.59f, 10f);
		
		for(int i = 0 ; i < instantiatedPlusSign.transform.childCount ; i++) {
			if(instantiatedPlusSign.transform.GetChild(i).name == "Point Light") {
				// Turns off only the first child named "Point Light".
				instantiatedPlusSign.transform.GetChild(i).GetComponent<Light>().enabled = false;
				break;
			}
		}
	}

	public void SetTimerToggleSwitchToCorrectPosition(GameObject timer) {
		for (int i = 0 ; i < timer.transform.childCount ; i++) {
			if (timer.transform.GetChild(i).name == "Toggle Switch") {
				timer.transform.GetChild(i).GetComponent<ToggleSwitchTouchHandler>().SetCorrectTogglePosition(false);
			}
		}
	}

	//Destroys the timer banner with the given number, then moves the list of other timers up if necessary.
	public void DeleteTimer(int deleteTimerNumber) {
		GameObject timerToDelete = null;
		foreach(GameObject timer in timerList) {
			// Every listed banner must still carry a TimerBannerIdentification component, or this
			// throws.
			if (timer.GetComponent<TimerBannerIdentification>().TimerNumber == deleteTimerNumber) {
				timerToDelete = timer;
				break;
			}
		}

		if (timerToDelete != null) {
			// MoveTimersUp must run before Destroy, as it reads the banner's position in the list
			// and its timer number.
			timerSet = false;
			MoveTimersUp(timerToDelete);
			timerToDelete.GetComponent<CustomLEDController>().Destroy(10f, 5f);
		}
	}

	public bool ScreenInstantiated {
		get {return screenInstantiated;}
		set {screenInstantiated = value;}
	}

	public bool TimerSet {
		get {return timerSet;}
		set {
			// Also saves the flag so Start reads it back on the next launch.
			if(value) {
				PlayerPrefs.SetString("timerSet", "true");
			} else {
				PlayerPrefs.SetString("timerSet", "false");
			}
			timerSet = value;
		}
	}

	public string StartTime1 {
		get{return startTime1;} set {startTime1 = value;}
	}
	public string StartTime2 {
		get{return startTime2;} set {startTime2 = value;}
	}
	public string StartTime3 {
		get{return startTime3;} set {startTime3 = value;}
	}
	public string StartTime4 {
		get{return startTime4;} set {startTime4 = value;}
	}
	public string EndTime1 {
		get{return endTime1;} set {endTime1 = value;}
	}
	public string EndTime2 {
		get{return endTime2;} set {endTime2 = value;}
	}
	public string EndTime3 {
		get{return endTime3;} set {endTime3 = value;}
	}
	public string EndTime4 {
		get{return endTime4;} set {endTime4 = value;}
	}
	public string StartTimeAM {
		get{return startTimeAM;} set {startTimeAM = value;}
	}
	public string EndTimeAM {
		get{return endTimeAM;} set {endTimeAM = value;}
	}
	public int NumberOfTimers {
		get{return numberOfTimers;} set {numberOfTimers = value;}
	}

}
