/*
 * Turns a tap on this sprite into a saved timer: a press that starts and ends on its collider
 * builds a timer request from the digit choices, AM/PM choice and weekday flags held in
 * PlayerPrefs, and sends it through TCPSender. CreateNewTimer stores the same values under
 * numbered Timer keys and swaps the add-timer screen for the scheduler. Update routes press, hold
 * and release to CheckTouch1, CheckTouch2 and CheckTouch3, which share the touched flag, so a
 * release only counts if the pointer never left the sprite. Times are packed as HHMM integers
 * (14:05 is 1405). GetEndTimeFromDuration must run before GetEndDays, because it sets the
 * nextDayEndTime flag that GetEndDays reads.
 */
using UnityEngine;
using System;
using UnityEngine.UI;
using System.Collections.Generic;

public class SaveTimerButtonHandler : MonoBehaviour {
	/// <summary>
	/// OverlapPoint results for press, hold and release; each is read only in the method that sets
	/// it.
	/// </summary>
	private Collider2D hit1;
	private Collider2D hit2;
	private Collider2D hit3;
	private SpriteRenderer spriteRenderer;
	/// <summary>
	/// Colour at start; its RGB is reused for the dimmed 0.6 alpha and restored at full alpha.
	/// </summary>
	private Color oldColor;
	/// <summary>
	/// True from a press on this sprite until the pointer leaves it or the button is released.
	/// </summary>
	private bool touched;
	/// <summary>
	/// Shared by GetEndTimeFromDuration, which sets it when the end time wraps past midnight, and
	/// GetEndDays, which then shifts each weekday forward.
	/// </summary>
	private bool nextDayEndTime;
	private TCPSender tcpSender;



