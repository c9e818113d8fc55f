/*
 * Turns a tap on this arrow into a swap of the AM/PM sprite it controls. Update sends mouse down,
 * hold and release to the three CheckTouch methods. A press on the arrow dims it, and dragging off
 * the arrow restores it. A release on the arrow clones the opposite prefab in place and floats the
 * old object away. It then saves the new name to SchedulerScreenHandler and PlayerPrefs, and gives
 * the new object to the sister arrow so both arrows track the same one.
 */
using UnityEngine;
using UnityEngine.UI;

public class AmPmArrowTouchHandler : MonoBehaviour {

	[SerializeField] private GameObject am;
	[SerializeField] private GameObject pm;
  [SerializeField] private GameObject amOrPm;

	[SerializeField] private GameObject sisterArrow;

  Collider2D hit1;
  Collider2D hit2;
  Collider2D hit3;

	SpriteRenderer spriteRenderer;

	Color oldColor;

	bool touched;

	Vector3 amPmPosition;

  SchedulerScreenHandler schedulerScreenHandler;

	void Start () {
		spriteRenderer = GetComponent<SpriteRenderer>();
		oldColor = spriteRenderer.color;
    schedulerScreenHandler = GameObject.Find("Screen Instantiator").GetComponent<SchedulerScreenHandler>();

    // The grandparent's name picks the setting: the start-time setter writes StartTimeAM, and any
    // other parent writes EndTime2. Start stores the initial choice the same way.
    if(transform.parent.parent.name == "Start Time Setter(Clone)") {
      schedulerScreenHandler.StartTimeAM = amOrPm.name;
      Debug.Log("amOrPm = " + amOrPm);
      PlayerPrefs.SetString("StartTimeAM", amOrPm.name);
    } else {
      schedulerScreenHandler.EndTime2 = amOrPm.name;
      PlayerPrefs.SetString("EndTime2", amOrPm.name);
    }
	}

	void Update () {
    if(Input.GetMouseButtonDown(0)) {
      CheckTouch1(Input.mousePosition);
    } else if(Input.GetMouseButton(0)) {
      CheckTouch2(Input.mousePosition);
    } else if (Input.GetMouseButtonUp(0)){
      CheckTouch3(Input.mousePosition);
    }
	}

  public GameObject AmOrPm {
    get {
      return amOrPm;
    }

    set {
      amOrPm = value;
    }
  }

  public void CheckTouch1(Vector3 pos) {
    Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
    hit1 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));

    // Only a press that begins on this arrow's own collider arms the release; the arrow dims to
    // alpha 0.6 as feedback.
    if(hit1 != null && hit1.gameObject == gameObject) {
      touched = true;
      spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, 0.6f);
    }
  }

  public void CheckTouch2(Vector3 pos) {
    Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
    hit2 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));

    if(hit2 == null || hit2.gameObject != gameObject) {
      if(touched) {
        touched = false;
        spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, 1.0f);
      }
    }
  }

  public void CheckTouch3(Vector3 pos) {
    Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
    hit3 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));

    if(hit3 != null && hit3.gameObject == gameObject && touched) {
      touched = false;
      // GetAMorPM returns the opposite prefab, and the clone takes the old object's position,
      // layer and parent so it appears in the same slot.
      GameObject instantiatedAmOrPm = Instantiate(GetAMorPM(), amOrPm.transform.position, Quaternion.identity);
      instantiatedAmOrPm.layer = amOrPm.layer;
      instantiatedAmOrPm.transform.parent = amOrPm.transform.parent;
      amOrPm.GetComponent<NumberFloater>().FloatAway();
      amOrPm = instantiatedAmOrPm;

      if(transform.parent.parent.name == "Start Time Setter(Clone)") {
        Debug.Log("amOrPm = " + amOrPm);
        schedulerScreenHandler.StartTimeAM = amOrPm.name;
        PlayerPrefs.SetString("StartTimeAM", amOrPm.name);
      } else {
        schedulerScreenHandler.EndTime2 = amOrPm.name;
        PlayerPrefs.SetString("EndTime2", amOrPm.name);
      }

      // Keeps both arrows referring to the object now shown, so either arrow toggles from the
      // current state.
      sisterArrow.GetComponent<AmPmArrowTouchHandler>().AmOrPm = amOrPm;
    }

    // Every release clears the press and restores full alpha, whether or not it landed on the
    // arrow.
    touched = false;
    spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, 1.0f);
  }

  GameObject GetAMorPM() {
    // Only the exact name "PM(Clone)" yields the am prefab; any other name, including an uncloned
    // scene object, yields pm.
    if(amOrPm.name == "PM(Clone)") {
      return am;
    } else {
      return pm;
    }
  }
}
