/*
 * Turns a press and release on this object's 2D collider into a chase request sent through the TCP
 * sender. The request carries the speed from the screen handler and the light colors of two color
 * swatches. The pointer must go down on the collider and stay on it in every held frame until
 * release, or the press is cancelled. The child point light goes dark while the press is held and
 * comes back when the press ends or slides off. Update also calls the screen handler's
 * SendUDPMessage every frame while sendUDPMessages is set.
 */
using UnityEngine;
using System.Collections;

public class StartChaseButtonTouchHandler : MonoBehaviour
{

	private Collider2D hit1;
	private Collider2D hit2; 
	private Collider2D hit3;

	private bool touched;
	private bool sendUDPMessages;

	private ChaseScreenHandler chaseScreenHandler;
	private TCPSender tcpSender;
	private CalculateColor calculateColor;

	private GameObject pointLight;

	// Use this for initialization
	void Start () 
	{
		chaseScreenHandler = GameObject.Find ("Screen Instantiator").GetComponent<ChaseScreenHandler> ();
		tcpSender = GameObject.Find ("HTTP Request Handler").GetComponent<TCPSender> (); 
		// Looks for a direct child named exactly "Point Light" and keeps the first match. The
		// touch methods switch this light on and off, so they expect such a child to exist.
		for (int i = 0; i < transform.childCount; i++) 
		{
			if (transform.GetChild (i).name == "Point Light") 
			{
				pointLight = transform.GetChild (i).gameObject;
				break;
			}
		}
	}

	// Update is called once per frame
	void Update () 
	{
		// Motion began.
		if (Input.GetMouseButtonDown (0)) 
		{
			CheckTouch1 (Input.mousePosition);
		} 
		// Motion is in progress.
		else if (Input.GetMouseButton (0))
		{
			// Runs on every held frame after the first, so one frame spent off the collider is
			// enough to cancel the press.
			CheckTouch2 (Input.mousePosition);
		} 
		// Motion has ended.
		else if (Input.GetMouseButtonUp (0)) 
		{
			CheckTouch3 (Input.mousePosition);
		}

		// This check is separate from the mouse chain, so it also runs on frames with no input.
		if (sendUDPMessages) 
		{
			chaseScreenHandler.SendUDPMessage ();
		}
	}

	public void CheckTouch1 (Vector3 pos)
	{
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		hit1 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
		// Sets touched only when the topmost collider under the pointer belongs to this object. A
		// press that starts elsewhere and slides onto the button never arms it.
		if (hit1 != null && hit1.gameObject == this.gameObject)
		{
			touched = true;
			pointLight.SetActive (false);
		}
	}

	public void CheckTouch2 (Vector3 pos)
	{
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		hit2 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
		// Re-enables the light on every held frame spent off the button, not just the first one.
		if (hit2 == null || (hit2 != null && hit2.gameObject != this.gameObject))
		{
			touched = false;
			pointLight.SetActive (true);
		}
	}

	public void CheckTouch3 (Vector3 pos)
	{
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		hit3 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
		// Fires only if the press was armed in CheckTouch1 and never cancelled in CheckTouch2.
		if (hit3 != null && hit3.gameObject == this.gameObject && touched)
		{
			pointLight.SetActive (true);

			Color newOne = GameObject.Find ("Color Swatch One").transform.GetChild (0).GetComponent<Light> ().color;
			Color newTwo = GameObject.Find ("Color Swatch Two").transform.GetChild (0).GetComponent<Light> ().color;
			// The speed is scaled by 250 and truncated, so 0.5 gives 125. Each color channel goes
			// from the 0..1 range to 0..255, so 1.0 gives 255 and 0.5 gives 127.
			tcpSender.ChaseConnect ((int)(chaseScreenHandler.GetSpeed() * 250f), (int)(newOne.r * 255f),(int)(newOne.g * 255f),(int)(newOne.b * 255f),
				(int)(newTwo.r * 255f),(int)(newTwo.g * 255f),(int)(newTwo.b *	255f));
		}

		// touched is cleared on every release, so the next request needs a fresh press.
		if (touched)
		{
			touched = false;
		}
	}

	/// <summary>
	/// Raises sendUDPMessages for one second of scaled game time, and Update sends a UDP message
	/// every frame during that time.
	/// </summary>
	IEnumerator StartSendingMessages()
	{
		sendUDPMessages = true;
		yield return new WaitForSeconds(1f); 
		sendUDPMessages = false;
	}
}
