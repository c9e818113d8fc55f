using System;
using System.Collections;
using UnityEngine;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine.SceneManagement;

/// <summary>
/// Sends one text command per TCP connection on a worker thread; Update reads the reply on the main
/// thread, because Unity objects and scenes can only be touched there.
/// </summary>
public class TCPSender : MonoBehaviour {


	#region SerializeFields

	[SerializeField] private GameObject changeWifiSlide;
	[SerializeField] private GameObject windowShade;
	[SerializeField] private GameObject connectionFailedSlide;
	[SerializeField] private GameObject progressCanvas;
	[SerializeField] private GameObject shade;

	#endregion

	//message to send from controller
	private volatile string responseData = string.Empty;
	private string ipAddress;
	private GameObject instantiatedChangeWifiSlide;
	private GameObject instantiatedConncetionFailedSlide;
	private float cooldown = 3f;
	private GameObject instantiatedCanvas;
	private GameObject instantiatedShade;
	public GameObject okReceived; 
	public GameObject badReceived;
	private volatile string message;
	private bool responseReceived;
	private bool chaseProgram;
	private bool connectionProgram;
	private bool connectionStarted;
	private bool returnToDeleteTimer;
	private bool saveTimerConnect;
	private volatile bool threadFailed;
	private volatile bool update;
	private Thread t;
	private float timeStamp;
	private int failedAttempts;
	private int deleteTimerNumber;
	private UDPSender udpSender;
	private TimerScreenHandler timerScreenHandler;

	// Use this for initialization
	void Awake () {
		//obtain the IP Address from the Player Prefs file
		if (!GameObject.Find ("Debug Checker").GetComponent<DebugChecker> ().DebugMode) {
			if (PlayerPrefs.GetString ("IPAddress") == string.Empty) {
				PlayerPrefs.SetString ("IPAddress", "172.24.1.1");
				ipAddress = "172.24.1.1";
			} else {
				ipAddress = PlayerPrefs.GetString ("IPAddress");
			}
			Debug.Log ("ipAddress = " + ipAddress);
		}
	}

	void Start() {
		//obtain the IP Address from the Player Prefs file
		if (GameObject.Find ("Debug Checker").GetComponent<DebugChecker> ().DebugMode) {
			ipAddress = "172.24.1.1";
		}
		// Reset so Update does not act on a leftover reply.
		responseData = null;
		timerScreenHandler = GameObject.Find ("Screen Instantiator").GetComponent<TimerScreenHandler> ();
	}

	//check for an update if there is one
	public void CheckForUpdate() {
		Connect ("updateFlag");
	}

	//set the ip address
	public void SetIPAddress(string ipAddress) {
		this.ipAddress = ipAddress;
	}

	//save the ip address if the connection was successful
	public void SaveIPAddress() {
		PlayerPrefs.SetString ("IPAddress", ipAddress);
	}

