/*
 * Drives one up or down arrow for the hour ones digit of a start or end time setter, swapping the
 * displayed digit object when a press both begins and ends on this arrow. Update sends the mouse
 * button's down, held and up states to CheckTouch1, CheckTouch2 and CheckTouch3, which share the
 * touched flag so that only a press that started here and stayed on the arrow causes a step. A
 * step picks the next digit prefab through GetNextIncreasingNumber or GetNextDecreasingNumber,
 * which may also call StepDown on the hour tens handler. The new digit's name is then saved to
 * SchedulerScreenHandler and PlayerPrefs, and the new object goes to the sister arrow and to both
 * hour tens handlers so they all point at the same digit.
 */
using UnityEngine;

public class SingleDigitArrowTouchHandler : MonoBehaviour
{
    // our current number
    [SerializeField]
    private GameObject currentNumber;
    // paired number with opposite rotation
    [SerializeField]
    private GameObject sisterArrow;
    /// <summary>
    /// Each step clones one of these, and Instantiate names a clone after its source plus (Clone),
    /// so the switches below only match on later steps if these are named Speed Numbers 0 to Speed
    /// Numbers 9.
    /// </summary>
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
    /// <summary>
    /// Tens digit object read by the stepping switches; Start copies it from hourArrow's handler,
    /// and after that it changes only through the HourNumber setter, so the checks see a replaced
    /// tens digit only once something assigns it here.
    /// </summary>
    [SerializeField]
    private GameObject hourNumber;
    // HOURS DIGIT 1 - if our hour is 12
    [SerializeField]
    private GameObject hourArrow;
    // HOURS DIGIT 2 - if our hour is 23
    [SerializeField]
    private GameObject hourArrow2;
    // minute number to the left
    [SerializeField]
    private GameObject tenthMinArrow;
    // minute number to our right
    [SerializeField]
    private GameObject singleMinArrow;
    private Collider2D hit1;
    private Collider2D hit2;
    private Collider2D hit3;
    private SpriteRenderer spriteRenderer;
    /// <summary>
    /// Sprite colour saved in Start; press feedback keeps its RGB and only sets alpha, 0.6 while
    /// armed and 1 otherwise.
    /// </summary>
    private Color oldColor;
    private bool touched;
    private Vector3 amPmPosition;
    /// <summary>
    /// Found by object name in Start and written with the digit's name in Start, after every step
    /// and in ChangeNumberToThree.
    /// </summary>
    SchedulerScreenHandler schedulerScreenHandler;
    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        oldColor = spriteRenderer.color;
        schedulerScreenHandler = GameObject.Find("Screen Instantiator").GetComponent<SchedulerScreenHandler>();
        // The grandparent's name picks the slot this arrow feeds: only Start Time Setter(Clone)
        // writes StartTime2, and any other parent writes EndTime2, both in the handler and in
        // PlayerPrefs under the same key.
        if(transform.parent.parent.name == "Start Time Setter(Clone)")
        {
            schedulerScreenHandler.StartTime2 = currentNumber.name;
            PlayerPrefs.SetString("StartTime2", currentNumber.name);
        }
        else
        {
            schedulerScreenHandler.EndTime2 = currentNumber.name;
            PlayerPrefs.SetString("EndTime2", currentNumber.name);
        }
        // hourArrow must carry a TenthDigitHourArrowTouchHandler whose CurrentNumber is already
        // set when this Start runs, or the tens checks have nothing to compare.
        hourNumber = hourArrow.GetComponent<TenthDigitHourArrowTouchHandler>().CurrentNumber;
    }

    // Update is called once per frame
    void Update()
    {
        // Only one branch runs per frame, in this priority: press start, hold, then release.
        if(Input.GetMouseButtonDown(0))
        {
            CheckTouch1(Input.mousePosition);
        }
        else if (Input.GetMouseButton(0))
        {
            CheckTouch2(Input.mousePosition);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            CheckTouch3(Input.mousePosition);
        }
    }

    public GameObject HourNumber
    {
        get
        {
            return this.hourNumber;
        }
        set
        {
            this.hourNumber = value;
        }
    }

    public GameObject CurrentNumber
    {
        get
        {
            return this.currentNumber;
        }
        set
        {
            this.currentNumber = value;
        }
    }

    public void CheckTouch1(Vector3 pos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        Vector2 touchPos = new Vector2(wp.x, wp.y);
        // Every arrow runs this on every press, and only the one whose own collider is under the
        // pointer arms itself.
        hit1 = Physics2D.OverlapPoint(touchPos);
        // checks if we are touching
        if (hit1 != null && hit1.gameObject == gameObject)
        {
            touched = true;
            spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, 0.6f);
        }
    }

    public void CheckTouch2(Vector3 pos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        Vector2 touchPos = new Vector2(wp.x, wp.y);
        // Sliding off the arrow while held disarms it and restores full alpha; nothing re-arms it
        // during that press, so a later release back on the arrow does not step.
        hit2 = Physics2D.OverlapPoint(touchPos);
        // checks if we are not touching but were
        if (hit2 == null || hit2.gameObject != gameObject)
        {
            // if so set touched to false
            if (touched)
            {
                touched = false;
                spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, 1);
            }
        }
    }

    public void CheckTouch3(Vector3 pos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        Vector2 touchPos = new Vector2(wp.x, wp.y);
        hit3 = Physics2D.OverlapPoint(touchPos);

        // checks if we are touching and have touched
        if (hit3 != null && hit3.gameObject == gameObject && touched)
        {
            touched = false;
            GameObject instantiatedSpeedNumber;
            // instantiate based on whether our name is the upwards button or downwards button
            if (name == "Speed Arrows Up")
            {
                instantiatedSpeedNumber = Instantiate(GetNextIncreasingNumber(), currentNumber.transform.position, Quaternion.identity);
            }
            else
            {
                instantiatedSpeedNumber = Instantiate(GetNextDecreasingNumber(), currentNumber.transform.position, Quaternion.identity);
            }
            // The clone takes the old digit's position, layer and parent before FloatAway is
            // called on the old one, and currentNumber is reassigned only afterwards so the
            // outgoing object is the one dismissed.
            instantiatedSpeedNumber.layer = currentNumber.layer;
            instantiatedSpeedNumber.transform.parent = currentNumber.transform.parent;
            currentNumber.GetComponent<NumberFloater>().FloatAway();
            currentNumber = instantiatedSpeedNumber;

            if(transform.parent.parent.name == "Start Time Setter(Clone)")
            {
                schedulerScreenHandler.StartTime2 = currentNumber.name;
                PlayerPrefs.SetString("StartTime2", currentNumber.name);
            }
            else
            {
                schedulerScreenHandler.EndTime2 = currentNumber.name;
                PlayerPrefs.SetString("EndTime2", currentNumber.name);
            }

            // sends current number to sister arrow so it can appear on the left
            sisterArrow.GetComponent<SingleDigitArrowTouchHandler>().CurrentNumber = currentNumber;
            // sends current number to hour arrow so either 11 or 12 for 10th place can appear
            hourArrow.GetComponent<TenthDigitHourArrowTouchHandler>().ChildNumber = currentNumber;
            // hourArrow2 gets the same object as hourArrow, though StepDown is only ever called on
            // hourArrow in this class.
            hourArrow2.GetComponent<TenthDigitHourArrowTouchHandler>().ChildNumber = currentNumber;
        }
        // Runs on every release, hit or not, so the dimmed, armed state never lasts past one
        // press.
        touched = false;
        spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, 1);
    }

    private GameObject GetNextDecreasingNumber()
    {
        // it is the end time 100s digit
        if (transform.parent.parent.name == "End Time Setter(Clone)")
        {
            // End time: 0 wraps to 9, and with a tens digit of 2 StepDown is also called, so from
            // 20 the ones becomes 9 and the tens handler is stepped.
            switch (currentNumber.name)
            {
                case "Speed Numbers 0(Clone)":
                    if(hourNumber.name == "Speed Numbers 2(Clone)")
                    {
                        hourArrow.GetComponent<TenthDigitHourArrowTouchHandler>().StepDown();
                    }
                    return nine;
                // Digits 1 to 9 drop by one and never touch the tens digit, in both branches.
                case "Speed Numbers 1(Clone)":

                    return zero;
                case "Speed Numbers 2(Clone)":

                    return one;
                case "Speed Numbers 3(Clone)":

                    return two;
                case "Speed Numbers 4(Clone)":

                    return three;
                case "Speed Numbers 5(Clone)":

                    return four;
                case "Speed Numbers 6(Clone)":

                    return five;
                case "Speed Numbers 7(Clone)":

                    return six;
                case "Speed Numbers 8(Clone)":

                    return seven;
                case "Speed Numbers 9(Clone)":

                    return eight;
            }
        }
        // it is the start time
        else
        {
            // Start time: 0 wraps to 9 here too, but StepDown is checked against a tens digit of 1
            // instead of 2.
            switch (currentNumber.name)
            {
                case "Speed Numbers 0(Clone)":
                    // Start time: wrapping from 10 to 19 is kept in range by stepping the tens
                    // digit down too, so 10 becomes 09.
                    if(hourNumber.name == "Speed Numbers 1(Clone)")
                    {
                        hourArrow.GetComponent<TenthDigitHourArrowTouchHandler>().StepDown();
                    }
                    return nine;
                case "Speed Numbers 1(Clone)":

                    return zero;
                case "Speed Numbers 2(Clone)":

                    return one;
                case "Speed Numbers 3(Clone)":

                    return two;
                case "Speed Numbers 4(Clone)":

                    return three;
                case "Speed Numbers 5(Clone)":

                    return four;
                case "Speed Numbers 6(Clone)":

                    return five;
                case "Speed Numbers 7(Clone)":

                    return six;
                case "Speed Numbers 8(Clone)":

                    return seven;
                case "Speed Numbers 9(Clone)":

                    return eight;
            }
        }
        
        // Reached only when the current name matches no case; the caller passes this result
        // straight to Instantiate.
        return null;
    }

    private GameObject GetNextIncreasingNumber()
    {

        // it is the end time 100s digit
        if (transform.parent.parent.name == "End Time Setter(Clone)")
        {
            // End time counting up: 9 wraps to 0 with no carry, and the tens handler is only
            // stepped when leaving 3 or 4 with a tens digit of 2.
            switch (currentNumber.name)
            {
                case "Speed Numbers 0(Clone)":

                    return one;
                case "Speed Numbers 1(Clone)":

                    return two;
                case "Speed Numbers 2(Clone)":

                    return three;
                case "Speed Numbers 3(Clone)":
                    
                    // changes hour count from 2 to 3 to 12 which is invalid
                    // TenthSecondArrowTouchHandler and SingleSecondArrowTouchHandler are the minute numbers
                    // if our minute numbers are not 00
                    if(hourNumber.name == "Speed Numbers 2(Clone)" && (tenthMinArrow.GetComponent<TenthSecondArrowTouchHandler>().CurrentNumber.name != "Speed Numbers 0(Clone)" || singleMinArrow.GetComponent<SingleSecondArrowTouchHandler>().CurrentNumber.name != "Speed Numbers 0(Clone)"))
                    {
                        // Worked case: 23:15 stepped up gives a ones digit of 4 plus a StepDown
                        // call, while 23:00 skips the call, so 24:00 keeps its tens digit.
                        hourArrow.GetComponent<TenthDigitHourArrowTouchHandler>().StepDown();
                    }

                    return four;
                case "Speed Numbers 4(Clone)":
                    // From 24, StepDown is called whatever the minutes are.
                    if(hourNumber.name == "Speed Numbers 2(Clone)")
                    {
                        hourArrow.GetComponent<TenthDigitHourArrowTouchHandler>().StepDown();
                    }
                    return five;
                case "Speed Numbers 5(Clone)":

                    return six;
                case "Speed Numbers 6(Clone)":

                    return seven;
                case "Speed Numbers 7(Clone)":

                    return eight;
                case "Speed Numbers 8(Clone)":

                    return nine;
                case "Speed Numbers 9(Clone)":

                    return zero;
            }
        }
        // it is the start time
        else
        {
            switch (currentNumber.name)
            {
                case "Speed Numbers 0(Clone)":
                    
                    return one;
                case "Speed Numbers 1(Clone)":

                    return two;
                case "Speed Numbers 2(Clone)":
                    // Start time: 12 stepping to 13 is invalid, so the tens digit steps down and the
                    // 12-hour clock goes on to 01.
                    if(hourNumber.name == "Speed Numbers 1(Clone)")
                    {
                        hourArrow.GetComponent<TenthDigitHourArrowTouchHandler>().StepDown();
                        return one;
                    }
                    // With any tens digit other than 1, 2 steps up to 3 as usual.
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
                // Start time also wraps 9 to 0 without touching the tens digit.
                case "Speed Numbers 9(Clone)":

                    return zero;
            }
        }
        return null;
    }

    // changes this instance to the number three
    // used when 11Xs (start time) -> 12XS (end time because 13X is invalid)
    public void ChangeNumberToThree()
    {
        // Same replace, save and share sequence as a step in CheckTouch3, but with the three
        // prefab fixed and no touch state or tens checks; SingleSecondArrowTouchHandler calls this
        // when the hour reads 24 and its own digit is 0.
        GameObject instantiatedSpeedNumber = Instantiate(three, currentNumber.transform.position, Quaternion.identity);
        instantiatedSpeedNumber.layer = currentNumber.layer;
        instantiatedSpeedNumber.transform.parent = currentNumber.transform.parent;
        currentNumber.GetComponent<NumberFloater>().FloatAway();
        currentNumber = instantiatedSpeedNumber;

        if (transform.parent.parent.name == "Start Time Setter(Clone)")
        {
            schedulerScreenHandler.StartTime2 = currentNumber.name;
            PlayerPrefs.SetString("StartTime2", currentNumber.name);
        }
        else
        {
            schedulerScreenHandler.EndTime2 = currentNumber.name;
            PlayerPrefs.SetString("EndTime2", currentNumber.name);
        }

        // sends current number to sister arrow so it can appear on the left
        sisterArrow.GetComponent<SingleDigitArrowTouchHandler>().CurrentNumber = currentNumber;
        // sends current number to hour arrow so either 10, 11, or 12 for 10th place can appear
        hourArrow.GetComponent<TenthDigitHourArrowTouchHandler>().ChildNumber = currentNumber;
        hourArrow2.GetComponent<TenthDigitHourArrowTouchHandler>().ChildNumber = currentNumber;
    }
}
