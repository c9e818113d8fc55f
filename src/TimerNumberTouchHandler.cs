/*
 * Reports press state to the nearest NumberWheel on this object or one of its ancestors. A press
 * on this collider sets touched and tells the wheel. Any later release clears both, wherever the
 * pointer is. No held frames are checked, so sliding off does not end the press.
 */
using UnityEngine;

public class TimerNumberTouchHandler : MonoBehaviour 
{
	private Collider2D hit1;
	private Collider2D hit2; 

	private bool touched;

	// Update is called once per frame
	void Update () 
	{
		// Motion began.
		if (Input.GetMouseButtonDown (0)) 
		{
			CheckTouch (Input.mousePosition);
		} 
		// Motion has ended.
		else if (Input.GetMouseButtonUp (0)) 
		{
			CheckTouchUp (Input.mousePosition);
		}
	}

	/// <summary>
	/// This only sets the local flag; the wheel is not notified.
	/// </summary>
	public void SetTouched(bool touched)
	{
		this.touched = touched; 
	}

	private void CheckTouch (Vector3 pos)
	{
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		hit1 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
		if (hit1 != null && hit1.gameObject == this.gameObject) 
		{
			touched = true;
			GetComponentInParent<NumberWheel>().SetTouched(true);
		}
	}

	private void CheckTouchUp (Vector3 pos)
	{
		// The wheel is told about a release only if this number started the press.
		if (touched)
		{
			touched = false;
			GetComponentInParent<NumberWheel>().SetTouched(false);
		}
	}
}
