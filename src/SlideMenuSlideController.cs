using UnityEngine;

/// <summary>
/// Slides the side menu between home (closed), where the scene places it, and open at viewport x
/// -0.1, the same limit SlideMenuBoxColliderTouchHandler clamps a drag to.
/// </summary>
public class SlideMenuSlideController : MonoBehaviour {

	private float homeX, openX, targetX;
	private Vector2 colliderSize;
	private bool slide;

	// Use this for initialization
	void Start () {
		homeX = transform.position.x;
		openX = Camera.main.ViewportToWorldPoint(new Vector3(-0.1f, 0)).x;
		targetX = homeX;
		colliderSize = GetComponent<BoxCollider2D>().size;
	}

	void FixedUpdate () {
		if (slide) {
			transform.Translate(new Vector3((targetX - transform.position.x) * Time.deltaTime * 10, 0, 0));
			if (Mathf.Abs(targetX - transform.position.x) < 0.01f) {
				transform.position = new Vector3(targetX, transform.position.y, transform.position.z);
				slide = false;
				// SlideMenuBoxColliderTouchHandler widens the collider while the menu is held; at
				// rest it is back to its own size, so at home only its edge reaches the screen.
				GetComponent<BoxCollider2D>().size = colliderSize;
			}
		}
	}

	/// <summary>
	/// The menu icon: opens the menu, or closes it again when it is open or on its way open.
	/// </summary>
	public void SlideMenu() {
		if (IsHome() || (slide && targetX == homeX)) {
			Slide(false);
		} else {
			Slide(true);
		}
	}

	/// <summary>
	/// true slides the menu home (closed), false slides it fully open.
	/// </summary>
	public void Slide(bool home) {
		if (home)
			targetX = homeX;
		else
			targetX = openX;
		slide = true;
	}

	public void StopSlide() {
		slide = false;
	}

	/// <summary>
	/// True only while the menu rests at home; a menu still sliding there is not home yet.
	/// </summary>
	public bool IsHome() {
		return !slide && Mathf.Abs(transform.position.x - homeX) < 0.01f;
	}
}
