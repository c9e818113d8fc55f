/*
 * Animates a sprite in two exclusive modes in FixedUpdate. FloatAway targets 2 units above the
 * current y, rises by a fraction of the remaining gap each step and fades by 0.02 alpha, so it is
 * destroyed after about fifty steps from full alpha. FloatToPosition eases toward a given y three
 * times faster, fades in by 0.03, and snaps to the target at full alpha once within 0.001. Each
 * entry method cancels the other mode.
 */
using UnityEngine;

public class NumberFloater : MonoBehaviour {

	bool floatAway;
	bool floatToPosition;
	float targetY;

  SpriteRenderer spriteRenderer;
  Color oldColor;

  // Use this for initialization
  void Awake () {
    // Done in Awake so the renderer is ready when FloatAway or FloatToPosition is called right
    // after Instantiate.
    spriteRenderer = GetComponent<SpriteRenderer>();
    oldColor = spriteRenderer.color;
  }
	
	// Update is called once per frame
	void FixedUpdate () {
		if(floatAway) {
			// Movement is proportional to the gap, so the target is approached but never reached;
			// removal depends on alpha alone.
			transform.Translate(new Vector3(0f, (targetY - transform.position.y) * Time.deltaTime, 0));
			spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, oldColor.a - 0.02f);
      		oldColor = spriteRenderer.color;
      		if(oldColor.a <= 0f) {
	      		Destroy(gameObject);
	    	}
		} else if(floatToPosition) {
			transform.Translate(new Vector3(0f, (targetY - transform.position.y) * Time.deltaTime * 3, 0));
			spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, oldColor.a + 0.03f);
		      oldColor = spriteRenderer.color;
		      if(Mathf.Abs(targetY - transform.position.y) < 0.001f) {
		        floatToPosition = false;
		        transform.position = new Vector3(transform.position.x, targetY, transform.position.z);
		        spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, 1f);
		      }
		}
	}

	public void FloatAway() {
		floatToPosition = false;
		targetY = transform.position.y + 2;

		spriteRenderer.color = new Color(oldColor.r, oldColor.g, oldColor.b, 1f);
		oldColor = spriteRenderer.color;

		floatAway = true;
	}

	public void FloatToPosition(float targetY) {
		floatAway = false;

		this.targetY = targetY;
		oldColor = spriteRenderer.color;

		floatToPosition = true;
	}
}