	void Update(){
		//whatever the controller sends back

		if (responseData != null && responseData != "") {
			Debug.Log ("responseData = " + responseData);
			Debug.Log ("message = " + message);
			// Replies with fields use '&' as separator, e.g. "timestamp&7&2&1500" gives four
			// values.
			string [] responseValues = responseData.Split (new string[] { "&" }, StringSplitOptions.None);
			responseReceived = false;
			connectionProgram = false;
			if (responseData == "OK") {
				responseData = null;
				//if the data is OK
				instantiatedChangeWifiSlide = Instantiate (changeWifiSlide,
					new Vector3 (-10f, 0f, -5f), Quaternion.identity);
				Instantiate (windowShade, new Vector3 (0f, 0f, -1f), Quaternion.identity);
				instantiatedChangeWifiSlide.GetComponent<SlideAndDestroy> ().SetTargetX (0f);
			}
			else if (responseData == "Connection Good") {
				responseData = null;
				SceneManager.LoadScene ("Connected Scene");
			}
			else if (responseData != null && message == "getTimeStamp") {
				if (responseData == "Already Updated") {
					Connect ("updateFlag");
				}
				else {
					instantiatedShade = Instantiate (shade);
					instantiatedShade.GetComponent<DarkenShadeController> ().Darken ();
				}
				responseData = null;
				DateTime localDate = DateTime.Now;
				// Sends the standard time zone name and local time, e.g. "timezone&<zone>&<date>".
				Connect ("timezone" + "&" + TimeZone.CurrentTimeZone.StandardName + "&" + localDate.ToString ());
			}
			else if (responseData == "Command Received") {
				responseData = null;
				if (returnToDeleteTimer) {
					returnToDeleteTimer = false;
					GameObject.Find ("Screen Instantiator").GetComponent<SchedulerScreenHandler> ().DeleteTimer (deleteTimerNumber);
				} else if (saveTimerConnect) {
					saveTimerConnect = false;
					GameObject.Find ("Save Button(Clone)").GetComponent<SaveTimerButtonHandler> ().CreateNewTimer ();
				}
				Debug.Log ("Command was received");
			}

			else if (responseValues.Length == 4) {
				if (responseValues [0] == "timestamp") {
					responseData = null;
					Debug.Log ("Received Timestamp");
					int hour;
					// A field that fails to parse becomes 0; minutes is passed on minus one,
					// e.g. 2 becomes 1.
					Int32.TryParse (responseValues [1], out hour);
					int minutes;
					Int32.TryParse (responseValues [2], out minutes);
					long timestamp;
					Int64.TryParse (responseValues [3], out timestamp);
					// The phone keeps the countdown the controller holds, even one it did not set
					// itself (its data was cleared, say).
					PlayerPrefs.SetString ("Timer Set", "true");
					PlayerPrefs.SetString ("Timer Started Time", responseValues [3]);
					PlayerPrefs.SetInt ("hours", hour);
					PlayerPrefs.SetInt ("minutes", minutes - 1);
					PlayerPrefs.SetInt ("seconds", 59);
					timerScreenHandler.InstantiateTimerSetScreen (hour, minutes - 1, timestamp);
				}
			}

			else if (responseData == "none") {
				responseData = null;
				Debug.Log ("Received no timer");
				// The controller holds no countdown, so one the phone still keeps is over.
				PlayerPrefs.DeleteKey ("Timer Set");
				PlayerPrefs.DeleteKey ("Timer Started Time");
				timerScreenHandler.InstantiateTimerWheels ();
			}
				
			else if (responseData == "True") {
				//instantiate loading bar
				responseData = null;
				Debug.Log ("TCP Sender Got Back TRUE");
				//destroy what's on the screen
				GameObject.Find("Screen Instantiator").GetComponent<ScreenManager>().GetRidOfScreens();
				//hide the color wheel and slider
				GameObject.Find("Screen Instantiator").GetComponent<ScreenManager>().HideColorWheelAndSlider();
				instantiatedCanvas = Instantiate (progressCanvas, new Vector3 (-10f, 0f), Quaternion.identity);
				instantiatedCanvas.GetComponent<Canvas> ().renderMode = RenderMode.ScreenSpaceCamera;
				instantiatedCanvas.GetComponent<Canvas> ().worldCamera = GameObject.Find("Main Camera").GetComponent<Camera> ();
				instantiatedCanvas.GetComponent<CustomLEDController> ().SetTargetX (0f, 10f);
				//make a connection
				//if this doesn't work twice, go back to the wifi selection screen
				Connect("update");
			}

			else if (responseData == "False") {
				//controller data not sent
				responseData = null;
				Debug.Log ("TCP Sender Got Back FALSE");
			}
			else if (responseData == "yes") {
				responseData = null;
				Debug.Log ("Received 'yes'");
				PlayerPrefs.SetString ("updateText", "update controller now");
				updateAvailable ();
			}
			else if (responseData == "no") {
				responseData = null;
				Debug.Log ("Received 'no'");
				PlayerPrefs.SetString ("updateText", "check for update");
				updateAvailable ();
			}
			else if (responseData == "no internet") {
				responseData = null;
				Debug.Log ("Received 'no internet'");
				noInternet ();
			}
		}
		else if (threadFailed) {
			if (!GameObject.Find ("Debug Checker").GetComponent<DebugChecker> ().DebugMode) {
				//do some duties
				if (failedAttempts >= 1 && message != "updateFlag") {
					SceneManager.LoadScene ("Wifi Selection Screen");
					threadFailed = false;
					return;
				}
				threadFailed = false;
				failedAttempts++;
				Thread t = new Thread(ActualConnect);
				t.Start(message);
			
			}
		}
		else {
			// Covers the empty-string case, turning it into null.
			responseData = null;
		}

	}

	public void ResetFailedAttempts() {
		failedAttempts = 0;
	}

	//establish connecion with controller
	public void Connect(string message) {
		if (!GameObject.Find ("Debug Checker").GetComponent<DebugChecker> ().DebugMode) {
			// Each new command starts with its own retry count.
			ResetFailedAttempts ();
			this.message = message;
			connectionProgram = true;
			t = new Thread(ActualConnect);
			t.Start(message);
			// Only the plain "update" message gets the 60-second progress timeout.
			if (message == "update") {
				StartCoroutine (waitWhileUpdatingBox ());
			}
		}
	}

	public void Connect(string message, int deleteTimerNumber) {
		if (!GameObject.Find ("Debug Checker").GetComponent<DebugChecker> ().DebugMode) {
			ResetFailedAttempts ();
			this.deleteTimerNumber = deleteTimerNumber;
			// The matching "Command Received" reply deletes this timer locally.
			returnToDeleteTimer = true;
			this.message = message;
			t = new Thread(ActualConnect);
			t.Start(message);
		}
	}

