/*
 * Shows a pressed look for the back button and, on a completed tap, closes the second tutorial
 * slide. A press on the button spawns the pressed sprite 0.1 units nearer in z and hides this
 * sprite by setting its alpha to 0. Dragging off, or releasing anywhere, destroys the pressed copy
 * and restores alpha. Only a release on the button while the copy exists reaches the slide.
 */
using UnityEngine;

public class BackButtonTouchHandler : MonoBehaviour {

  [SerializeField] GameObject pressedBackButton;

  GameObject instantiatedPressedBackButton;

  Collider2D hit1;
  Collider2D hit2;
  Collider2D hit3;

  SpriteRenderer spriteRenderer;
  Color color;

	// Use this for initialization
	void Start () {
    spriteRenderer = GetComponent<SpriteRenderer>();
    color = spriteRenderer.color;
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)) {
      CheckTouch1(Input.mousePosition);
    } else if(Input.GetMouseButton(0)) {
      CheckTouch2(Input.mousePosition);
    } else if (Input.GetMouseButtonUp(0)){
      CheckTouch3(Input.mousePosition);
    }
	}

  void CheckTouch1(Vector3 pos) {
    Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
    hit1 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));

    // The null check on the copy stops repeated presses from stacking pressed sprites.
    if(hit1 != null && hit1.gameObject == gameObject && instantiatedPressedBackButton == null) {
      instantiatedPressedBackButton = Instantiate(pressedBackButton, new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f), Quaternion.identity);
      spriteRenderer.color = new Color(color.r, color.g, color.b, 0f);
    }
  }

  void CheckTouch2(Vector3 pos) {
    Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
    hit2 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));

    if(hit2 == null || (hit2 != null && hit2.gameObject != gameObject)) {
      if(instantiatedPressedBackButton != null) {
        spriteRenderer.color = new Color(color.r, color.g, color.b, 1f);
        // Unity's object equality reports a destroyed object as null, so later frames treat the
        // button as released and a new press can spawn the copy again.
        Destroy(instantiatedPressedBackButton);
      }
    }
  }

  void CheckTouch3(Vector3 pos) {
    Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
    hit3 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));

    if(hit3 != null && hit3.gameObject == gameObject && instantiatedPressedBackButton != null) {
      // The slide is flagged as hit by the back button before it is asked to destroy itself.
      GameObject.Find("Tutorial Slide Two(Clone)").GetComponent<SlideAndDestroy>().BackButtonHit(true);
      GameObject.Find("Tutorial Slide Two(Clone)").GetComponent<SlideAndDestroy>().Destroy();
      spriteRenderer.color = new Color(color.r, color.g, color.b, 1f);
      Destroy(instantiatedPressedBackButton);
    } else if(instantiatedPressedBackButton != null) {
      spriteRenderer.color = new Color(color.r, color.g, color.b, 1f);
      Destroy(instantiatedPressedBackButton);
    }
  }
}
