/*
 * Drives one up or down arrow for the tens digit of an hour on either the start or the end time
 * setter. A press and release replaces the displayed digit. It picks a prefab from zero, one or
 * two using this digit, the single-hour digit and the two minute digits. It creates the prefab
 * where the old digit was, sends the old digit floating away, and records the new name under
 * StartTime1 or EndTime1. The new object is then handed to both single-digit arrows and to the
 * sister arrow, so all of them refer to the same digit. Digits are recognised only by prefab clone
 * names such as "Speed Numbers 2(Clone)".
 */
using UnityEngine;

public class TenthDigitHourArrowTouchHandler : MonoBehaviour 
{
	/// <summary>
	/// The displayed tens digit object. It is replaced on each step, and the sister arrow gets the
	/// same reference.
	/// </summary>
	[SerializeField] private GameObject currentNumber;
	[SerializeField] private GameObject sisterArrow;
	/// <summary>
	/// Both child arrows receive the new digit through HourNumber after every step.
	/// </summary>
	[SerializeField] private GameObject childArrow1;
	[SerializeField] private GameObject childArrow2;
	/// <summary>
	/// Prefabs that can become the new tens digit. The rules below only ever return these three.
	/// </summary>
	[SerializeField] private GameObject zero; 
	[SerializeField] private GameObject one; 
	[SerializeField] private GameObject two;
	/// <summary>
	/// Read only by InRange.
	/// </summary>
	[SerializeField] private GameObject childNumber;
	/// <summary>
	/// Its CurrentNumber, the single-hour digit, decides which values the tens digit cycles
	/// through.
	/// </summary>
	[SerializeField] private GameObject singleHourArrow; 
	/// <summary>
	/// These two minute arrows are read only to check whether the minutes differ from 00.
	/// </summary>
	[SerializeField] private GameObject tenthMinuteArrow;
	[SerializeField] private GameObject singleMinuteArrow;

	private Collider2D hit1;
	private Collider2D hit2; 
	private Collider2D hit3;

	private SpriteRenderer spriteRenderer;
	private Color oldColor;

	private bool touched;

	private Vector3 amPmPosition;

	private SchedulerScreenHandler schedulerScreenHandler;

	// Use this for initialization
	void Start () 
	{
		spriteRenderer = GetComponent<SpriteRenderer> (); 
		oldColor = spriteRenderer.color;
		schedulerScreenHandler = GameObject.Find ("Screen Instantiator").GetComponent<SchedulerScreenHandler> ();
		// Records the initial digit so the scheduler and PlayerPrefs hold a value before any
		// press. A grandparent named anything other than "Start Time Setter(Clone)" writes to the
		// end slot.
		if (transform.parent.parent.name == "Start Time Setter(Clone)") 
		{
			schedulerScreenHandler.StartTime1 = currentNumber.name;
			PlayerPrefs.SetString ("StartTime1", currentNumber.name);
		} 
		else 
		{
			schedulerScreenHandler.EndTime1 = currentNumber.name;
			PlayerPrefs.SetString ("EndTime1", currentNumber.name);
		}
	}

	// Update is called once per frame
	void Update () 
	{
		// Motion began.
		if (Input.GetMouseButtonDown (0)) 
		{
			CheckTouch1 (Input.mousePosition);
		} 
		// Motion is in progress.
		else if (Input.GetMouseButton (0)) 
		{
			CheckTouch2 (Input.mousePosition);
		} 
		// Motion has ended.
		else if (Input.GetMouseButtonUp (0)) 
		{
			CheckTouch3 (Input.mousePosition);
		} 
	}

	/// <summary>
	/// Assigned by the sister arrow after each of its steps, so both arrows work on the same digit
	/// object.
	/// </summary>
	public GameObject CurrentNumber
	{
		get { return currentNumber; }
		set { currentNumber = value; }
	}

	public GameObject ChildNumber
	{
		get { return childNumber; }
		set { childNumber = value; }
	}
		
