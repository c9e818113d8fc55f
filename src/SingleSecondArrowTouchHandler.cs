/*
 * Drives one up or down arrow for the last digit of a start or end time, cloning the next digit
 * prefab in place of the current one when a press begins and ends on this arrow. Update sends
 * press, hold and release to CheckTouch1, CheckTouch2 and CheckTouch3, which share the touched
 * flag just as the hour ones handler does. Digits wrap between 9 and 0 with no carry into any
 * other digit, and each new name is saved as StartTime4 or EndTime4 and shared with the sister
 * arrow. Before the next digit is chosen, either direction pulls an hour of 24 down to 23 through
 * the hour ones handler when this digit is 0.
 */
using UnityEngine;

public class SingleSecondArrowTouchHandler : MonoBehaviour
{
    // our current number
    [SerializeField]
    private GameObject currentNumber;
    // paired number with opposite rotation
    [SerializeField]
    private GameObject sisterArrow;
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
    /// Read on every step for the 24-hour check; the hour ones handler is also forced to three
    /// through ChangeNumberToThree.
    /// </summary>
    [SerializeField]
    private GameObject singleDigitHourArrow;
    // number to our immediate right
    [SerializeField]
    private GameObject tenthHourArrow;

    private Collider2D hit1;
    private Collider2D hit2;
    private Collider2D hit3;
    private SpriteRenderer spriteRenderer;
    private Color oldColor;
    private bool touched;
    private Vector3 amPmPosition;
    SchedulerScreenHandler schedulerScreenHandler;
    // Start is called before the first frame update
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        oldColor = spriteRenderer.color;
        schedulerScreenHandler = GameObject.Find("Screen Instantiator").GetComponent<SchedulerScreenHandler>();
        // The grandparent's name picks the slot: Start Time Setter(Clone) writes StartTime4, and
        // anything else writes EndTime4, in both the handler and PlayerPrefs.
        if (transform.parent.parent.name == "Start Time Setter(Clone)")
        {
            schedulerScreenHandler.StartTime4 = currentNumber.name;
            PlayerPrefs.SetString("StartTime4", currentNumber.name);
        }
        else
        {
            schedulerScreenHandler.EndTime4 = currentNumber.name;
            PlayerPrefs.SetString("EndTime4", currentNumber.name);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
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
        // Leaving the arrow mid-press disarms it for the rest of that press.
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
            instantiatedSpeedNumber.layer = currentNumber.layer;
            instantiatedSpeedNumber.transform.parent = currentNumber.transform.parent;
            // The old digit floats away only after the clone has taken its position, layer and
            // parent.
            currentNumber.GetComponent<NumberFloater>().FloatAway();
            currentNumber = instantiatedSpeedNumber;

            if (transform.parent.parent.name == "Start Time Setter(Clone)")
            {
                schedulerScreenHandler.StartTime4 = currentNumber.name;
                PlayerPrefs.SetString("StartTime4", currentNumber.name);
            }
            else
            {
                schedulerScreenHandler.EndTime4 = currentNumber.name;
                PlayerPrefs.SetString("EndTime4", currentNumber.name);
            }

            // sends current number to sister arrow so it can appear on the left
            sisterArrow.GetComponent<SingleSecondArrowTouchHandler>().CurrentNumber = currentNumber;
        }
        // Reset on every release, so the arrow is never left dimmed or armed.
        touched = false;
        spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, 1);
    }

    private GameObject GetNextDecreasingNumber()
    {

        // changes from 24X -> 23X to 23Y because 23X is invalid
        if (tenthHourArrow.GetComponent<TenthDigitHourArrowTouchHandler>().CurrentNumber.name == "Speed Numbers 2(Clone)" && singleDigitHourArrow.GetComponent<SingleDigitArrowTouchHandler>().CurrentNumber.name == "Speed Numbers 4(Clone)" && currentNumber.name == "Speed Numbers 0(Clone)")
        {
            // The check runs before the switch, and ChangeNumberToThree leaves this handler's
            // currentNumber alone, so the switch still sees 0: with the minute tens at 0, 24:00
            // stepped down becomes 23:09.
            singleDigitHourArrow.GetComponent<SingleDigitArrowTouchHandler>().ChangeNumberToThree();
        }

        // Plain wrap-around: 0 goes to 9 and each other digit drops by one, with no carry into any
        // other digit.
        switch (currentNumber.name)
        {
            case "Speed Numbers 0(Clone)":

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

        // Only reached for a name outside the ten digit clones.
        return null;
    }

    private GameObject GetNextIncreasingNumber()
    {

        // changes from 24X -> 23X to 23Y because 23X is invalid
        if (tenthHourArrow.GetComponent<TenthDigitHourArrowTouchHandler>().CurrentNumber.name == "Speed Numbers 2(Clone)" && singleDigitHourArrow.GetComponent<SingleDigitArrowTouchHandler>().CurrentNumber.name == "Speed Numbers 4(Clone)" && currentNumber.name == "Speed Numbers 0(Clone)")
        {
            // Same 24-hour check as the decreasing path, so 24:00 stepped up becomes 23:01.
            singleDigitHourArrow.GetComponent<SingleDigitArrowTouchHandler>().ChangeNumberToThree();
        }

        // 9 wraps to 0 and nothing else changes, so 23:59 stepped up reads 23:50.
        switch (currentNumber.name)
        {
            case "Speed Numbers 0(Clone)":

                return one;
            case "Speed Numbers 1(Clone)":

                return two;
            case "Speed Numbers 2(Clone)":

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
            case "Speed Numbers 9(Clone)":

                return zero;
        }

        return null;
    }
}
