/*
 * Runs a countdown timer screen built from pieces that slide into place. Before a timer is set,
 * the screen shows four number wheels and a set button; while a timer runs, it shows six digit
 * objects for hours, minutes and seconds. InstantiateScreen only clears other screens and sends
 * "getTimeStamp" through the TCPSender; the pieces themselves are built by InstantiateTimerWheels
 * or InstantiateTimerSetScreen. ShowCurrentTimer either starts a new timer from the wheels or
 * resumes stored values, and ShowTimerHelper subtracts the time elapsed since the start before
 * Update begins ticking once per second. OnApplicationFocus recomputes the remaining time when
 * focus returns, and DeleteCurrentTimer and GetRidOfScreen tear the pieces down.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Pieces are spawned at x = -10 or x = 10 and then given a target through
/// CustomLEDController.SetTargetX or SetTargetY. Every removal of such a piece goes through that
/// controller's Destroy(10f, 5f).
/// </summary>
public class TimerScreenHandler : MonoBehaviour {

    /// <summary>
    /// Prefab instantiated four times, once per wheel, by InstantiateTimerWheels and
    /// DeleteCurrentTimer.
    /// </summary>
    [SerializeField] GameObject numberWheel;
    [SerializeField] GameObject timerText;
    [SerializeField] GameObject hoursText;
    [SerializeField] GameObject minText;
    [SerializeField] GameObject setButton;
    [SerializeField] GameObject cancelButton;
    [SerializeField] GameObject resetButton;

    /// <summary>
    /// Found by name in Start and used only for its ScreenManager in InstantiateScreen.
    /// </summary>
    GameObject screenInstantiator;

    /// <summary>
    /// These wheels are read only in ShowCurrentTimer's new-timer branch. There the tens and units
    /// wheels combine into the hours and minutes.
    /// </summary>
    GameObject minuteSingleNumberWheel;
    GameObject minuteTenthNumberWheel;

    GameObject hourSingleNumberWheel;
    GameObject hourTenthNumberWheel;

    /// <summary>
    /// screenInstantiated is set once either screen builder has run. timerInstantiated is set once
    /// ShowTimerHelper displays a countdown. GetRidOfScreen clears both, and DeleteCurrentTimer
    /// clears timerInstantiated.
    /// </summary>
    bool screenInstantiated = false;
    bool timerInstantiated = false;


    /// <summary>
    /// Live instances of the prefabs above. The cancel and reset buttons may be null, and the code
    /// checks them before use everywhere except ShowTimerHelper.
    /// </summary>
    GameObject instantiatedTimerText;
    GameObject instantiatedHoursText;
    GameObject instantiatedMinText;
    GameObject instantiatedSetButton;
    GameObject instantiatedCancelButton;
    GameObject instantiatedResetButton;

    /// <summary>
    /// Digit prefabs for hours and minutes, picked by GetTimerNumberFromInt.
    /// </summary>
    [SerializeField] GameObject timerNumberZero;
    [SerializeField] GameObject timerNumberOne;
    [SerializeField] GameObject timerNumberTwo;
    [SerializeField] GameObject timerNumberThree;
    [SerializeField] GameObject timerNumberFour;
    [SerializeField] GameObject timerNumberFive;
    [SerializeField] GameObject timerNumberSix;
    [SerializeField] GameObject timerNumberSeven;
    [SerializeField] GameObject timerNumberEight;
    [SerializeField] GameObject timerNumberNine;

    /// <summary>
    /// In each pair, One holds the tens digit (value / 10) and Two the units digit (value % 10). A
    /// redraw replaces the object rather than changing it.
    /// </summary>
    GameObject timerHourNumberOne;
    GameObject timerHourNumberTwo;

    GameObject timerMinuteNumberOne;
    GameObject timerMinuteNumberTwo;

    GameObject timerSecondsNumberOne;
    GameObject timerSecondsNumberTwo;

    /// <summary>
    /// Digit prefabs for the seconds, picked by GetTimerSecondsNumberFromInt.
    /// </summary>
    [SerializeField] GameObject secondsNumberZero;
    [SerializeField] GameObject secondsNumberOne;
    [SerializeField] GameObject secondsNumberTwo;
    [SerializeField] GameObject secondsNumberThree;
    [SerializeField] GameObject secondsNumberFour;
    [SerializeField] GameObject secondsNumberFive;
    [SerializeField] GameObject secondsNumberSix;
    [SerializeField] GameObject secondsNumberSeven;
    [SerializeField] GameObject secondsNumberEight;
    [SerializeField] GameObject secondsNumberNine;

    /// <summary>
    /// Scratch values for the elapsed-time calculation in OnApplicationFocus and ShowTimerHelper.
    /// </summary>
    long tempDate;
    long elapsedTicks;
    System.DateTime timerStartedTime;
    System.TimeSpan elapsedSpan;

    /// <summary>
    /// timeStamp is the Time.time of the last tick or display, and cooldown is the one-second tick
    /// interval.
    /// </summary>
    float timeStamp;
    float cooldown = 1f;

    /// <summary>
    /// Remaining time. The borrow steps keep minutes and seconds within 0..59, and hours never
    /// stays below zero.
    /// </summary>
    int hours;
    int minutes;
    int seconds;
    bool startTimer;

    /// <summary>
    /// Set by Update when a borrow changes minutes or hours, and read and cleared by UpdateTimer so
    /// those digits are redrawn only when they change.
    /// </summary>
    bool minuteUpdated;
    bool hourUpdated;

    TCPSender tcpSender;

    /// <summary>
    /// Both lookups are by object name, so those scene objects must exist when this component
    /// starts.
    /// </summary>
    void Start () {
        screenInstantiator = GameObject.Find("Screen Instantiator");
        tcpSender = GameObject.Find("HTTP Request Handler").GetComponent<TCPSender>();
    }


	void Update () {
        // Ticks at most once per elapsed second of Time.time. While the app is not running,
        // Time.time does not advance; OnApplicationFocus corrects for that gap.
        if (startTimer && Time.time > timeStamp + cooldown)
        {
            timeStamp = Time.time;

            // Example: 0:10:00 becomes seconds -1, borrows to minutes 9 and seconds 59, giving
            // 0:09:59.
            seconds--;

            if(seconds < 0)
            {

                minutes--;
                seconds = 60 + seconds;
                minuteUpdated = true;
            }

            // A minute borrow can take minutes to -1, and that in turn borrows an hour. Example:
            // 1:00:00 becomes 0:59:59.
            if(minutes < 0)
            {

                hours--;
                minutes = 60 + minutes;
                hourUpdated = true;
            }

            // Hours drop below zero only when the tick after 0:00:00 borrows all the way up. The
            // display is then pinned at zero, the cancel button gives way to a reset button, and
            // ticking stops.
            if(hours < 0)
            {
                seconds = 0;
                minutes = 0;
                hours = 0;
                if (instantiatedCancelButton != null)
                {
                    instantiatedCancelButton.GetComponent<CustomLEDController>().Destroy(10f, 5f);
                    instantiatedResetButton = Instantiate(resetButton, new Vector3(10f, Camera.main.ViewportToWorldPoint(new Vector3(0, 0.15f, 0)).y, 0), Quaternion.identity);
                    instantiatedResetButton.GetComponent<CustomLEDController>().SetTargetX(Camera.main.ViewportToWorldPoint(new Vector3(0.825f, 0, 0)).x , 10f);
                }
                startTimer = false;
            }

            // Redraws the seconds on every tick, and the minutes and hours only when a borrow
            // above set their flags.
            UpdateTimer();
        }
    }

    /// <summary>
    /// The button is spawned at x = 10 at 15% of the viewport height and slides to 82.5% of the
    /// viewport width. Every button in this class uses the same placement.
    /// </summary>
    public void InstantiateSetButton()
    {
        instantiatedSetButton = Instantiate(setButton, new Vector3(10f, Camera.main.ViewportToWorldPoint(new Vector3(0, 0.15f, 0)).y, 0), Quaternion.identity);
        instantiatedSetButton.GetComponent<CustomLEDController>().SetTargetX(Camera.main.ViewportToWorldPoint(new Vector3(0.825f, 0, 0)).x, 10f);
    }

    /// <summary>
    /// Runs only when focus returns while a countdown is shown. It rebuilds the remaining time from
    /// the saved start time and the PlayerPrefs values, rather than trusting the ticks counted
    /// before focus was lost.
    /// </summary>
    void OnApplicationFocus(bool focused)
    {
        if(screenInstantiated && timerInstantiated && focused)
        {
			// The start time is stored as the ToBinary form of a UTC DateTime, written as a
			// decimal string by ShowCurrentTimer.
			tempDate = System.Convert.ToInt64(PlayerPrefs.GetString("Timer Started Time"));
			timerStartedTime = System.DateTime.FromBinary(tempDate);


			// Elapsed time is now in UTC minus the start time, measured in ticks.
			elapsedTicks = System.DateTime.Now.ToUniversalTime().Ticks - timerStartedTime.Ticks;
            elapsedSpan = new System.TimeSpan(elapsedTicks);


            Debug.Log("elapsedHours = " + elapsedSpan.Hours);
            Debug.Log("elapsedSpan.Minutes = " + elapsedSpan.Minutes);

            // These keys are written only by ShowCurrentTimer's new-timer branch. Seconds there
            // are always 59 and minutes are one less than the wheel value.
            hours = PlayerPrefs.GetInt("hours");
            minutes = PlayerPrefs.GetInt("minutes");
            seconds = PlayerPrefs.GetInt("seconds");


            // elapsedSpan.Seconds and .Minutes are the 0..59 parts of the span. Example: stored
            // 1:30:59 with 2 min 10 s elapsed gives 49 seconds, then 28 minutes, then 1 hour.
            seconds -= elapsedSpan.Seconds;
            if (seconds < 0)
            {

                minutes--;
                seconds = 60 + seconds;
            }

            // A single borrow is enough: minutes start in 0..59, lose at most 1 to the seconds
            // borrow and at most 59 here. The lowest result, -60, maps to 0 with one hour taken.
            minutes -= elapsedSpan.Minutes;
            if (minutes < 0)
            {

                hours--;
                minutes = 60 + minutes;
            }

            // Whole days elapsed count as hours too.
            hours -= (int)elapsedSpan.TotalHours;
            // This clamp neither stops ticking nor swaps the buttons. The next tick in Update
            // takes 0:00:00 below zero and does both there.
            if (hours < 0)
            {
                hours = 0;
                minutes = 0;
                seconds = 0;
            }

            // Each digit is swapped for a fresh instance of the matching prefab at the old one's
            // position, after which the old one is destroyed. Values must stay within 0..99,
            // because the lookups return null for a digit outside 0..9.
            GameObject tempObject = timerHourNumberOne;
            timerHourNumberOne = Instantiate(GetTimerNumberFromInt(hours / 10), tempObject.transform.position, Quaternion.identity);
            Destroy(tempObject);

            tempObject = timerHourNumberTwo;
            timerHourNumberTwo = Instantiate(GetTimerNumberFromInt(hours % 10), tempObject.transform.position, Quaternion.identity);
            Destroy(tempObject);


            tempObject = timerMinuteNumberOne;
            timerMinuteNumberOne = Instantiate(GetTimerNumberFromInt(minutes / 10), tempObject.transform.position, Quaternion.identity);
            Destroy(tempObject);

            tempObject = timerMinuteNumberTwo;
            timerMinuteNumberTwo = Instantiate(GetTimerNumberFromInt(minutes % 10), tempObject.transform.position, Quaternion.identity);
            Destroy(tempObject);


            tempObject = timerSecondsNumberOne;
            timerSecondsNumberOne = Instantiate(GetTimerSecondsNumberFromInt(seconds / 10), tempObject.transform.position, Quaternion.identity);
            Destroy(tempObject);

            tempObject = timerSecondsNumberTwo;
            timerSecondsNumberTwo = Instantiate(GetTimerSecondsNumberFromInt(seconds % 10), tempObject.transform.position, Quaternion.identity);
            Destroy(tempObject);

            // Fixed column targets, the same ones used by UpdateTimer and ShowTimerHelper.
            timerHourNumberOne.GetComponent<CustomLEDController>().SetTargetX(-1.52f, 10f);
            timerHourNumberTwo.GetComponent<CustomLEDController>().SetTargetX(-0.8f, 10f);

            timerMinuteNumberOne.GetComponent<CustomLEDController>().SetTargetX(0.75f, 10f);
            timerMinuteNumberTwo.GetComponent<CustomLEDController>().SetTargetX(1.47f, 10f);

            timerSecondsNumberOne.GetComponent<CustomLEDController>().SetTargetX(2.02f, 10f);
            timerSecondsNumberTwo.GetComponent<CustomLEDController>().SetTargetX(2.23f, 10f);

            // Restarts the one-second interval so that the first tick after focus comes a full
            // second after this recalculation.
            timeStamp = Time.time;
        }
    }


    /// <summary>
    /// Only replaces digit objects. It relies on the six digit fields already existing, which
    /// ShowTimerHelper ensures before startTimer is set.
    /// </summary>
    private void UpdateTimer()
    {
        GameObject tempObject;

        if (hourUpdated)
        {

            tempObject = timerHourNumberOne;
            timerHourNumberOne = Instantiate(GetTimerNumberFromInt(hours / 10), timerHourNumberOne.transform.position, Quaternion.identity);
            Destroy(tempObject);

            tempObject = timerHourNumberTwo;
            timerHourNumberTwo = Instantiate(GetTimerNumberFromInt(hours % 10), timerHourNumberTwo.transform.position, Quaternion.identity);
            Destroy(tempObject);


            timerHourNumberOne.GetComponent<CustomLEDController>().SetTargetX(-1.52f, 10f);
            timerHourNumberTwo.GetComponent<CustomLEDController>().SetTargetX(-0.8f, 10f);

        }

        if (minuteUpdated)
        {
            tempObject = timerMinuteNumberOne;
            timerMinuteNumberOne = Instantiate(GetTimerNumberFromInt(minutes / 10), timerMinuteNumberOne.transform.position, Quaternion.identity);
            Destroy(tempObject);

            tempObject = timerMinuteNumberTwo;
            timerMinuteNumberTwo = Instantiate(GetTimerNumberFromInt(minutes % 10), timerMinuteNumberTwo.transform.position, Quaternion.identity);
            Destroy(tempObject);

            timerMinuteNumberOne.GetComponent<CustomLEDController>().SetTargetX(0.75f, 10f);
            timerMinuteNumberTwo.GetComponent<CustomLEDController>().SetTargetX(1.47f, 10f);
        }

        //update timer seconds
        
        tempObject = timerSecondsNumberOne;
        // Seconds change on every tick, so both seconds digits are always replaced.
        timerSecondsNumberOne = Instantiate(GetTimerSecondsNumberFromInt(seconds / 10), timerSecondsNumberOne.transform.position, Quaternion.identity);
        Destroy(tempObject);

        tempObject = timerSecondsNumberTwo;
        timerSecondsNumberTwo = Instantiate(GetTimerSecondsNumberFromInt(seconds % 10), timerSecondsNumberTwo.transform.position, Quaternion.identity);
        Destroy(tempObject);

        timerSecondsNumberOne.GetComponent<CustomLEDController>().SetTargetX(2.02f, 10f);
        timerSecondsNumberTwo.GetComponent<CustomLEDController>().SetTargetX(2.23f, 10f);
        
        //done updating timer seconds


        minuteUpdated = false;
        // The flags are cleared after drawing, so the next tick redraws hours or minutes only if
        // it borrows again.
        hourUpdated = false;
    }

    /// <summary>
    /// The "Timer Set" key decides the path. Without it, a new timer is started from the wheels and
    /// the given arguments are ignored; with it, the arguments are shown as a timer already in
    /// progress.
    /// </summary>
    public void ShowCurrentTimer(int storedHours, int storedMinutes, long storedTimestamp)
    {
        // The marker is written first, so a later call takes the resume branch until
        // DeleteCurrentTimer removes it.
        if (!PlayerPrefs.HasKey("Timer Set"))
        {
            PlayerPrefs.SetString("Timer Set", "true");

            // The start time is saved as UTC in binary form, matching how OnApplicationFocus and
            // ShowTimerHelper read it back.
            PlayerPrefs.SetString("Timer Started Time", System.DateTime.Now.ToUniversalTime().ToBinary().ToString());

            Debug.Log("System.DateTime.Now.ToUniversalTime().ToBinary().ToString()" + System.DateTime.Now.ToUniversalTime().ToBinary().ToString());

            // Hours = tens wheel × 10 + units wheel. For example, wheels 1 and 2 give 12.
            PlayerPrefs.SetInt("hours", (hourTenthNumberWheel.GetComponent<NumberWheel>().GetCurrentNumber() * 10) + hourSingleNumberWheel.GetComponent<NumberWheel>().GetCurrentNumber());
            // One minute is taken here because seconds start at 59. Example: a wheel value of 30
            // minutes is stored as 29 and shows as 0:29:59, one second short of 0:30:00. A wheel
            // value of 0 stores -1, which ShowTimerHelper borrows from the hours.
            PlayerPrefs.SetInt("minutes", (minuteTenthNumberWheel.GetComponent<NumberWheel>().GetCurrentNumber() * 10) + minuteSingleNumberWheel.GetComponent<NumberWheel>().GetCurrentNumber() - 1);
            PlayerPrefs.SetInt("seconds", 59);
            // The controller keeps the countdown too, so the screen can show it again later.
            tcpSender.Connect("set timer&" + PlayerPrefs.GetInt("hours") + "&" + (PlayerPrefs.GetInt("minutes") + 1) + "&" + PlayerPrefs.GetString("Timer Started Time"));


            // Once the values are read, the wheels and set button are removed, a cancel button
            // replaces them, and the labels move up from -0.72 to -0.18.
            minuteSingleNumberWheel.GetComponent<NumberWheel>().GetRidOfWheel();
            minuteTenthNumberWheel.GetComponent<NumberWheel>().GetRidOfWheel();
            hourSingleNumberWheel.GetComponent<NumberWheel>().GetRidOfWheel();
            hourTenthNumberWheel.GetComponent<NumberWheel>().GetRidOfWheel();
            instantiatedSetButton.GetComponent<CustomLEDController>().Destroy(10f, 5f);
            instantiatedCancelButton = Instantiate(cancelButton, new Vector3(10f, Camera.main.ViewportToWorldPoint(new Vector3(0, 0.15f, 0)).y, 0), Quaternion.identity);
            instantiatedCancelButton.GetComponent<CustomLEDController>().SetTargetX(Camera.main.ViewportToWorldPoint(new Vector3(0.825f, 0, 0)).x, 10f);

            instantiatedHoursText.GetComponent<CustomLEDController>().SetTargetY(-0.18f, 5f);
            instantiatedMinText.GetComponent<CustomLEDController>().SetTargetY(-0.18f, 5f);

            long tempLong;
            // The start time just saved is parsed back into the long that ShowTimerHelper expects.
            // If parsing fails, tempLong stays 0.
            long.TryParse(PlayerPrefs.GetString("Timer Started Time"), out tempLong);
            ShowTimerHelper(PlayerPrefs.GetInt("hours"), PlayerPrefs.GetInt("minutes"), tempLong);

        }
        else
        {
            // Resumes with caller-supplied values. Before this branch runs, the caller must
            // already have created the cancel button and the labels, as InstantiateTimerSetScreen
            // does.
            ShowTimerHelper(storedHours, storedMinutes, storedTimestamp);
        }
    }

    /// <summary>
    /// Turns the stored hours, minutes and start time into the remaining time. It then spawns the
    /// six digits and starts Update's countdown.
    /// </summary>
    private void ShowTimerHelper(int storedHours, int storedMinutes, long storedTimestamp)
    {
        timerInstantiated = true;

        tempDate = storedTimestamp;
		timerStartedTime = System.DateTime.FromBinary(tempDate);


		elapsedTicks = System.DateTime.Now.ToUniversalTime().Ticks - timerStartedTime.Ticks;
        elapsedSpan = new System.TimeSpan(elapsedTicks);


        Debug.Log("elapsedHours = " + elapsedSpan.Hours);
        Debug.Log("elapsedSpan.Minutes = " + elapsedSpan.Minutes);

        hours = storedHours;
        minutes = storedMinutes;
        // Seconds always restart from 59 here. Only the hours and minutes come from the caller.
        seconds = 59;

        seconds -= elapsedSpan.Seconds;
        if (seconds < 0)
        {

            minutes--;
            seconds = 60 + seconds;
        }

        // Same single-borrow arithmetic as in OnApplicationFocus. Example: stored 1 h and -1 min
        // with nothing elapsed becomes 0 h 59 min, showing 0:59:59.
        minutes -= elapsedSpan.Minutes;
        if (minutes < 0)
        {


            hours--;
            minutes = 60 + minutes;
        }

        // The cast truncates, so 26.9 elapsed hours remove 26.
        hours -= (int)elapsedSpan.TotalHours;
        if (hours < 0)
        {
            hours = 0;
            minutes = 0;
            seconds = 0;
            // There is no null check here, so the cancel button must already exist. Both paths
            // through ShowCurrentTimer create it before reaching this method.
            instantiatedCancelButton.GetComponent<CustomLEDController>().Destroy(10f, 5f);
            instantiatedResetButton = Instantiate(resetButton, new Vector3(10f, Camera.main.ViewportToWorldPoint(new Vector3(0, 0.15f, 0)).y, 0), Quaternion.identity);
            instantiatedResetButton.GetComponent<CustomLEDController>().SetTargetX(Camera.main.ViewportToWorldPoint(new Vector3(0.825f, 0, 0)).x, 10f);
        }

        // Hour and minute digits start at y 0.54 and seconds digits at y 0.77, all at x = -10.
        // They slide to their columns below.
        timerHourNumberOne = Instantiate(GetTimerNumberFromInt(hours / 10), new Vector3(-10, 0.54f, 0), Quaternion.identity);
        timerHourNumberTwo = Instantiate(GetTimerNumberFromInt(hours % 10), new Vector3(-10, 0.54f, 0), Quaternion.identity);

        timerMinuteNumberOne = Instantiate(GetTimerNumberFromInt(minutes / 10), new Vector3(-10, 0.54f, 0), Quaternion.identity);
        timerMinuteNumberTwo = Instantiate(GetTimerNumberFromInt(minutes % 10), new Vector3(-10, 0.54f, 0), Quaternion.identity);

        timerSecondsNumberOne = Instantiate(GetTimerSecondsNumberFromInt(seconds / 10), new Vector3(-10, 0.77f, 0), Quaternion.identity);
        timerSecondsNumberTwo = Instantiate(GetTimerSecondsNumberFromInt(seconds % 10), new Vector3(-10, 0.77f, 0), Quaternion.identity);




        timerHourNumberOne.GetComponent<CustomLEDController>().SetTargetX(-1.52f, 10f);
        timerHourNumberTwo.GetComponent<CustomLEDController>().SetTargetX(-0.8f, 10f);

        timerMinuteNumberOne.GetComponent<CustomLEDController>().SetTargetX(0.75f, 10f);
        timerMinuteNumberTwo.GetComponent<CustomLEDController>().SetTargetX(1.47f, 10f);

        timerSecondsNumberOne.GetComponent<CustomLEDController>().SetTargetX(2.02f, 10f);
        timerSecondsNumberTwo.GetComponent<CustomLEDController>().SetTargetX(2.23f, 10f);

        // Starting from this display, the first tick comes one second later.
        timeStamp = Time.time;
        startTimer = true;
    }

    /// <summary>
    /// Returns null for any number outside 0..9.
    /// </summary>
    private GameObject GetTimerSecondsNumberFromInt(int number)
    {
        switch (number)
        {
            case 0:
                return secondsNumberZero;
            case 1:
                return secondsNumberOne;
            case 2:
                return secondsNumberTwo;
            case 3:
                return secondsNumberThree;
            case 4:
                return secondsNumberFour;
            case 5:
                return secondsNumberFive;
            case 6:
                return secondsNumberSix;
            case 7:
                return secondsNumberSeven;
            case 8:
                return secondsNumberEight;
            case 9:
                return secondsNumberNine;
            default:
                return null;
        }
    }

    /// <summary>
    /// Hour and minute counterpart of GetTimerSecondsNumberFromInt, also returning null outside
    /// 0..9.
    /// </summary>
    private GameObject GetTimerNumberFromInt (int number)
    {
        switch (number)
        {
            case 0:
                return timerNumberZero;
            case 1:
                return timerNumberOne;
            case 2:
                return timerNumberTwo;
            case 3:
                return timerNumberThree;
            case 4:
                return timerNumberFour;
            case 5:
                return timerNumberFive;
            case 6:
                return timerNumberSix;
            case 7:
                return timerNumberSeven;
            case 8:
                return timerNumberEight;
            case 9:
                return timerNumberNine;
            default:
                return null;
        }
    }

    /// <summary>
    /// Stops the countdown and returns the screen to the wheel-entry state without leaving the
    /// screen.
    /// </summary>
    public void DeleteCurrentTimer()
    {
        startTimer = false;
        timerInstantiated = false;

        // Removing both keys makes the next ShowCurrentTimer take the new-timer branch. The
        // "hours", "minutes" and "seconds" keys stay until they are overwritten.
        PlayerPrefs.DeleteKey("Timer Set");

        PlayerPrefs.DeleteKey("Timer Started Time");

        timerHourNumberOne.GetComponent<CustomLEDController>().Destroy(10f, 5f);
        timerHourNumberTwo.GetComponent<CustomLEDController>().Destroy(10f, 5f);

        timerMinuteNumberOne.GetComponent<CustomLEDController>().Destroy(10f, 5f);
        timerMinuteNumberTwo.GetComponent<CustomLEDController>().Destroy(10f, 5f);

        timerSecondsNumberOne.GetComponent<CustomLEDController>().Destroy(10f, 5f);
        timerSecondsNumberTwo.GetComponent<CustomLEDController>().Destroy(10f, 5f);

        // Same four wheels, positions and names as in InstantiateTimerWheels.
        minuteSingleNumberWheel = Instantiate(numberWheel, new Vector3(-10, 0.88f, -10), Quaternion.identity);
        minuteSingleNumberWheel.GetComponent<NumberWheel>().CreateWheel(1.5f, 0.88f, 0);
        minuteSingleNumberWheel.name = "Number Wheel 1";

        minuteTenthNumberWheel = Instantiate(numberWheel, new Vector3(-10, 0.88f, -10), Quaternion.identity);
        minuteTenthNumberWheel.GetComponent<NumberWheel>().CreateSixWheel(.75f, 0.88f, 0);
        minuteTenthNumberWheel.name = "Number Wheel 2";

        hourSingleNumberWheel = Instantiate(numberWheel, new Vector3(-10, 0.88f, -10), Quaternion.identity);
        hourSingleNumberWheel.GetComponent<NumberWheel>().CreateWheel(-0.75f, 0.88f, 0);
        hourSingleNumberWheel.name = "Number Wheel 3";

        hourTenthNumberWheel = Instantiate(numberWheel, new Vector3(-10, 0.88f, -10), Quaternion.identity);
        hourTenthNumberWheel.GetComponent<NumberWheel>().CreateWheel(-1.5f, 0.88f, 0);
        hourTenthNumberWheel.name = "Number Wheel 4";

        // The labels move back down to -0.72, the height used while wheels are shown.
        instantiatedHoursText.GetComponent<CustomLEDController>().SetTargetY(-0.72f, 5f);
        instantiatedMinText.GetComponent<CustomLEDController>().SetTargetY(-0.72f, 5f);

        // A cancel button exists only if a countdown was started or resumed on this screen.
        if (instantiatedCancelButton != null)
        {
            instantiatedCancelButton.GetComponent<CustomLEDController>().Destroy(10f, 5f);

        }

        instantiatedSetButton = Instantiate(setButton, new Vector3(10f, Camera.main.ViewportToWorldPoint(new Vector3(0, 0.15f, 0)).y, 0), Quaternion.identity);
        instantiatedSetButton.GetComponent<CustomLEDController>().SetTargetX(Camera.main.ViewportToWorldPoint(new Vector3(0.825f, 0, 0)).x, 10f);
    }

    /// <summary>
    /// Removes whichever pieces the current state has. Calling it when no screen is up does
    /// nothing.
    /// </summary>
    public void GetRidOfScreen()
    {
        // Guards against tearing down a screen that was never built or was already removed.
        if (!screenInstantiated)
            return;


        startTimer = false;

        // The shade TCPSender darkened behind the timer goes with it.
        GameObject timerShade = GameObject.Find("Timer Shade(Clone)");
        if (timerShade != null)
            timerShade.GetComponent<DarkenShadeController>().Lighten(true);

        // Without a countdown, the wheels and set button are on screen. With one, the digits and
        // the cancel or reset button are on screen instead.
        if (!timerInstantiated)
        {


            minuteSingleNumberWheel.GetComponent<NumberWheel>().GetRidOfWheel();
            minuteTenthNumberWheel.GetComponent<NumberWheel>().GetRidOfWheel();
            hourSingleNumberWheel.GetComponent<NumberWheel>().GetRidOfWheel();
            hourTenthNumberWheel.GetComponent<NumberWheel>().GetRidOfWheel();
            instantiatedSetButton.GetComponent<CustomLEDController>().Destroy(10f, 5f);
            instantiatedTimerText.GetComponent<CustomLEDController>().Destroy(10f, 5f);
            instantiatedHoursText.GetComponent<CustomLEDController>().Destroy(10f, 5f);
            instantiatedMinText.GetComponent<CustomLEDController>().Destroy(10f, 5f);
        }
        else
        {
            instantiatedTimerText.GetComponent<CustomLEDController>().Destroy(10f, 5f);
            instantiatedHoursText.GetComponent<CustomLEDController>().Destroy(10f, 5f);
            instantiatedMinText.GetComponent<CustomLEDController>().Destroy(10f, 5f);
            if (instantiatedCancelButton != null)
            {
                instantiatedCancelButton.GetComponent<CustomLEDController>().Destroy(10f, 5f);
            }
            if (instantiatedResetButton != null)
            {
                instantiatedResetButton.GetComponent<CustomLEDController>().Destroy(10f, 5f);
            }
            timerHourNumberOne.GetComponent<CustomLEDController>().Destroy(10f, 5f);
            timerHourNumberTwo.GetComponent<CustomLEDController>().Destroy(10f, 5f);
            timerMinuteNumberOne.GetComponent<CustomLEDController>().Destroy(10f, 5f);
            timerMinuteNumberTwo.GetComponent<CustomLEDController>().Destroy(10f, 5f);
            timerSecondsNumberOne.GetComponent<CustomLEDController>().Destroy(10f, 5f);
            timerSecondsNumberTwo.GetComponent<CustomLEDController>().Destroy(10f, 5f);
        }
        // Both flags are reset, so InstantiateScreen can build the screen again.
        screenInstantiated = false;
        timerInstantiated = false;

    }

    /// <summary>
    /// Builds the entry screen for a new timer. The wheels are spawned at (-10, 0.88, -10), and
    /// CreateWheel or CreateSixWheel is given their target positions.
    /// </summary>
    public void InstantiateTimerWheels()
    {

        minuteSingleNumberWheel = Instantiate(numberWheel, new Vector3(-10, 0.88f, -10), Quaternion.identity);
        minuteSingleNumberWheel.GetComponent<NumberWheel>().CreateWheel(1.5f, 0.88f, 0);
        minuteSingleNumberWheel.name = "Number Wheel 1";

        minuteTenthNumberWheel = Instantiate(numberWheel, new Vector3(-10, 0.88f, -10), Quaternion.identity);
        // The minute tens wheel is the only one built with CreateSixWheel; the other three use
        // CreateWheel.
        minuteTenthNumberWheel.GetComponent<NumberWheel>().CreateSixWheel(.75f, 0.88f, 0);
        minuteTenthNumberWheel.name = "Number Wheel 2";

        hourSingleNumberWheel = Instantiate(numberWheel, new Vector3(-10, 0.88f, -10), Quaternion.identity);
        hourSingleNumberWheel.GetComponent<NumberWheel>().CreateWheel(-0.75f, 0.88f, 0);
        hourSingleNumberWheel.name = "Number Wheel 3";

        hourTenthNumberWheel = Instantiate(numberWheel, new Vector3(-10, 0.88f, -10), Quaternion.identity);
        hourTenthNumberWheel.GetComponent<NumberWheel>().CreateWheel(-1.5f, 0.88f, 0);
        hourTenthNumberWheel.name = "Number Wheel 4";

        // The title slides to x 0, and the hour and minute labels slide to x -1.12 and 1.13 at y
        // -0.72.
        instantiatedTimerText = Instantiate(timerText, new Vector3(-10, 4.59f, 0), Quaternion.identity);
        instantiatedTimerText.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);

        instantiatedHoursText = Instantiate(hoursText, new Vector3(-10, -0.72f, 0), Quaternion.identity);
        instantiatedHoursText.GetComponent<CustomLEDController>().SetTargetX(-1.12f, 10f);

        instantiatedMinText = Instantiate(minText, new Vector3(-10, -0.72f, 0), Quaternion.identity);
        instantiatedMinText.GetComponent<CustomLEDController>().SetTargetX(1.13f, 10f);

        instantiatedSetButton = Instantiate(setButton, new Vector3(10f, Camera.main.ViewportToWorldPoint(new Vector3(0, 0.15f, 0)).y, 0), Quaternion.identity);
        instantiatedSetButton.GetComponent<CustomLEDController>().SetTargetX(Camera.main.ViewportToWorldPoint(new Vector3(0.825f, 0, 0)).x, 10f);


        // Set last, after every piece exists, so the guards in InstantiateScreen and
        // GetRidOfScreen see a complete screen.
        screenInstantiated = true;
    }

    /// <summary>
    /// Builds the screen for a timer already set. It shows the title, raised labels and a cancel
    /// button, then hands the stored values to ShowCurrentTimer.
    /// </summary>
    public void InstantiateTimerSetScreen(int storedHours, int storedMinutes, long storedTimestamp)
    {
        instantiatedTimerText = Instantiate(timerText, new Vector3(-10, 4.59f, 0), Quaternion.identity);
        instantiatedTimerText.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);

        // The labels start at -0.18, the raised height also used once a new timer is set.
        instantiatedHoursText = Instantiate(hoursText, new Vector3(-10, -0.18f, 0), Quaternion.identity);
        instantiatedHoursText.GetComponent<CustomLEDController>().SetTargetX(-1.12f, 10f);

        instantiatedMinText = Instantiate(minText, new Vector3(-10, -0.18f, 0), Quaternion.identity);
        instantiatedMinText.GetComponent<CustomLEDController>().SetTargetX(1.13f, 10f);

        instantiatedCancelButton = Instantiate(cancelButton, new Vector3(10f, Camera.main.ViewportToWorldPoint(new Vector3(0, 0.15f, 0)).y, 0), Quaternion.identity);
        instantiatedCancelButton.GetComponent<CustomLEDController>().SetTargetX(Camera.main.ViewportToWorldPoint(new Vector3(0.825f, 0, 0)).x, 10f);


        // ShowCurrentTimer runs before screenInstantiated is set. As a result, its new-timer
        // branch, which reads the wheels, would find no wheels if "Timer Set" were missing.
        ShowCurrentTimer(storedHours, storedMinutes, storedTimestamp);
        screenInstantiated = true;
    }


    /// <summary>
    /// Returns at once if the screen is already up. Otherwise it only prepares the scene and sends
    /// a request; no timer pieces are built here.
    /// </summary>
    public void InstantiateScreen()
    {
        if (screenInstantiated)
            return;


        // Other screens and the color controls are cleared before the timer request is sent.
        screenInstantiator.GetComponent<ScreenManager>().GetRidOfScreens();
        screenInstantiator.GetComponent<ScreenManager>().HideColorWheelAndSlider();
        // Layer 0 is Unity's Default layer.
        GameObject.Find("Reflective Background").layer = 0;

        // The request only asks the TCPSender for a timestamp; screenInstantiated stays false
        // until one of the builder methods runs.
        tcpSender.Connect("getTimeStamp");
    }

}