	public void SaveTimerConnect(string message) {
		if (!GameObject.Find ("Debug Checker").GetComponent<DebugChecker> ().DebugMode) {
			ResetFailedAttempts ();
			saveTimerConnect = true;
			this.message = message;
			t = new Thread(ActualConnect);
			t.Start(message);
		}
	}

	private void RetryChaseConnect() {
		if (!GameObject.Find ("Debug Checker").GetComponent<DebugChecker> ().DebugMode) {
			chaseProgram = true;
			responseReceived = false;
			new Thread(ActualConnect).Start(message);
		}
	}

	public void ChaseConnect(string message) {
		if (!GameObject.Find ("Debug Checker").GetComponent<DebugChecker> ().DebugMode) {
			ResetFailedAttempts ();
			Debug.Log ("Chase connect message = " + message);
			chaseProgram = true;
			responseReceived = false;
			this.message = message;
			new Thread(ActualConnect).Start(message);
		}
	}

	public void ChaseConnect(int waitTime, int firstRed, int firstGreen, int firstBlue, int secondRed, int secondGreen, int secondBlue) {
		if (!GameObject.Find ("Debug Checker").GetComponent<DebugChecker> ().DebugMode) {
			ResetFailedAttempts ();
			message = "chase" + "&" + waitTime + "&" +
			firstRed + "&" + firstGreen + "&" + firstBlue + "&" +
			secondRed + "&" + secondGreen + "&" + secondBlue;
			Debug.Log ("Chase connect message = " + message);
			chaseProgram = true;
			responseReceived = false;
			new Thread(ActualConnect).Start(message);
		}
	}

	// Each thread is given its own message: two commands can be out at once (a timestamp answered
	// "Already Updated" sends "updateFlag" and "timezone").
	private void ActualConnect(object message) {
		TcpClient client = null;
		try {
			Debug.Log ("Starting Connection");
			// Fixed controller port; connect, write and read all block, which is why this runs off
			// the main thread.
			Int32 port = 41971;
			client = new TcpClient (ipAddress, port);
			//translate passed string data into ASCII and store it as a Byte array
			Byte[] data = Encoding.ASCII.GetBytes((string)message);
			//get the stream object for reading and writing
			NetworkStream stream = client.GetStream ();
			stream.Write(data, 0, data.Length);
			Debug.Log ("Writing Message");
			//buffer for reading data
			data = new Byte[256];
			Debug.Log ("Starting Read");
			//read the first batch of data from the stream
			Int32 bytes = stream.Read (data, 0, data.Length);
			//store the response once Update has taken the one before (it waits a second at most)
			lock (this) {
				for (int i = 0; i < 100 && responseData != null; i++) {
					Thread.Sleep (10);
				}
				responseData = System.Text.Encoding.ASCII.GetString (data, 0, bytes);
			}
			Debug.Log ("Read Finished");
			// Set by ConnectUpdate: the controller sends a second reply, which replaces the first.
			if (update) {
				Int32 updateBytes = stream.Read (data, 0, data.Length);

				responseData = System.Text.Encoding.ASCII.GetString (data, 0, updateBytes);
				update = false;
			}
			//close everything down
			stream.Close ();
			client.Close ();
		}
		catch (ArgumentNullException e) {
			Debug.Log ("ArgumentNullException: " + e);
		}
		catch (SocketException e) {
			Debug.Log ("SocketException: " + e);
			// Socket errors and a connection dropped during the write or read trigger the retry
			// path in Update.
			threadFailed = true;
		}
		catch (System.IO.IOException e) {
			Debug.Log ("IOException: " + e);
			threadFailed = true;
		}
		finally {
			//closing the client closes its stream too
			if (client != null) {
				client.Close ();
			}
		}
	}

    IEnumerator waitWhileUpdatingBox()
    {
        Debug.Log("in waitWhileUpdatingBox");
        yield return new WaitForSeconds(60f);
        // Find fails if the progress canvas is gone by then.
        GameObject.Find("Progress Bar Canvas(Clone)").GetComponent<PersonalTouchHandler>().updateDone();
    }

	public void ConnectUpdate(string message) {
		if (!GameObject.Find ("Debug Checker").GetComponent<DebugChecker> ().DebugMode) {
			update = true;
			ResetFailedAttempts ();
			this.message = message;
			connectionProgram = true;
			t = new Thread(ActualConnect);
			t.Start(message);
		}
	}

    private void updateAvailable()
	{
		// Clears the two-reply mode once the update check is answered.
		update = false;
		GameObject.Find ("updateLogo(Clone)").GetComponent<PersonalTouchHandler>().updateAvailable();
    }

	private void noInternet()
	{
		update = false;
		GameObject.Find ("updateLogo(Clone)").GetComponent<PersonalTouchHandler>().noInternet();
	}
}
