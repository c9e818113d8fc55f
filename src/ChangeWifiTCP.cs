using UnityEngine;
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine.UI;
using System.Text;
using UnityEngine.SceneManagement;

/// <summary>
/// Sends one-shot TCP commands to the controller on a worker thread and handles the reply on the
/// main thread in Update.
/// </summary>
public class ChangeWifiTCP : MonoBehaviour {

	[SerializeField]
	private GameObject changeWifiSlide, windowShade, connectionFailedSlide;
	public GameObject okReceived, badReceived;
	private string ipAddress;
	private GameObject instantiatedChangeWifiSlide, instantiatedConncetionFailedSlide;
	private volatile string responseData = string.Empty;
	private volatile string message;
	private bool responseReceived, chaseProgram, connectionProgram, connectionStarted;
	private volatile bool threadFailed;
	private float cooldown = 3f, timeStamp;
	private int failedAttempts;

	private UDPSender udpSender;
	private TimerScreenHandler timerScreenHandler;
	private Thread t;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake() {
		// Null means no reply pending; the worker thread sets it and Update consumes it. Set here,
		// not in Start, as Connect can come in the frame that creates this object.
		responseData = null;
		if(!GameObject.Find("Debug Checker").GetComponent<DebugChecker>().DebugMode) {
			Debug.Log("Saved IP Address = " + PlayerPrefs.GetString("IPAddress"));
			if(PlayerPrefs.GetString("IPAddress") == "") {
				PlayerPrefs.SetString("IPAddress", "172.24.1.1");
				ipAddress = "172.24.1.1";
			} else {
				ipAddress = PlayerPrefs.GetString("IPAddress");
			}
			Debug.Log("ipAddress = " + ipAddress);
		}
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start() {
		if(GameObject.Find("Debug Checker").GetComponent<DebugChecker>().DebugMode) {
			ipAddress = "172.24.1.1";
		}
	}

	/// <summary>
	/// Sets the I ad address.
	/// </summary>
	/// <param name="ipAddress">Ip address.</param>
	public void SetIPAddress(string ipAddress) {
		this.ipAddress = ipAddress;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update() {
		if(responseData != null) {
			Debug.Log("responseData = " + responseData);
			// Timestamp replies have four '&'-separated fields: "timestamp", hour, minutes, time.
			string[] splitMessage = responseData.Split('&');
			responseReceived = false;
			connectionProgram = false;
			if(responseData == "OK") {
				responseData = null;
				instantiatedChangeWifiSlide = Instantiate(changeWifiSlide,new Vector3(-10f, 0f, -5f), Quaternion.identity);
				Instantiate(windowShade,new Vector3(0,0,-1),Quaternion.identity);
				instantiatedChangeWifiSlide.GetComponent<SlideAndDestroy>().SetTargetX(0f);
			} else if(responseData == "Connection Good") {
				responseData = null;
				Application.LoadLevel("Connected Scene");
			} else if(responseData == "Command Received") {
				responseData = null;
				GameObject.Find("Slide Handler").GetComponent<SelectWifiSlideHandler>().StartWifiSwitchCountdown();
				Debug.Log("Command was received");
			} else  if(responseData == "already in") {
				SceneManager.LoadScene("Connected Scene");
			} else if(splitMessage.Length == 4 && splitMessage[0] == "timestamp") {
				responseData = null;
				Debug.Log("Received Timestamp");
				int hour, minutes;
				// A field that fails to parse leaves its value 0.
				int.TryParse(splitMessage[1], out hour);
				int.TryParse(splitMessage[2], out minutes);
				long time;
				long.TryParse(splitMessage[3], out time);
				timerScreenHandler.InstantiateTimerSetScreen(hour, minutes-1, time);
			} else if(responseData == "wifi good") {
				responseData = null;
				Debug.Log("wifi good Recieved");
				SceneManager.LoadScene("Connected Scene");
			} else if(responseData == "none") {
				responseData = null;
				Debug.Log ("Received no timer");
				timerScreenHandler.InstantiateTimerWheels();
			} else {
				responseData = null;
			}
		} else if(threadFailed) {
			// One automatic retry; a second failure shows the failure screens depending on which
			// slide is up.
			if(failedAttempts < 1) {
				threadFailed = false;
				failedAttempts++;
				Thread newThread = new Thread(new ThreadStart(ActualConnect));
				newThread.Start();
			} else {
				if(GameObject.Find("Slide Handler").GetComponent<SelectWifiSlideHandler>().WifiTextInstantiated() == true) {
					GameObject.Find("Slide Handler").GetComponent<SelectWifiSlideHandler>().SetScreensInstantiatedToFalse();
					GameObject.Find("Slide Handler").GetComponent<SelectWifiSlideHandler>().GetRidOfChangingWifiText();
					GameObject.Find("Slide Handler").GetComponent<SelectWifiSlideHandler>().ChangeWifiInstructions();
				} else {
					Debug.Log ("Not Connected To BRADERIX-CONTROLLER");
					GameObject.Find("Slide Handler").GetComponent<SelectWifiSlideHandler>().GetRidOfConnectingText();
					GameObject.Find("Slide Handler").GetComponent<SelectWifiSlideHandler>().InstantiateConnectionFailedScreen();
				}
				threadFailed = false;
			}
		}
	}

	/// <summary>
	/// Resets the failed attempts.
	/// </summary>
	public void ResetFailedAttempts() {
		failedAttempts = 0;
	}

	/// <summary>
	/// Connect the specified message.
	/// </summary>
	/// <param name="message">Message.</param>
	public void Connect(string message) {
		// Each new command gets a fresh retry allowance.
		ResetFailedAttempts();
		this.message = message;
		connectionProgram = true;
		t = new Thread(new ThreadStart(ActualConnect));
		t.Start();
	}

	private void RetryChaseConnect() {
		chaseProgram = true;
		responseReceived = false;
		Thread newThread = new Thread(new ThreadStart(ActualConnect));
		newThread.Start();
	}

	/// <summary>
	/// Chases the connect.
	/// </summary>
	/// <param name="waitTime">Wait time.</param>
	/// <param name="firstRed">First red.</param>
	/// <param name="firstGreen">First green.</param>
	/// <param name="firstBlue">First blue.</param>
	/// <param name="secondRed">Second red.</param>
	/// <param name="secondGreen">Second green.</param>
	/// <param name="secondBlue">Second blue.</param>
	/// 
	public void ChaseConnect(int waitTime, int firstRed, int firstGreen, int firstBlue, int secondRed, int secondGreen, int secondBlue) {
		ResetFailedAttempts();
		// Example: wait 100 with red then blue gives "chase&100&255&0&0&0&0&255".
		message = "chase" + "&" + waitTime + "&" + firstRed + "&" + firstGreen + "&" + firstBlue + "&" + secondRed + "&" + secondGreen + "&" + secondBlue;
		Debug.Log ("Chase connect message = " + message);
		chaseProgram = true;
		responseReceived = false;
		Thread newThread = new Thread(new ThreadStart(ActualConnect));
		newThread.Start();
	}

	/// <summary>
	/// Actuals the connect.
	/// </summary>
	private void ActualConnect() {
		TcpClient client = null;
		try { 
			Debug.Log("Starting Connection");
			int port = 41971;
			Debug.Log("ip address = " + ipAddress + " port = " + port);
			client = new TcpClient(ipAddress, port);
			// ipAddress and message are read on the worker thread without locking.
			Byte[] data = System.Text.Encoding.ASCII.GetBytes(message);
			Debug.Log("here");
			NetworkStream stream = client.GetStream();
			stream.Write(data, 0, data.Length);
			Debug.Log("Writing Message");
			data = new Byte[256];
			Debug.Log("Starting Read");
			// One Read of at most 256 bytes; a longer or split reply is cut at whatever arrived
			// first.
			Int32 bytes = stream.Read(data, 0, data.Length);
			responseData = System.Text.Encoding.ASCII.GetString(data, 0, bytes);
			Debug.Log("Read Finished");
			stream.Close();
			client.Close();
		} catch (ArgumentNullException e) {
			Debug.Log("ArgumentNullException: " + e);
		} catch (SocketException e) {
			Debug.Log("SocketException: " + e);
			// Socket errors and a connection dropped during the write or read trigger the retry
			// path in Update; an ArgumentNullException is just logged.
			threadFailed = true;
		} catch (System.IO.IOException e) {
			Debug.Log("IOException: " + e);
			threadFailed = true;
		} finally {
			// Closing the client closes its stream too.
			if(client != null) {
				client.Close();
			}
		}
	}

}
