/*
 * Counts completed taps on the logo, meaning taps pressed and released on it without leaving it.
 * At twenty or more taps it stores debugMode "true" in PlayerPrefs, tells DebugChecker, and loads
 * "Connected Scene". The count lives only in this instance and is not saved.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BraderixLogoTouchHandler : MonoBehaviour {

  Collider2D hitDown;
  Collider2D hit;
  Collider2D hitUp;

  bool touched;
  int touchCount;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

    if(Input.GetMouseButtonDown(0)) {
      CheckTouchDown(Input.mousePosition);
    } else if(Input.GetMouseButton(0)) {
      CheckTouch(Input.mousePosition);
    } else if (Input.GetMouseButtonUp(0)){
      CheckTouchUp(Input.mousePosition);
      // Clearing touched on every release means a drag that starts elsewhere and ends on the logo
      // never counts.
      touched = false;
    }
	}

  void CheckTouchDown(Vector3 pos) {
    Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
    hitDown = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));

    if(hitDown != null && hitDown.gameObject == gameObject) {
      touched = true;
    }
  }

  void CheckTouch(Vector3 pos) {
    Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
    hit = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));

    if(hit == null || hit.gameObject != gameObject) {
      // Leaving the logo mid-press cancels that tap, though earlier taps stay counted.
      touched = false;
    }
  }

  void CheckTouchUp(Vector3 pos) {
    Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
    hitUp = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));

    if(hitUp != null && hitUp.gameObject == gameObject && touched) {
      touchCount++;
      if(touchCount >= 20) {
        PlayerPrefs.SetString("debugMode", "true");
        GameObject.Find("Debug Checker").GetComponent<DebugChecker>().SetToDebugMode();
        SceneManager.LoadScene("Connected Scene");
      }
    }
  }
}