	// Use this for initialization
	void Start () {
		spriteRenderer = this.GetComponent<SpriteRenderer> ();
		oldColor = spriteRenderer.color;
		// Needs a scene object with exactly this name that carries a TCPSender.
		tcpSender = GameObject.Find ("HTTP Request Handler").GetComponent<TCPSender> ();
		// Set here; GetEndTimeFromDuration clears it and raises it again for each entry that
		// crosses midnight.
		nextDayEndTime = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			CheckTouch1 (Input.mousePosition);
		} else if (Input.GetMouseButton (0)) {
			CheckTouch2 (Input.mousePosition);
		} else if(Input.GetMouseButtonUp(0)) {
			CheckTouch3(Input.mousePosition);
		}
	}


	/// <summary>
	/// The screen point goes through the main camera to world space; the sprite dims to alpha 0.6
	/// only when the collider OverlapPoint returns belongs to this object.
	/// </summary>
	public void CheckTouch1(Vector3 pos) {
		
		Vector3 wp = Camera.main.ScreenToWorldPoint (pos);
		Vector2 touchPos = new Vector2 (wp.x, wp.y);
		hit1 = Physics2D.OverlapPoint (touchPos);
		if (hit1 != null && hit1.gameObject == gameObject) {
			touched = true;
			spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, .6f);
		}
	}

	/// <summary>
	/// Cancels the press once the pointer is over no collider or another one, restoring full alpha
	/// so a later release here does not save.
	/// </summary>
	public void CheckTouch2(Vector3 pos) {
		
		Vector3 wp = Camera.main.ScreenToWorldPoint (pos);
		Vector2 touchPos = new Vector2 (wp.x, wp.y);
		hit2 = Physics2D.OverlapPoint (touchPos);
		if (hit2 == null || hit2.gameObject != gameObject) {
			if (touched) {
				touched = false;
				spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, 1);
			}

		}
	}

	/// <summary>
	/// Saves only when released over this sprite after an uncancelled press; in every case it ends
	/// by clearing touched and restoring full alpha.
	/// </summary>
	public void CheckTouch3(Vector3 pos) {
		
		Vector3 wp = Camera.main.ScreenToWorldPoint (pos);
		Vector2 touchPos = new Vector2 (wp.x, wp.y);
		hit3 = Physics2D.OverlapPoint (touchPos);
		if (hit3 != null && hit3.gameObject == gameObject && touched) {
			touched = false;
			// The next slot is one past the stored TimerNumber (stored 3 gives 4), or 1 if none is
			// stored; the stored count is not raised here.
			int timerNumber = 0;
			if (PlayerPrefs.HasKey("TimerNumber")) {
				timerNumber = PlayerPrefs.GetInt ("TimerNumber") + 1;
			} else {
				timerNumber = 1;
			}

			// All seven day buttons get SetCurrentOnOffState before GetRepeatDaysString reads the
			// Repeat<Day> flags below.
			GameObject.Find ("LED Background").GetComponent<RepeatDayTouchHandler> ().SetCurrentOnOffState();
			GameObject.Find ("LED Background (1)").GetComponent<RepeatDayTouchHandler> ().SetCurrentOnOffState();
			GameObject.Find ("LED Background (2)").GetComponent<RepeatDayTouchHandler> ().SetCurrentOnOffState();
			GameObject.Find ("LED Background (3)").GetComponent<RepeatDayTouchHandler> ().SetCurrentOnOffState();
			GameObject.Find ("LED Background (4)").GetComponent<RepeatDayTouchHandler> ().SetCurrentOnOffState();
			GameObject.Find ("LED Background (5)").GetComponent<RepeatDayTouchHandler> ().SetCurrentOnOffState();
			GameObject.Find ("LED Background (6)").GetComponent<RepeatDayTouchHandler> ().SetCurrentOnOffState();


			int startTime = GetStartTimeFromStrings ();
			int endTime = GetEndTimeFromDuration (startTime);
			string repeatDays = GetRepeatDaysString (true);
			Debug.Log ("repeatDays string = " + repeatDays);
			string endDays = GetEndDays (repeatDays);



			// The timer name is DateTime.Now.ToBinary as text; the request reads it back from this
			// same key.
			PlayerPrefs.SetString ("Timer" + timerNumber + "Name", string.Empty + DateTime.Now.ToBinary());

			Debug.Log ("repeatDays = " + repeatDays);
			string request;
			// Any selected weekday gives a repeating "timer" request with end time and end days;
			// none selected gives "timerOnce", which sends the raw duration instead of an end
			// time.
			if (repeatDays.Length > 0) {
				// Fields are &-separated: name, start hour, start minute, days, end hour, end
				// minute, end days, pattern. A start of 2250 with duration 0145 on Sunday gives
				// 22&50&0&0&35&1.
				request = "timer&" + PlayerPrefs.GetString("Timer" + timerNumber + "Name") + "&" + string.Empty + startTime / 100 + "&" + string.Empty + startTime % 100 + "&" + repeatDays + "&" + string.Empty + endTime / 100 + "&" + string.Empty + endTime % 100 + "&" + endDays + "&" + GameObject.Find ("Screen Instantiator").GetComponent<AddNewTimerScreenHandler> ().PatternString;
			} else {
				// The duration digits 0,1,3,0 give 130, which is sent as hour 1 and minute 30.
				endTime = GetDuration ();
				request = "timerOnce&" + PlayerPrefs.GetString ("Timer" + timerNumber + "Name") + "&" + string.Empty + startTime / 100 + "&" + string.Empty + startTime % 100 + "&" + string.Empty + endTime / 100 + "&" + string.Empty + endTime % 100 + "&" + GameObject.Find ("Screen Instantiator").GetComponent<AddNewTimerScreenHandler> ().PatternString;
			}
			Debug.Log (request);
			// In debug mode the request is only logged, never sent.
			if (!GameObject.Find ("Debug Checker").GetComponent<DebugChecker> ().DebugMode) {
				tcpSender.SaveTimerConnect (request);
			}
		}
		touched = false;
		spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, 1);
	}


	/// <summary>
	/// Claims the next slot by raising TimerNumber, or starting it at 1, and mirrors it in
	/// TotalTimerNumber. It then stores start, end, weekdays, pattern name and the Destroyed and
	/// Active flags under Timer&lt;n&gt; keys, closes the add-timer screen and opens the scheduler
	/// with TimerSet on.
	/// </summary>
	public void CreateNewTimer() {
		if (PlayerPrefs.HasKey ("TimerNumber")) {
			GameObject.Find ("Screen Instantiator").GetComponent<AddNewTimerScreenHandler> ().TotalTimerNumber = PlayerPrefs.GetInt ("TimerNumber") + 1;
			PlayerPrefs.SetInt ("TimerNumber", PlayerPrefs.GetInt ("TimerNumber") + 1);
		} else {
			GameObject.Find ("Screen Instantiator").GetComponent<AddNewTimerScreenHandler> ().TotalTimerNumber = 1;
			PlayerPrefs.SetInt ("TimerNumber", 1);
		}


		int startTime = GetStartTimeFromStrings ();
		int endTime = GetEndTimeFromDuration (startTime);
		string repeatDays = GetRepeatDaysString (true);
		Debug.Log ("repeatDays string = " + repeatDays);
		string endDays = GetEndDays (repeatDays);


		// Each key reads TimerNumber again after the increment above, so all fields land in the
		// new slot.
		PlayerPrefs.SetString ("Timer" + PlayerPrefs.GetInt ("TimerNumber") + "StartTime", string.Empty + startTime);


		// The stored end time is start plus duration even when no weekday is chosen, unlike the
		// timerOnce request, which sends the duration.
		PlayerPrefs.SetString ("Timer" + PlayerPrefs.GetInt ("TimerNumber") + "EndTime", string.Empty + endTime);
		PlayerPrefs.SetString ("Timer" + PlayerPrefs.GetInt ("TimerNumber") + "RepeatDays", repeatDays);
		PlayerPrefs.SetString ("Timer" + PlayerPrefs.GetInt ("TimerNumber") + "PatternName", GameObject.Find ("Screen Instantiator").GetComponent<AddNewTimerScreenHandler> ().PatternName);
		PlayerPrefs.SetString ("Timer" + PlayerPrefs.GetInt ("TimerNumber") + "Destroyed", "false");
		PlayerPrefs.SetString ("Timer" + PlayerPrefs.GetInt ("TimerNumber") + "Active", "true");

		GameObject.Find ("Screen Instantiator").GetComponent<AddNewTimerScreenHandler> ().GetRidOfScreen ();
		GameObject.Find ("Screen Instantiator").GetComponent<SchedulerScreenHandler> ().TimerSet = true;
		GameObject.Find ("Screen Instantiator").GetComponent<SchedulerScreenHandler> ().InstantiateScreen ();
	}

	/// <summary>
	/// Adds the HHMM duration from EndTime1..4 to startTime, carries minutes into hours and wraps
	/// past 2400. For example, 2250 + 145 = 2395, which becomes 2435 and then 35 with
	/// nextDayEndTime set.
	/// </summary>
	private int GetEndTimeFromDuration(int startTime) {
		nextDayEndTime = false;
		startTime += GetIntFromName (PlayerPrefs.GetString ("EndTime1")) * 1000;
		startTime += GetIntFromName (PlayerPrefs.GetString ("EndTime2")) * 100;
		startTime += GetIntFromName (PlayerPrefs.GetString ("EndTime3")) * 10;
		startTime += GetIntFromName (PlayerPrefs.GetString ("EndTime4"));


		// Minutes at or above 60 move one hour up: 1075 becomes 1115.
		if (startTime % 100 >= 60) {
			startTime -= 60;
			startTime += 100;
		}

		if (startTime >= 2400) {
			startTime -= 2400;
			nextDayEndTime = true;
		}
		return startTime;
	}

	/// <summary>
	/// Uses the same digits as GetEndTimeFromDuration with no start time and no carry, so 0,0,9,0
	/// stays 90.
	/// </summary>
	private int GetDuration() {
		int endTime = 0;
		endTime += GetIntFromName (PlayerPrefs.GetString ("EndTime1")) * 1000;
		endTime += GetIntFromName (PlayerPrefs.GetString ("EndTime2")) * 100;
		endTime += GetIntFromName (PlayerPrefs.GetString ("EndTime3")) * 10;
		endTime += GetIntFromName (PlayerPrefs.GetString ("EndTime4"));
		return endTime;
	}

	/// <summary>
	/// Reads a 12-hour HHMM from StartTime1..4 and StartTimeAM and returns 24-hour HHMM; the AM and
	/// PM names are matched with and without the (Clone) suffix.
	/// </summary>
	private int GetStartTimeFromStrings() {
		int startTime = 0;
		startTime += GetIntFromName (PlayerPrefs.GetString ("StartTime1")) * 1000;
		startTime += GetIntFromName (PlayerPrefs.GetString ("StartTime2")) * 100;
		startTime += GetIntFromName (PlayerPrefs.GetString ("StartTime3")) * 10;
		startTime += GetIntFromName (PlayerPrefs.GetString ("StartTime4"));

		Debug.Log ("StartTimeAM = " + PlayerPrefs.GetString ("StartTimeAM"));
		// PM adds 12 hours: 3:05 PM gives 305 + 1200 = 1505.
		if (PlayerPrefs.GetString ("StartTimeAM") == "PM(Clone)" || PlayerPrefs.GetString ("StartTimeAM") == "PM") {
			startTime += 1200;
		}
		// Twelve o'clock folds back: 12:30 PM gives 2430 and then 1230, and 12:15 AM gives 1215
		// and then 15.
		if (startTime / 100 == 24 || (startTime / 100 == 12 && (PlayerPrefs.GetString ("StartTimeAM") == "AM(Clone)" || PlayerPrefs.GetString ("StartTimeAM") == "AM"))) {
			startTime -= 1200;
		}
		return startTime;
	}

	/// <summary>
	/// Returns repeatDays unchanged unless the end fell past midnight. Otherwise each day digit
	/// moves one day on, with 6 wrapping to 0, so "0,6" becomes "1,0". It works per character, so
	/// entries must be single digits, and empty input gives empty output.
	/// </summary>
	private string GetEndDays(string repeatDays) {
		if (nextDayEndTime == false) {
			return repeatDays;
		}
		string endDayString = string.Empty;

		string repeatString = string.Empty;
		for (int i = 0; i < repeatDays.Length; i++) {
			if (repeatDays [i] != ',') {
				repeatString += repeatDays [i];
			}
		}
		for (int i = 0; i < repeatString.Length; i++) {
			char c = repeatString [i];
			int temp = Convert.ToInt32 (string.Empty + c) + 1;
			if (temp == 7) {
				temp = 0;
			}
			endDayString += string.Empty + temp;
			if (i < repeatString.Length - 1) {
				endDayString += ",";
			}
		}
		Debug.Log ("endDayString");
		return endDayString;
	}

	/// <summary>
	/// Builds a comma-separated list of the weekdays whose Repeat&lt;Day&gt; pref is "true",
	/// numbered 0 for Sunday to 6 for Saturday, along with the same list shifted one day on. Monday
	/// plus Saturday gives "1,6", or "2,0" when startDays is false; no selected day gives an empty
	/// string.
	/// </summary>
	private string GetRepeatDaysString(bool startDays) {
		string repeatDays = string.Empty;
		string endDays = string.Empty;
		// Set once a day is listed, so that later days get a leading comma.
		bool comma = false;
		if (PlayerPrefs.GetString ("RepeatSunday") == "true") {
			repeatDays += "0";
			endDays += "1";
			comma = true;
		}
		if (PlayerPrefs.GetString ("RepeatMonday") == "true") {
			if (comma) {
				repeatDays += ",1";
				endDays += ",2";
			} else {
				repeatDays += "1";
				endDays += "2";
				comma = true;
			}
		}

		if (PlayerPrefs.GetString ("RepeatTuesday") == "true") {
			if (comma) {
				repeatDays += ",2";
				endDays += ",3";
			} else {
				repeatDays += "2";
				endDays += "3";
				comma = true;
			}
		}
		if (PlayerPrefs.GetString ("RepeatWednesday") == "true") {
			if (comma) {
				repeatDays += ",3";
				endDays += ",4";
			} else {
				repeatDays += "3";
				endDays += "4";
				comma = true;
			}
		}
		if (PlayerPrefs.GetString ("RepeatThursday") == "true") {
			if (comma) {
				repeatDays += ",4";
				endDays += ",5";
			} else {
				repeatDays += "4";
				endDays += "5";
				comma = true;
			}
		}
		if (PlayerPrefs.GetString ("RepeatFriday") == "true") {
			if (comma) {
				repeatDays += ",5";
				endDays += ",6";
			} else {
				repeatDays += "5";
				endDays += "6";
				comma = true;
			}
		}
		if (PlayerPrefs.GetString ("RepeatSaturday") == "true") {
			if (comma) {
				repeatDays += ",6";
				endDays += ",0";
			} else {
				repeatDays += "6";
				endDays += "0";
				comma = true;
			}
		}
		if (startDays) {
			return repeatDays;
		} else {
			return endDays;
		}
	}

	/// <summary>
	/// Maps "Speed Numbers 0(Clone)" through "Speed Numbers 9(Clone)" to 0–9; any other name
	/// returns -1.
	/// </summary>
	private int GetIntFromName(string savedName) {
		Debug.Log ("savedName = " + savedName);
		switch (savedName) {
		case "Speed Numbers 0(Clone)":
			return 0;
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
			return -1;
		}
	}
}