	public void CheckTouch1 (Vector3 pos)
	{
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		hit1 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
		if (hit1 != null && hit1.gameObject == this.gameObject)
		{
			touched = true;
			// Dims the arrow to 60% alpha while it is pressed; oldColor keeps the original alpha
			// for restoring.
			spriteRenderer.color = new Color (oldColor.r,oldColor.g,oldColor.b,0.6f);
		}
	}

	public void CheckTouch2 (Vector3 pos)
	{
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		hit2 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
		// Sliding off the arrow while held disarms it and restores full opacity.
		if (hit2 == null || (hit2 != null && hit2.gameObject != this.gameObject))
		{
			if (touched) 
			{
				touched = false;
				spriteRenderer.color = new Color (oldColor.r,oldColor.g,oldColor.b,1f);
			}
		}
	}

	public void CheckTouch3 (Vector3 pos)
	{
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		hit3 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
		// A release on this arrow steps the digit only if the press began here. The object name
		// "Speed Arrows Up" steps up, and any other name steps down.
		if (hit3 != null && hit3.gameObject == this.gameObject && touched)
		{
			touched = false;
			GameObject newNumber;
			if (name == "Speed Arrows Up") 
			{
				newNumber = Instantiate (GetNextIncreasingNumber (), currentNumber.transform.position, Quaternion.identity);
			} 
			else 
			{
				newNumber = Instantiate (GetNextDecreasingNumber (), currentNumber.transform.position, Quaternion.identity);
			}
			// Copying the layer and the parent keeps the new digit rendered and placed like the
			// one it replaces.
			newNumber.layer = currentNumber.layer;
			newNumber.transform.parent = currentNumber.transform.parent;
			// The old digit must carry a NumberFloater; it is animated away rather than destroyed
			// here.
			currentNumber.GetComponent<NumberFloater> ().FloatAway (); 
			currentNumber = newNumber;
			if (transform.parent.parent.name == "Start Time Setter(Clone)") 
			{
				schedulerScreenHandler.StartTime1 = currentNumber.name;
				PlayerPrefs.SetString ("StartTime1", currentNumber.name);
			} 
			else 
			{
				schedulerScreenHandler.EndTime1 = currentNumber.name;
				PlayerPrefs.SetString ("EndTime1", currentNumber.name);
			}
			// Without these assignments the other arrows would keep pointing at the digit that
			// just floated away.
			childArrow1.GetComponent<SingleDigitArrowTouchHandler> ().HourNumber = currentNumber;
			childArrow2.GetComponent<SingleDigitArrowTouchHandler> ().HourNumber = currentNumber;
			sisterArrow.GetComponent<TenthDigitHourArrowTouchHandler> ().CurrentNumber = currentNumber;
		} 

		// Runs on every release, whether or not a step happened, so no press carries over.
		touched = false;
		spriteRenderer.color = new Color (oldColor.r,oldColor.g,oldColor.b,1f);
	}

