using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Closes the address-and-port selector when a press both starts and ends on this object's
/// collider.
/// </summary>
public class IPAddressAndPortRemover : MonoBehaviour {

	private bool fingerLifted;
	private Collider2D hit;
	private Collider2D hit2;
	private Collider2D hit3;

	// Use this for initialization
	void Start () {
		// Starts lifted: only a press that starts on this object lets a release close the selector.
		fingerLifted = true;
	}
		
	private void Update () {
		if(Input.GetMouseButtonDown(0)) {
			CheckTouch(Input.mousePosition);
		}
		if(Input.GetMouseButton(0)) {
			CheckTouch2(Input.mousePosition);
		}
		if(Input.GetMouseButtonUp(0)) {
			CheckTouch3(Input.mousePosition);
		}
	}


	/// <summary>
	/// Checks the beginning touch.
	/// </summary>
	/// <param name="pos">Position.</param>
	private void CheckTouch(Vector3 pos)
	{
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		Vector2 touchPos = new Vector2(wp.x, wp.y);
		hit = Physics2D.OverlapPoint(touchPos);
		if(hit != null) {
			if(hit.gameObject == gameObject) {
				fingerLifted = false;
			}
		}
	}

	/// <summary>
	/// Checks the second touch.
	/// </summary>
	/// <param name="pos">Position.</param>
	private void CheckTouch2(Vector3 pos)
	{
		Vector3 wp2 = Camera.main.ScreenToWorldPoint(pos);
		Vector2 touchPos = new Vector2(wp2.x, wp2.y);
		hit2 = Physics2D.OverlapPoint(touchPos);
		// Dragging off the collider marks the finger lifted, so the release does not close the
		// selector.
		if(hit2 == null || (hit2 != null && hit2.gameObject != gameObject)) {
			if(!fingerLifted) {
				fingerLifted = true;

			}
		}

	}

	/// <summary>
	/// Checks the final touch.
	/// </summary>
	/// <param name="pos">Position.</param>
	private void CheckTouch3(Vector3 pos) {
		Vector3 wp3 = Camera.main.ScreenToWorldPoint(pos);
		Vector2 touchPos = new Vector2(wp3.x, wp3.y);
		hit3 = Physics2D.OverlapPoint(touchPos);
		if(hit3 != null) {
			if(hit3.gameObject == gameObject && !fingerLifted) {
				// Both lookups use the "(Clone)" name Unity gives instantiated objects; a
				// non-instantiated selector would not be found.
				GameObject.Find("IP and Port Selector(Clone)").GetComponent<IPAndPortFieldCreator>().TurnOffFields();
				GameObject.Find("IP and Port Selector(Clone)").GetComponent<SlideAndDestroy>().Destroy();
			}
		}
		// Reset on every release, whether or not the release hit this object.
		fingerLifted = true;
	}
}
