using UnityEngine;

/// <summary>
/// The X on a saved-pattern row. A tap removes the row from the list and marks its saved slot
/// inactive, so the pattern stays gone when the list is built again. The X is a child of the row's
/// background, which is a child of the name text named by the slot number.
/// </summary>
public class DeleteXTouchHandler : MonoBehaviour {

	private Collider2D hit1;
	private Collider2D hit2;
	private Collider2D hit3;
	private bool touched;
	private bool deleted;
	private float lastY;
	private float distanceTraveledSinceTouch;
	private int listIndex;

	//Getter and Setter
	public int ListIndex {
		get {return listIndex;}
		set {listIndex = value;}
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0)) {
			CheckTouch1(Input.mousePosition);
		} else if (Input.GetMouseButton(0)) {
			CheckTouch2(Input.mousePosition);
		} else if (Input.GetMouseButtonUp(0)) {
			CheckTouch3(Input.mousePosition);
		}
	}

	private void CheckTouch1(Vector3 pos) {
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		hit1 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
		distanceTraveledSinceTouch = 0;
		lastY = wp.y;
		if (hit1 != null && hit1.gameObject == gameObject) {
			touched = true;
		}
	}

	// The X scrolls with the list, so a drag that starts on it stays on it; travel tells a scroll
	// from a tap, as in SavedPatternTouchHandler.
	private void CheckTouch2(Vector3 pos) {
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		hit2 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
		distanceTraveledSinceTouch += Mathf.Abs(wp.y - lastY);
		lastY = wp.y;
		if (hit2 == null || (hit2 != null && hit2.gameObject != gameObject)) {
			touched = false;
		}
	}

	private void CheckTouch3(Vector3 pos) {
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		hit3 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
		// DeleteSavedPattern throws if the same row is deleted twice, so only the first tap counts
		// while the row slides away.
		if (hit3 != null && hit3.gameObject == gameObject && touched && !deleted && distanceTraveledSinceTouch < 1) {
			deleted = true;
			PlayerPrefs.SetString("savedPattern" + transform.parent.parent.name + "Active", "false");
			GameObject.Find("Screen Instantiator").GetComponent<SavedPatternsScreenHandler>().DeleteSavedPattern(ListIndex);
		}
		touched = false;
		distanceTraveledSinceTouch = 0;
	}
}
