/*
 * Acts as the send button. While pressed, its child point light is dimmed. When released over
 * itself, it builds an '&'-separated command from the LED colours held by
 * AlternateCustomScreenInstantiator and sends it with TCPSender.Connect, unless
 * DebugChecker.DebugMode is on. The screen mode picks the message: custom, march, streaking (sent
 * as march with fading colours and black gaps) or chase. Moving the pointer off the button while
 * held cancels the press and restores the light.
 */
using UnityEngine;
using System.Net.Sockets;

public class SetPatternButtonTouchHandler : MonoBehaviour {

    Collider2D hit1, hit2, hit3;
    SpriteRenderer spriteRenderer;
    Color oldColor, pressedColor;
    private bool pressed;
    private CustomLEDScreenHandler screenHandler;
    private GameObject pointLight;
    private TCPSender tcpSender;
    private AlternateCustomScreenInstantiator alternateCustomScreenInstantiator;

    // Use this for initialization
    void Start()
    {
        spriteRenderer = GetComponent<SpriteRenderer>();
        screenHandler = GameObject.Find("Screen Instantiator").GetComponent<CustomLEDScreenHandler>();
        alternateCustomScreenInstantiator = GameObject.Find("Screen Instantiator").GetComponent<AlternateCustomScreenInstantiator>();
        tcpSender = GameObject.Find("HTTP Request Handler").GetComponent<TCPSender>();
        // Requires a child named "Point Light"; the first match is used.
        for (int i = 0; i < transform.childCount; i++)
        {
            if (transform.GetChild(i).name == "Point Light")
            {
                pointLight = transform.GetChild(i).gameObject;
                break;
            }
        }
        oldColor = pointLight.GetComponent<Light>().color;
        // Each channel is 0.3 darker, clamped to 0 to 1: (0.2, 0.8, 1) becomes (0, 0.5, 0.7).
        pressedColor = new Color(Mathf.Clamp(oldColor.r - 0.3f, 0f, 1f), Mathf.Clamp(oldColor.g - 0.3f, 0f, 1f), Mathf.Clamp(oldColor.b - 0.3f, 0f, 1f));
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            CheckTouch(Input.mousePosition);
        }
        else if (Input.GetMouseButton(0))
        {
            CheckTouch2(Input.mousePosition);
        }
        else if (Input.GetMouseButtonUp(0))
        {
            CheckTouch3(Input.mousePosition);
        }
    }

    private void CheckTouch(Vector3 pos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        hit1 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
        if (hit1 != null)
        {
            if (hit1.gameObject == this.gameObject)
            {
                pressed = true;
                // The colour is recaptured on every press, so any change to the light since Start
                // is restored on release.
                oldColor = pointLight.GetComponent<Light>().color;
                pointLight.GetComponent<Light>().color = pressedColor;
            }
        }
    }

    private void CheckTouch2(Vector3 pos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        hit2 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
        if (hit2 == null || (hit2 != null && hit2.gameObject != this.gameObject))
        {
            if (pressed)
            {
                pressed = false;
                pointLight.GetComponent<Light>().color = oldColor;
            }
        }
    }

    private void CheckTouch3(Vector3 pos)
    {
        Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
        hit3 = Physics2D.OverlapPoint(new Vector2(wp.x, wp.y));
        // Sends only if the press also began on this button and was not cancelled by dragging off.
        if (hit3 != null && hit3.gameObject == this.gameObject && pressed == true)
        {
            if (!GameObject.Find("Debug Checker").GetComponent<DebugChecker>().DebugMode)
            {
				// Marching is checked before streaking, and chase only when neither applies; the
				// plain custom message covers the case where no mode is set.
				if (!alternateCustomScreenInstantiator.IsMarchingScreen () && !alternateCustomScreenInstantiator.IsStreakingScreen() && !alternateCustomScreenInstantiator.ChaseScreen)
				{

					// Format is custom&N followed by r&g&b per light: two lights, red then blue,
					// give "custom&2&255&0&0&0&0&255".
					string msg = "custom" + "&" + alternateCustomScreenInstantiator.GetNumberOfLights();
					for (int i = 0; i < alternateCustomScreenInstantiator.GetNumberOfLights(); i++)
					{
						Color color = alternateCustomScreenInstantiator.GetLEDColor(i);
						string txt = "&" + (int) (255 * color.r) + "&" + (int) (255 * color.g) + "&" + (int) (255 * color.b);
						msg += txt;
					}
					tcpSender.Connect(msg);
				} else if (alternateCustomScreenInstantiator.IsMarchingScreen())
				{
                    Debug.Log("march&numberOfLights&waitTime&colors");
					// The wait time is speed times 1000 appended as a float, so speed 0.5 gives
					// "march&N&500".
					string msg = "march" + "&" + alternateCustomScreenInstantiator.GetNumberOfLights() + "&" + alternateCustomScreenInstantiator.GetSpeed() * 1000;
					for (int i = 0; i < alternateCustomScreenInstantiator.GetNumberOfLights(); i++)
					{
						Color color = alternateCustomScreenInstantiator.GetLEDColor(i);
						string txt = "&" + (int) (255 * color.r) + "&" + (int) (255 * color.g) + "&" + (int) (255 * color.b);
						msg += txt;
					}
                    Debug.Log("Sending message = " + msg);
					tcpSender.Connect(msg);
					
				} else if (alternateCustomScreenInstantiator.IsStreakingScreen())
				{
					int numberOfLights = alternateCustomScreenInstantiator.GetNumberOfLights();

                    // Streaking reuses the march command: the count is lights plus gaps and the
                    // wait is speed times 250.
                    string msg = "march" + "&" + (alternateCustomScreenInstantiator.GetNumberOfLights() + alternateCustomScreenInstantiator.GetNumberOfGaps()) 
                        + "&" + alternateCustomScreenInstantiator.GetSpeed() * 250;
                    // Light i is scaled by 1 - i/N: with N = 4, a full red channel gives 255, 191,
                    // 127 and 63.
                    float decreasingFactor = 1/(float)alternateCustomScreenInstantiator.GetNumberOfLights();
                    Debug.Log("decreasingFactor = " + decreasingFactor);
					for (int i = 0; i < numberOfLights; i++)
					{
						Color color = alternateCustomScreenInstantiator.GetLEDColor(i);
                        string txt = "&" + Mathf.Clamp((int)(255 * color.r * (1 - decreasingFactor * i)), 0, 255) + "&" +
                            Mathf.Clamp((int)(255 * color.g * (1 - decreasingFactor * i)), 0, 255) + "&" +
                            Mathf.Clamp((int)(255 * color.b * (1 - decreasingFactor * i)), 0, 255);
						msg += txt;
					}
                    // Gaps are sent as black lights after all the coloured ones, which fills out
                    // the count sent above.
                    for (int i = 0; i < alternateCustomScreenInstantiator.GetNumberOfGaps(); i++)
					{
						msg += "&0&0&0";
					}

                    Debug.Log("Sending message = " + msg);
					tcpSender.Connect(msg);

				} else if (alternateCustomScreenInstantiator.ChaseScreen)
				{
					int numberOfLights = alternateCustomScreenInstantiator.GetNumberOfLights();

					// Chase puts the speed (times 250) before the light count, the reverse of
					// march.
					string msg = "chase" + "&" + alternateCustomScreenInstantiator.GetSpeed() * 250 + "&" + alternateCustomScreenInstantiator.GetNumberOfLights();
					for (int i = 0; i < numberOfLights; i++)
					{
						Color color = alternateCustomScreenInstantiator.GetLEDColor(i);
						string txt = "&" + (int) (255 * color.r) + "&" + (int) (255 * color.g) + "&" + (int) (255 * color.b);
						msg += txt;
					}
                    Debug.Log("Sending message = " + msg);
					tcpSender.Connect(msg);
					
				}
            }
            // Runs after a valid release even in debug mode, when nothing is sent.
            pointLight.GetComponent<Light>().color = oldColor;
        }
        else
        {
            // A release off the button still restores the light if a press was in progress.
            if (pressed)
            {
                pointLight.GetComponent<Light>().color = oldColor;
            }
        }
    }
}
