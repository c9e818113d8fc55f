/*
 * Drives one up or down arrow for a tens digit stored under StartTime3 or EndTime3, on the start
 * or end setter chosen by the grandparent's name. A press and release picks the next prefab in a 0
 * to 5 cycle. It creates the prefab in place of the old digit, floats the old one away, records
 * the new name, and passes the new object to the sister arrow. Before picking, if the hour digits
 * read 2 and 4 and this digit is 0, it calls ChangeNumberToThree on the single-hour arrow.
 */
using UnityEngine;

public class TenthSecondArrowTouchHandler : MonoBehaviour 
{
	/// <summary>
	/// The displayed digit object, replaced on each step and shared with the sister arrow.
	/// </summary>
	[SerializeField] private GameObject currentNumber;
	[SerializeField] private GameObject sisterArrow;
	/// <summary>
	/// Prefabs for the six possible values. Every step returns one of them.
	/// </summary>
	[SerializeField] private GameObject zero; 
	[SerializeField] private GameObject one; 
	[SerializeField] private GameObject two;
	[SerializeField] private GameObject three; 
	[SerializeField] private GameObject four; 
	[SerializeField] private GameObject five;
	/// <summary>
	/// These two hour arrows are read only for the check made before each step.
	/// </summary>
	[SerializeField] private GameObject singleDigitHourArrow;
	[SerializeField] private GameObject tenthHourArrow;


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
		// Records the starting digit before any press; any grandparent name other than the start
		// setter writes to the end slot.
		if (transform.parent.parent.name == "Start Time Setter(Clone)") 
		{
			schedulerScreenHandler.StartTime3 = currentNumber.name;
			PlayerPrefs.SetString ("StartTime3", currentNumber.name);
		} 
		else 
		{
			schedulerScreenHandler.EndTime3 = currentNumber.name;
			PlayerPrefs.SetString ("EndTime3", currentNumber.name);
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

	public GameObject CurrentNumber
	{
		get { return currentNumber; }
		set { currentNumber = value; }
	}

	public void CheckTouch1 (Vector3 pos)
	{
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		hit1 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
		if (hit1 != null && hit1.gameObject == this.gameObject)
		{
			touched = true;
			// The arrow shows 60% alpha while it is held.
			spriteRenderer.color = new Color (oldColor.r,oldColor.g,oldColor.b,0.6f);
		}
	}

	public void CheckTouch2 (Vector3 pos)
	{
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		hit2 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
		// Leaving the arrow during a hold disarms it and restores full alpha.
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
		// Steps only when both the press and the release land on this arrow. The name "Speed
		// Arrows Up" picks the increasing cycle.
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
			newNumber.layer = currentNumber.layer;
			// Taking the old digit's layer and parent keeps the new one drawn and positioned the
			// same way.
			newNumber.transform.parent = currentNumber.transform.parent;
			currentNumber.GetComponent<NumberFloater> ().FloatAway (); 
			currentNumber = newNumber;
			if (transform.parent.parent.name == "Start Time Setter(Clone)") 
			{
				schedulerScreenHandler.StartTime3 = currentNumber.name;
				PlayerPrefs.SetString ("StartTime3", currentNumber.name);
			} 
			else 
			{
				schedulerScreenHandler.EndTime3 = currentNumber.name;
				PlayerPrefs.SetString ("EndTime3", currentNumber.name);
			}
			// Only the sister arrow is updated; the hour arrows are not told about the new object.
			sisterArrow.GetComponent<TenthSecondArrowTouchHandler> ().CurrentNumber = currentNumber;
		} 

		// Every release restores full opacity and clears the armed state.
		touched = false;
		spriteRenderer.color = new Color (oldColor.r,oldColor.g,oldColor.b,1f);
	}

	private GameObject GetNextDecreasingNumber() 
	{
		// This runs before the switch and does not depend on direction, so any step from 0 while
		// the hour digits are 2 and 4 calls ChangeNumberToThree.
		if ((tenthHourArrow.GetComponent<TenthDigitHourArrowTouchHandler> ().CurrentNumber.name == "Speed Numbers 2(Clone)") && 
			(singleDigitHourArrow.GetComponent<SingleDigitArrowTouchHandler> ().CurrentNumber.name == "Speed Numbers 4(Clone)")
			&& (currentNumber.name == "Speed Numbers 0(Clone)"))
			singleDigitHourArrow.GetComponent<SingleDigitArrowTouchHandler> ().ChangeNumberToThree ();

		// Steps down with wraparound: 3 gives 2, and 0 gives 5. Names outside 0 to 5 give null.
		switch (currentNumber.name) {
		case "Speed Numbers 0(Clone)":
			return five;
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
		default:
			return null;
		}
	}

	private GameObject GetNextIncreasingNumber()
	{
		if ((tenthHourArrow.GetComponent<TenthDigitHourArrowTouchHandler> ().CurrentNumber.name == "Speed Numbers 2(Clone)") && 
			(singleDigitHourArrow.GetComponent<SingleDigitArrowTouchHandler> ().CurrentNumber.name == "Speed Numbers 4(Clone)")
			&& (currentNumber.name == "Speed Numbers 0(Clone)"))
		singleDigitHourArrow.GetComponent<SingleDigitArrowTouchHandler> ().ChangeNumberToThree (); 

		// Steps up with wraparound: 4 gives 5, and 5 gives 0.
		switch (currentNumber.name) {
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
			return zero;
		default:
			return null;
		}
	}
}
