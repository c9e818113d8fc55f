using UnityEngine;

/// <summary>
/// The scheduler's "+" and the add-timer screen's choose-pattern button: a tap that starts and ends
/// on the button opens the saved patterns to choose the timer's pattern from. The add-timer screen
/// is only hidden, so the times already set are still there when a pattern has been chosen.
/// </summary>
public class ChoosePatternButtonTouchHandler : MonoBehaviour 
{
	private Collider2D hit1;
	private Collider2D hit2; 
	private Collider2D hit3;

	private SpriteRenderer spriteRenderer;
	private Color oldColor;

	private bool touched;

	// Use this for initialization
	void Start () 
	{
		spriteRenderer = GetComponent<SpriteRenderer> (); 
		oldColor = spriteRenderer.color;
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

	private void CheckTouch1 (Vector3 pos)
	{
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		hit1 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
		if (hit1 != null && hit1.gameObject == this.gameObject)
		{
			touched = true;
			spriteRenderer.color = new Color (oldColor.r,oldColor.g,oldColor.b,0.6f);
		}
	}

	private void CheckTouch2 (Vector3 pos)
	{
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		hit2 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
		if (hit2 == null || (hit2 != null && hit2.gameObject != this.gameObject))
		{
			if (touched) 
			{
				touched = false;
				spriteRenderer.color = new Color (oldColor.r,oldColor.g,oldColor.b,1f);
			}
		}
	}

	private void CheckTouch3 (Vector3 pos)
	{
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		hit3 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
		if (hit3 != null && hit3.gameObject == this.gameObject && touched)
		{
			GameObject screenInstantiator = GameObject.Find ("Screen Instantiator");
			// Does nothing when the add-timer screen is not showing, as under the scheduler's "+".
			screenInstantiator.GetComponent<AddNewTimerScreenHandler> ().HideScreen ();
			// SavedPatternTouchHandler hands the tapped pattern to the add-timer screen while this
			// is set.
			screenInstantiator.GetComponent<SavedPatternsScreenHandler> ().ChoosePatternForTimer = true;
			screenInstantiator.GetComponent<SavedPatternsScreenHandler> ().InstantiateScreen ();
		} 

		touched = false;
		spriteRenderer.color = new Color (oldColor.r,oldColor.g,oldColor.b,1f);
	}
}
