using UnityEngine;

/// <summary>
/// Set button under the countdown timer's wheels: a tap that starts and ends on it starts the
/// countdown from the wheels, which ShowCurrentTimer also hands to the controller.
/// </summary>
public class SetTimerButtonTouchHandler : MonoBehaviour {
	Collider2D hit1;
	Collider2D hit2;
	Collider2D hit3;
	private bool touched;
	private SpriteRenderer spriteRenderer;
	private Color oldColor;

	// Use this for initialization
	void Start () {
		spriteRenderer = GetComponent<SpriteRenderer> ();
		oldColor = spriteRenderer.color;
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0)) {
			CheckTouch1 (Input.mousePosition);
		}
		else if (Input.GetMouseButton(0)) {
			CheckTouch2 (Input.mousePosition);
		}
		else if (Input.GetMouseButtonUp(0)) {
			CheckTouch3 (Input.mousePosition);
		}
	}

	//on first touch
	private void CheckTouch1(Vector3 pos) {
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		hit1 = Physics2D.OverlapPoint((new Vector2(wp.x, wp.y)));
		//if we touch the game object
		if (hit1 != null && hit1.gameObject == gameObject) {
			touched = true;
			spriteRenderer.color = new Color (oldColor.r, oldColor.g, oldColor.b, 0.6f);
		}
	}

	//if the finger is touching anything else, it's not a tap, it's a select-n-drag
	private void CheckTouch2(Vector3 pos) {
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		hit2 = Physics2D.OverlapPoint ((new Vector2 (wp.x, wp.y)));
		if (hit2 == null || (hit2 != null && hit2.gameObject != gameObject)) {
			touched = false;
			spriteRenderer.color = new Color (oldColor.r, oldColor.g, oldColor.b, 1);
		}
	}

	//when the player lifts his finger
	private void CheckTouch3(Vector3 pos) {
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		hit3 = Physics2D.OverlapPoint((new Vector2(wp.x, wp.y)));
		if (hit3 != null && hit3.gameObject == gameObject && touched) {
			touched = false;
			spriteRenderer.color = new Color (oldColor.r, oldColor.g, oldColor.b, 1);
			// With no timer set the hours and minutes are read from the wheels, so the stored
			// values passed here are not used.
			GameObject.Find ("Screen Instantiator").GetComponent<TimerScreenHandler> ().ShowCurrentTimer (0, 0, 0);
		}
	}
}
