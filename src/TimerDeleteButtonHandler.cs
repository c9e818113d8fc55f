/*
 * Sends a delete request for the timer whose banner is this button's parent. A press and release
 * on the button sends "timerDelete&" plus the timer's stored name, along with the timer number
 * read from the parent's TimerBannerIdentification. The button dims while held, and the press is
 * cancelled if the pointer slides off before release.
 */
using UnityEngine;

public class TimerDeleteButtonHandler : MonoBehaviour 
{
	private Collider2D hit1;
	private Collider2D hit2; 
	private Collider2D hit3;

	private SpriteRenderer spriteRenderer;
	private Color oldColor;

	private bool touched;

	private Vector3 amPmPosition;

	private TCPSender tcpSender;

	// Use this for initialization
	void Start () 
	{
		spriteRenderer = GetComponent<SpriteRenderer> (); 
		oldColor = spriteRenderer.color;
		tcpSender = GameObject.Find ("HTTP Request Handler").GetComponent<TCPSender> (); 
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
			CheckTouch2 (Input.mousePosition);
		} 
		// Motion has ended.
		else if (Input.GetMouseButtonUp (0)) 
		{
			CheckTouch3 (Input.mousePosition);
		}
	}

	public void CheckTouch1 (Vector3 pos)
	{
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		hit1 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
		if (hit1 != null && hit1.gameObject == this.gameObject)
		{
			touched = true;
			// The button shows 60% alpha while it is pressed.
			spriteRenderer.color = new Color (oldColor.r,oldColor.g,oldColor.b,0.6f);
		}
	}

	public void CheckTouch2 (Vector3 pos)
	{
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		hit2 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
		// Any held frame off the button disarms it, so releasing back on the button sends nothing.
		if (hit2 == null || (hit2 != null && hit2.gameObject != this.gameObject))
		{
			if (touched) 
			{
				touched = false;
				spriteRenderer.color = new Color (oldColor.r,oldColor.g,oldColor.b,1f);
			}
		}
	}

	public void CheckTouch3 (Vector3 pos)
	{
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		hit3 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
		// A request is sent only when the press started on this button and the release also lands
		// on it.
		if (hit3 != null && hit3.gameObject == this.gameObject && touched)
		{
			// The PlayerPrefs key is built as "Timer", then the number, then "Name"; timer number
			// 3 reads the key "Timer3Name". The parent must carry a TimerBannerIdentification.
			tcpSender.Connect ("timerDelete&" + 
				PlayerPrefs.GetString("Timer" + transform.parent.GetComponent <TimerBannerIdentification> ().TimerNumber + "Name"), 
				transform.parent.GetComponent <TimerBannerIdentification> ().TimerNumber);
		} 

		// Every release clears the press and restores full opacity, whether or not a request was
		// sent.
		touched = false;
		spriteRenderer.color = new Color (oldColor.r,oldColor.g,oldColor.b,1f);
	}
}
