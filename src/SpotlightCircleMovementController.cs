/*
 * Spins the object about z by a random 2 to 4 degrees each frame, clockwise or anticlockwise at
 * random, so its speed follows the frame rate.
 */
using UnityEngine;
using System.Collections;

public class SpotlightCircleMovementController : MonoBehaviour {

	private float rotationSpeed;
	private float targetX;
	private float targetY;
	private bool startCoroutine;
	private int rotationDirection;
	// Use this for initialization
	void Start () {
		rotationSpeed = Random.Range (2f, 4f);
		// The integer Random.Range excludes its maximum, so this yields 0 or 1, mapped to
		// direction 1 or -1.
		rotationDirection = Random.Range (0, 2);
		if (rotationDirection == 0) {
			rotationDirection = 1;
		} else {
			rotationDirection = -1;
		}
	}
	
	//rotate
	void Update () {
		transform.Rotate(new Vector3(0f, 0f, rotationDirection * rotationSpeed));
	}

	/// <summary>
	/// Redraws the direction the same way after one second.
	/// </summary>
	IEnumerator ChangeRotation() {
		yield return new WaitForSeconds (1f);
		rotationDirection = Random.Range (0, 2);
		if (rotationDirection == 0) {
			rotationDirection = 1;
		} else {
			rotationDirection = -1;
		}
		startCoroutine = true;
	}
}
