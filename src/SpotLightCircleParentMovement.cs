/*
 * Drifts the object toward a random point (x 2 to 3, y 1 to 2), slowing as it nears, then picks a
 * new point once within 0.1 on both axes.
 */
using UnityEngine;

public class SpotLightCircleParentMovement : MonoBehaviour {

	private float targetX;
	private float targetY;

	// Use this for initialization
	void Start () {
		targetX = Random.Range (2f, 3f);
		targetY = Random.Range (1f, 2f);
	}
	
	// Update is called once per frame
	void Update () {
		// Each frame moves twice deltaTime of the remaining gap: at 60 fps a 1-unit gap closes
		// about 0.033.
		transform.Translate (new Vector3(targetX - transform.position.x, targetY - transform.position.y, 0f) * Time.deltaTime * 2);
		if (Mathf.Abs (targetX - transform.position.x) < 0.1f) {
			if (Mathf.Abs (targetY - transform.position.y) < 0.1f) {
				targetX = Random.Range (2f, 3f);
				targetY = Random.Range (1f, 2f);
			}
		}
	}
}
