using UnityEngine;

/// <summary>
/// Drives a slide-in to targetX, then a two-step exit: a short nudge left, then a slide right off
/// screen before destroying itself. What follows each step depends on the instance name, which must
/// match the prefab clone name exactly, and on the next object given to Destroy, if any.
/// </summary>
public class SlideAndDestroy : MonoBehaviour {

	private float targetX;
	private float nextTargetX;
	private bool slide;
	private bool preDestroy;
	private bool destroy;
	[SerializeField] private GameObject wifiAndPasswordSlide;
	private PublicGameObjectHolder publicGameObjectHolder;
	private GameObject nextGameObject;
	private bool backButtonHit;

	// Use this for initialization
	void Start () {
		publicGameObjectHolder = GameObject.Find ("Public GameObject Holder").GetComponent<PublicGameObjectHolder> ();
	}
	
	// Update is called once per frame
	void Update () {
		//if the game object is supposed to slide
		if (slide) {
			// Moves a fraction of the remaining distance each frame, so it eases out and never
			// quite arrives; the 0.01 snap below ends the slide. At 60 fps the step is about a
			// sixth of the gap.
			transform.Translate (new Vector3(targetX - transform.position.x, 0f, 0f) * Time.deltaTime * 10);
			if (Mathf.Abs (targetX - transform.position.x) < 0.01f) {
				slide = false;
				// Snap to the exact target so later position checks start from a known value.
				transform.position = new Vector3 (targetX, transform.position.y, transform.position.z);
				PerformDuties ();
			}
		}

		//if the game object is about to be destroyed, so slide in the future game object
		if (preDestroy) {
			// Same eased move, used for the short nudge left before the exit.
			transform.Translate (new Vector3(targetX - transform.position.x, 0f, 0f) * Time.deltaTime * 10);
			if (Mathf.Abs (targetX - transform.position.x) < 0.01f) {
				preDestroy = false;
				// Exit target is 10, off screen to the right; the next slide is created now so it
				// enters while this one leaves.
				targetX = 10;
				InstantiateNextGameObject ();
				destroy = true;

			}
		}
		//if the game object should be destroyed
		else if (destroy) {
			transform.Translate (new Vector3(targetX - transform.position.x, 0f, 0f) * Time.deltaTime * 10);
			// Checked against 9 rather than 10 because the eased move would take very long to
			// close the last unit.
			if (transform.position.x > 9) {
				destroy = false;
				Destroy (gameObject);
			}
		}
	}

	//setter for targetX
	public void SetTargetX(float targetX) {
		this.targetX = targetX;
		slide = true;
	}

	//destroy the game object
	public void Destroy() {
		// A half-unit step left first, so the exit reads as a wind-up before sliding right.
		targetX = transform.position.x - 0.5f;
		preDestroy = true;
	}

	//destroy the game object, but with a custom next game object and target
	public void Destroy(GameObject nextGameObject, float nextTargetX) {
		this.nextGameObject = nextGameObject;
		this.nextTargetX = nextTargetX;
		targetX = transform.position.x - 0.5f;
		preDestroy = true;
	}

	//whether or not the back button was hit in the case of the Tutorial Slide 2
	public void BackButtonHit(bool backButtonHit) {
		this.backButtonHit = backButtonHit;
	}

	//instantiate the next GameObject
	private void InstantiateNextGameObject() {
		if (nextGameObject != null) {
			GameObject next = Instantiate (nextGameObject, new Vector3 (-10, 0, 0), Quaternion.identity);
			next.GetComponent<SlideAndDestroy> ().SetTargetX (nextTargetX);
		}
		switch (name) {
		case "Tutorial 1 Slide(Clone)":
			GameObject temp1 = Instantiate (publicGameObjectHolder.GetTutorialSlide2 (), new Vector3 (-10, 0, 0), Quaternion.identity);
			temp1.GetComponent<SlideAndDestroy> ().SetTargetX (0f);
			break;
		case "Tutorial Slide Two(Clone)":
			// Slide two only brings back slide one when the back button set this flag; otherwise
			// nothing follows it.
			if (backButtonHit) {
				backButtonHit = false;
				temp1 = Instantiate (publicGameObjectHolder.GetTutorialSlide1 (), new Vector3 (-10, 0, 0), Quaternion.identity);
				temp1.GetComponent<SlideAndDestroy> ().SetTargetX (0f);
			}
			break;
		case "IP and Port Selector(Clone)":
			GetComponent<IPAndPortFieldCreator> ().SendNewIPandPortNumbers ();
			break;
		case "Wifi Error 1(Clone)":
			//lighten the shade behind
			GameObject.Find("Window Shade(Clone)").GetComponent<WindowShadeController> ().Lighten ();
			break;
		case "Retry Wifi Name and Password Slide(Clone)":
			temp1 = Instantiate (wifiAndPasswordSlide,
				new Vector3 (-10f, 0f, -1f), Quaternion.identity);
				temp1.GetComponent<SlideAndDestroy> ().SetTargetX (0);
			break;
		}
	}

	//perfom duties after this instance's slide
	private void PerformDuties() {
		switch (name) {
		case "Tutorial 1 Slide(Clone)":
			GetComponent<WiFiAnimationController> ().StartWifiWaves ();
			break;
		case "Tutorial Slide Two(Clone)":
			//instantiate the first wifi name field and password field
			//tutorial slide 2 is supposed to slide before we can instantiate wifi name and password fields
			GameObject.Find("Tutorial Controller").GetComponent<TutorialController> ().CreateWifiNameAndPasswordFields ();
			break;
		case "IP and Port Selector(Clone)":
			//create the ip address and port fields
			GetComponent<IPAndPortFieldCreator> ().CreateFields ();
			break;
		}
	}
}
