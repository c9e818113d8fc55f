using UnityEngine;

/// <summary>
/// Cancels the current timer on a tap that starts and ends on this button; dragging off it cancels
/// the tap.
/// </summary>
public class CancelTimerButtonTouchHandler : MonoBehaviour {
	Collider2D hit1;
	Collider2D hit2;
	Collider2D hit3;
	private bool touched;
	private SpriteRenderer spriteRenderer;
	private Color oldColor;
	private TCPSender tcpSender;

	// Use this for initialization
	void Start () {
		tcpSender = GameObject.Find ("HTTP Request Handler").GetComponent<TCPSender> ();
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
			// Dims the button while it is pressed as touch feedback.
			spriteRenderer.color = new Color (oldColor.r, oldColor.g, oldColor.b, 0.6f);
		}
	}

	//if the finger is touching anything else, it's not a tap, it's a select-n-drag
	private void CheckTouch2(Vector3 pos) {
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		hit2 = Physics2D.OverlapPoint ((new Vector2 (wp.x, wp.y)));
		if (hit2 == null || (hit2 != null && hit2.gameObject != gameObject)) {
			// Dragging off restores full opacity and drops the press.
			touched = false;
			spriteRenderer.color = new Color (oldColor.r, oldColor.g, oldColor.b, 1);
		}
	}

	//when the player lifts his finger
	private void CheckTouch3(Vector3 pos) {
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		hit3 = Physics2D.OverlapPoint((new Vector2(wp.x, wp.y)));
		// Acts only when the press began on the button and the release lands on it.
		if (hit3 != null && hit3.gameObject == gameObject && touched) {
			touched = false;
			spriteRenderer.color = new Color (oldColor.r, oldColor.g, oldColor.b, 1);
			if (!GameObject.Find ("Debug Checker").GetComponent<DebugChecker> ().DebugMode) {
				tcpSender.Connect ("cancel timer");
			}

			// The local timer is removed right away, without waiting for the controller's reply.
			GameObject.Find ("Screen Instantiator").GetComponent<TimerScreenHandler> ().DeleteCurrentTimer ();
		}
	}
}
