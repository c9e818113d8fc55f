/*
 * Turns mouse input into a press, drag and release cycle on this object's 2D collider. A press on
 * the object spawns a pressed-look copy 0.1 nearer on z. Holding the button off the object
 * destroys that copy. A release on the object while the copy still exists fades out scanningText
 * through FadeAndDestroy and removes the copy.
 */
using UnityEngine;

public class ScanButtonTouchHandler : MonoBehaviour {

	public GameObject pressedScanButton;

	public GameObject scanningText;

	private GameObject instantiatedPressedScanButton;
	private Collider2D hit1;
	private Collider2D hit2;
	private Collider2D hit3;

	// Use this for initialization
	void Start () {
	
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetMouseButtonDown(0))
		{
			CheckTouch(Input.mousePosition);
		}

		if (Input.GetMouseButton(0))
		{
			CheckTouch2(Input.mousePosition);
		}

		if (Input.GetMouseButtonUp(0))
		{
			CheckTouch3(Input.mousePosition);
		}
	}

	// check touch and make sure we pressed specifically on the target object and nothing else
	void CheckTouch(Vector3 pos){
		
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		
		hit1 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
		
		
		if (hit1 != null && hit1.gameObject == gameObject && instantiatedPressedScanButton == null){
			
			instantiatedPressedScanButton = Instantiate(pressedScanButton, new Vector3(transform.position.x, transform.position.y, transform.position.z - 0.1f), Quaternion.identity);
			
		}
		
	}
	
	void CheckTouch2(Vector3 pos){
		
		Vector3 wp2 = Camera.main.ScreenToWorldPoint(pos);
		
		hit2 = Physics2D.OverlapPoint(new Vector2(wp2.x, wp2.y));
		
		// Once the copy is destroyed, sliding back onto the button does not restore it, so a
		// release there does nothing.
		if (hit2 == null || (hit2 != null && hit2.gameObject != gameObject)){
			if (instantiatedPressedScanButton != null){
				Destroy(instantiatedPressedScanButton);
			}
		}
		
	}
	
	void CheckTouch3(Vector3 pos){
		
		Vector3 wp3 = Camera.main.ScreenToWorldPoint(pos);
		
		hit3 = Physics2D.OverlapPoint(new Vector2(wp3.x, wp3.y));
		
		if (hit3 != null && hit3.gameObject == gameObject && instantiatedPressedScanButton != null){

			gameObject.GetComponent<FadeAndDestroy>().Destroy(scanningText);
			
			Destroy(instantiatedPressedScanButton);
		}
	}
}