	/// <summary>
	/// On the end setter, child digits 0 through 4 count as in range. On the start setter, only 0
	/// through 2 do.
	/// </summary>
	private bool InRange()
	{
		if (transform.parent.parent.name == "End Time Setter(Clone)") 
		{
			switch (childNumber.name) 
			{
			case "Speed Numbers 0(Clone)":
			case "Speed Numbers 1(Clone)":
			case "Speed Numbers 2(Clone)":
			case "Speed Numbers 3(Clone)":
			case "Speed Numbers 4(Clone)":
				return true;
			default:
				return false;
			}
		} 
		else 
		{
			switch (childNumber.name) 
			{
			case "Speed Numbers 0(Clone)":
			case "Speed Numbers 1(Clone)":
			case "Speed Numbers 2(Clone)":
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// True for any name other than the clones for 0 through 4, so digits 5 to 9 give true.
	/// </summary>
	private bool IsOutOfRange (GameObject numberToCheck)
	{
		switch (numberToCheck.name) 
		{
		case "Speed Numbers 0(Clone)":
		case "Speed Numbers 1(Clone)":
		case "Speed Numbers 2(Clone)":
		case "Speed Numbers 3(Clone)":
		case "Speed Numbers 4(Clone)":
			return false;
		default:
			return true;
		}
	}

	/// <summary>
	/// True for any name other than the clones for 0 through 2, so digits 3 to 9 give true.
	/// </summary>
	private bool GreaterThanTwo (GameObject numberToCheck)
	{
		switch (numberToCheck.name) 
		{
		case "Speed Numbers 0(Clone)":
		case "Speed Numbers 1(Clone)":
		case "Speed Numbers 2(Clone)":
			return false;
		default:
			return true;
		}
	}

	/// <summary>
	/// Accepts the same names as IsOutOfRange, so its result is always the same as IsOutOfRange for
	/// a given digit.
	/// </summary>
	private bool GreaterThanFour(GameObject numberToCheck)
	{
		switch (numberToCheck.name) 
		{
		case "Speed Numbers 0(Clone)":
		case "Speed Numbers 1(Clone)":
		case "Speed Numbers 2(Clone)":
		case "Speed Numbers 3(Clone)":
		case "Speed Numbers 4(Clone)":
			return false;
		default:
			return true;
		}
	}

	/// <summary>
	/// Public; it applies one downward step in the same way as a press.
	/// </summary>
	public void StepDown()
	{
		// Unlike CheckTouch3, this needs no touch state and leaves the sprite color as it is.
		GameObject newNumber = Instantiate (GetNextDecreasingNumber (), currentNumber.transform.position, Quaternion.identity);
		newNumber.layer = currentNumber.layer;
		newNumber.transform.parent = currentNumber.transform.parent;
		currentNumber.GetComponent<NumberFloater> ().FloatAway (); 
		currentNumber = newNumber;
		if (transform.parent.parent.name == "Start Time Setter(Clone)") 
		{
			schedulerScreenHandler.StartTime1 = currentNumber.name;
			PlayerPrefs.SetString ("StartTime1", currentNumber.name);
		} 
		else 
		{
			schedulerScreenHandler.EndTime1 = currentNumber.name;
			PlayerPrefs.SetString ("EndTime1", currentNumber.name);
		}
		childArrow1.GetComponent<SingleDigitArrowTouchHandler> ().HourNumber = currentNumber;
		childArrow2.GetComponent<SingleDigitArrowTouchHandler> ().HourNumber = currentNumber;
		sisterArrow.GetComponent<TenthDigitHourArrowTouchHandler> ().CurrentNumber = currentNumber;
	}

	private GameObject GetNextDecreasingNumber() 
	{
		// Hour 04 with minutes other than 00 steps down to a tens digit of 1, giving 14, before
		// any other rule is checked.
		if ((currentNumber.name == "Speed Numbers 0(Clone)") &&
			(singleHourArrow.GetComponent<SingleDigitArrowTouchHandler>().CurrentNumber.name == "Speed Numbers 4(Clone)")) 
		{
			if (tenthMinuteArrow.GetComponent<TenthSecondArrowTouchHandler>().CurrentNumber.name != "Speed Numbers 0(Clone)" ||
				singleMinuteArrow.GetComponent<SingleSecondArrowTouchHandler>().CurrentNumber.name != "Speed Numbers 0(Clone)") {
				return one;
			}
		}
		// Because && binds tighter than ||, this reads as: start setter, or end setter with a
		// single-hour digit of 5 to 9.
		if ((transform.parent.parent.name == "Start Time Setter(Clone)") 
			|| transform.parent.parent.name == "End Time Setter(Clone)" && IsOutOfRange(singleHourArrow.GetComponent<SingleDigitArrowTouchHandler>().CurrentNumber))
		{
			// When the single-hour digit is 0 to 2, the tens digit toggles between 0 and 1. A tens
			// digit of 2 matches neither case and falls through.
			if (!GreaterThanTwo (singleHourArrow.GetComponent<SingleDigitArrowTouchHandler> ().CurrentNumber)) {
				switch (currentNumber.name) {
				case "Speed Numbers 0(Clone)":
					return one;
				case "Speed Numbers 1(Clone)":
					return zero;
				}
			}

			// On the start setter with a single-hour digit above 2, the tens digit keeps its
			// value: 0 stays 0 and 1 stays 1.
			if (transform.parent.parent.name == "Start Time Setter(Clone)") {
				switch (currentNumber.name) {
				case "Speed Numbers 0(Clone)":
					return zero;
				case "Speed Numbers 1(Clone)":
					return one;
				}
			}
		}

		// A single-hour digit of 0 to 4 cycles the tens digit 2 to 1 to 0 and back to 2. For
		// example, end setter hour 13 steps down to 03. Otherwise the digit only toggles between 0
		// and 1.
		if (!GreaterThanFour (singleHourArrow.GetComponent<SingleDigitArrowTouchHandler> ().CurrentNumber)) {
			switch (currentNumber.name) {
			case "Speed Numbers 0(Clone)":
				return two;
			case "Speed Numbers 1(Clone)":
				return zero;
			case "Speed Numbers 2(Clone)":
				return one;
			}
		} 
		else 
		{	
			switch (currentNumber.name) 
			{
			case "Speed Numbers 0(Clone)":
				return one;
			case "Speed Numbers 1(Clone)":
				return zero;
			}
		}
		return null;
	}

	private GameObject GetNextIncreasingNumber()
	{
		// Hour 14 with minutes other than 00 steps up to a tens digit of 0, giving 04.
		if ((currentNumber.name == "Speed Numbers 1(Clone)") && 
			(singleHourArrow.GetComponent<SingleDigitArrowTouchHandler>().CurrentNumber.name == "Speed Numbers 4(Clone)")) 
		{
			if (tenthMinuteArrow.GetComponent<TenthSecondArrowTouchHandler>().CurrentNumber.name != "Speed Numbers 0(Clone)" ||
				singleMinuteArrow.GetComponent<SingleSecondArrowTouchHandler>().CurrentNumber.name != "Speed Numbers 0(Clone)") 
			{
				return zero;
			}
		}

		Debug.Log ("transform.parent.parent = " + transform.parent.parent);
		if ((transform.parent.parent.name == "Start Time Setter(Clone)") 
			|| (transform.parent.parent.name == "End Time Setter(Clone)" && IsOutOfRange(singleHourArrow.GetComponent<SingleDigitArrowTouchHandler>().CurrentNumber)))  
		{
			// Same toggle as the decreasing rules. Going up and going down give the same result in
			// this branch.
			if (!GreaterThanTwo (singleHourArrow.GetComponent<SingleDigitArrowTouchHandler> ().CurrentNumber)) {
				switch (currentNumber.name) {
				case "Speed Numbers 0(Clone)":
					return one;
				case "Speed Numbers 1(Clone)":
					return zero;
				}
			}

			// On the start setter with a single-hour digit above 2, the tens digit again keeps its
			// value.
			if (transform.parent.parent.name == "Start Time Setter(Clone)") {
				switch (currentNumber.name) {
				case "Speed Numbers 0(Clone)":
					return zero;
				case "Speed Numbers 1(Clone)":
					return one;
				}
			}
		}

		// A single-hour digit of 0 to 4 cycles the tens digit 0 to 1 to 2 and back to 0. For
		// example, end setter hour 23 steps up to 03.
		if (!GreaterThanFour (singleHourArrow.GetComponent<SingleDigitArrowTouchHandler> ().CurrentNumber)) {
			switch (currentNumber.name) {
			case "Speed Numbers 0(Clone)":
				return one;
			case "Speed Numbers 1(Clone)":
				return two;
			case "Speed Numbers 2(Clone)":
				return zero;
			}
		} 
		else 
		{	
			switch (currentNumber.name) 
			{
			case "Speed Numbers 0(Clone)":
				return one;
			case "Speed Numbers 1(Clone)":
				return zero;
			}
		}
		return null;
	}
}
