/*
 * Toggles a stack of five settings banners when this button is tapped. A press that begins and
 * ends on its collider slides the banners in from the right, or, if they are showing, sends them
 * off to be destroyed. Update routes press, hold and release to CheckTouch1, CheckTouch2 and
 * CheckTouch3, which share touched, so dragging off cancels the tap. Other code can poll
 * WasTouched during a press that began here, and IsOpen for whether the banners were last sent in.
 */
using UnityEngine;
using UnityEngine.UI;


public class SettingsButtonTouchHandler : MonoBehaviour {
	private Collider2D hit1;
	private Collider2D hit2;
	private Collider2D hit3;
	/// <summary>
	/// Decides whether the next tap brings banners in (true) or sends them away.
	/// </summary>
	private bool moveIn = true;
	/// <summary>
	/// True from a press on this button until the pointer leaves it or the button is released.
	/// </summary>
	private bool touched;
	/// <summary>
	/// Set by a press that starts on this button and cleared on every release; read through
	/// WasTouched.
	/// </summary>
	private bool wasTouched;
	private bool open;
	[SerializeField]
	private GameObject numberOfLightsBanner;
	[SerializeField]
	private GameObject lightsOffBanner;
	[SerializeField]
	private GameObject controllerOffBanner;
	[SerializeField]
	private GameObject timerBanner;
	[SerializeField]
	private GameObject advancedBanner;
	[SerializeField]
	private GameObject changeWifiBanner;
	[SerializeField]
	private GameObject savedPatternsBanner;
		
	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown (0)) {
			CheckTouch1 (Input.mousePosition);
		} else if (Input.GetMouseButton (0)) {
			CheckTouch2 (Input.mousePosition);
		} else if(Input.GetMouseButtonUp(0)) {
			CheckTouch3(Input.mousePosition);
			if (touched) {
				touched = false;
				return;
			}
		}
	}
		

	private void CheckTouch1(Vector3 pos) {
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		Vector2 touchPos = new Vector2 (wp.x, wp.y);
		hit1 = Physics2D.OverlapPoint (touchPos);
		// Reset on every press, so WasTouched reflects only the current press.
		wasTouched = false;
		if (hit1 != null && hit1.gameObject == gameObject) {
			wasTouched = true;
			touched = true;
		}
	}

	private void CheckTouch2(Vector3 pos) {
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		Vector2 touchPos = new Vector2 (wp.x, wp.y);
		hit2 = Physics2D.OverlapPoint (touchPos);
		// Leaving the button clears only touched; wasTouched stays set until release.
		if (hit2 == null || (hit2 != null && hit2.gameObject != gameObject)) {
			if (touched) {
				touched = false;
			}
		}
	}

	public bool WasTouched() {
		return wasTouched;
	}

	public bool IsOpen {
		get {
			return open;
		}
	}


	private void CheckTouch3(Vector3 pos) {
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		Vector2 touchPos = new Vector2 (wp.x, wp.y);
		hit3 = Physics2D.OverlapPoint (touchPos);
		// Each banner is looked up by its instantiated name and created only if absent, so a tap
		// never duplicates banners already present.
		if (hit3 != null && hit3.gameObject == gameObject && touched) {
			GameObject numberOfLights;
			if (GameObject.Find ("Number Of Lights Banner(Clone)") == null) {
				// New banners start off to the right at x 10 to 30, stacked at viewport heights
				// 0.9 down to 0.68 in steps of 0.055.
				numberOfLights = Instantiate (numberOfLightsBanner, new Vector3(10, Camera.main.ViewportToWorldPoint (new Vector3 (0, .9f, 0)).y, -20), Quaternion.identity);
				// No banners showing (they also leave on a banner tap or a tap elsewhere), so this
				// tap brings them in.
				moveIn = true;
			} else {
				numberOfLights = GameObject.Find ("Number Of Lights Banner(Clone)");
			}
			GameObject timer;
			if (GameObject.Find ("Timer Banner(Clone)") == null) {
				timer = Instantiate (timerBanner, new Vector3(15, Camera.main.ViewportToWorldPoint (new Vector3 (0, .845f, 0)).y, -20), Quaternion.identity);
			} else {
				timer = GameObject.Find ("Timer Banner(Clone)");
			}
			GameObject savedPatterns;
			if (GameObject.Find ("Saved Patterns Banner(Clone)") == null) {
				savedPatterns = Instantiate (savedPatternsBanner, new Vector3(20, Camera.main.ViewportToWorldPoint (new Vector3 (0, .79f, 0)).y, -20), Quaternion.identity);
			} else {
				savedPatterns = GameObject.Find ("Saved Patterns Banner(Clone)");
			}
			GameObject lightsOff;
			if (GameObject.Find ("Lights Off Banner(Clone)") == null) {
				lightsOff = Instantiate (lightsOffBanner, new Vector3(25, Camera.main.ViewportToWorldPoint (new Vector3 (0, .735f, 0)).y, -20), Quaternion.identity);
			} else {
				lightsOff = GameObject.Find ("Lights Off Banner(Clone)");
			}
			GameObject advancedBannerInstantiation;
			if (GameObject.Find ("Advanced Settings Banner(Clone)") == null) {
				advancedBannerInstantiation = Instantiate (advancedBanner, new Vector3(30, Camera.main.ViewportToWorldPoint (new Vector3 (0, .68f, 0)).y, -20), Quaternion.identity);
			} else {
				advancedBannerInstantiation = GameObject.Find ("Advanced Settings Banner(Clone)");
			}


			if (moveIn) {
				// When the slide menu is not home, Slide(true) is called on it before the banners
				// come in.
				if (!(GameObject.Find ("Slide Menu").GetComponent<SlideMenuSlideController> ().IsHome ())) {
					GameObject.Find ("Slide Menu").GetComponent<SlideMenuSlideController> ().Slide (true);
				}
				moveIn = false;
				open = true;
				// All five get the same target x, 85% across the viewport, with 10 as the second
				// SetTargetX argument.
				numberOfLights.GetComponent<CustomLEDController> ().SetTargetX(Camera.main.ViewportToWorldPoint (new Vector3 (.85f, 0, 0)).x, 10);
				timer.GetComponent<CustomLEDController> ().SetTargetX(Camera.main.ViewportToWorldPoint (new Vector3 (.85f, 0, 0)).x, 10);
				savedPatterns.GetComponent<CustomLEDController> ().SetTargetX(Camera.main.ViewportToWorldPoint (new Vector3 (.85f, 0, 0)).x, 10);
				lightsOff.GetComponent<CustomLEDController> ().SetTargetX(Camera.main.ViewportToWorldPoint (new Vector3 (.85f, 0, 0)).x, 10);
				advancedBannerInstantiation.GetComponent<CustomLEDController> ().SetTargetX(Camera.main.ViewportToWorldPoint (new Vector3 (.85f, 0, 0)).x, 10);
			} else {
				moveIn = true;
				open = false;
				// After the rename the Find calls above no longer match these banners, so a tap
				// during their exit creates a fresh set instead of reusing them.
				numberOfLights.name = "Set For Destruction";
				numberOfLights.GetComponent<CustomLEDController> ().Destroy (10, 5);
				timer.name = "Set For Destruction";
				timer.GetComponent<CustomLEDController> ().Destroy (10, 5);
				savedPatterns.name = "Set For Destruction";
				savedPatterns.GetComponent<CustomLEDController> ().Destroy (10, 5);
				lightsOff.name = "Set For Destruction";
				lightsOff.GetComponent<CustomLEDController> ().Destroy (10, 5);
				advancedBannerInstantiation.name = "Set For Destruction";
				advancedBannerInstantiation.GetComponent<CustomLEDController> ().Destroy (10, 5);
			}
		}
		// Every release clears both flags, whether or not it landed on the button.
		touched = false;
		wasTouched = false;

	}
}
