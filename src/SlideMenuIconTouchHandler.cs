using UnityEngine;

/// <summary>
/// Opens the slide menu on a tap: the press must start on this object, and any drag off it cancels
/// the tap.
/// </summary>
public class SlideMenuIconTouchHandler : MonoBehaviour {
	Collider2D hit1;
	Collider2D hit2;
	Collider2D hit3;
	public GameObject ipAndPortBox;
	private GameObject instantiatedIPAndPortBox;
	private bool fingerLifted;
	private GameObject slideMenu;
	private bool slideMenuRight;
	private bool slideMenuLeft;

	// Use this for initialization
	void Start () {
		slideMenuRight = true;
		slideMenu = GameObject.Find("Slide Menu");
	}
	
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0)) {
			CheckTouch (Input.mousePosition);
		}
		else if (Input.GetMouseButton(0)) {
			CheckTouch2 (Input.mousePosition);
		}
		else if (Input.GetMouseButtonUp(0)) {
			CheckTouch3 (Input.mousePosition);
		}
	}

	//on first touch
	private void CheckTouch(Vector3 pos) {
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		hit1 = Physics2D.OverlapPoint((new Vector2(wp.x, wp.y)));
		//if we touch the game object
		if (hit1 != null && hit1.gameObject == gameObject) {
			fingerLifted = false;
		}
	}

	//if the finger is touching anything else, it's not a tap, it's a select-n-drag
	private void CheckTouch2(Vector3 pos) {
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		hit2 = Physics2D.OverlapPoint((new Vector2 (wp.x, wp.y)));
		// Leaving the collider while held marks the gesture as a drag, so the release below is
		// ignored.
		if (hit2 == null || (hit2 != null && hit2.gameObject != gameObject)) {
			if (!fingerLifted) {
				fingerLifted = true;
			}
		}
	}

	//when the player lifts his finger
	private void CheckTouch3(Vector3 pos) {
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		hit3 = Physics2D.OverlapPoint((new Vector2(wp.x, wp.y)));
		if (hit3 != null && hit3.gameObject == gameObject && !fingerLifted) {
			if (slideMenuRight) {
				slideMenu.GetComponent<SlideMenuSlideController> ().SlideMenu ();
			}
		}
		// Reset on every release so a later press that starts elsewhere cannot count as a tap.
		fingerLifted = true;
	}
}
