/*
 * Finds the controller and makes the first TCP exchange with it during setup. ListenToBroadcast
 * starts a UDP listener thread on port 41972. A hello on that port stores the sender's address and
 * sets flags that Update turns into a new address and a call to Connect. Connect starts TCP worker
 * threads to port 41971. Their replies or failures come back through volatile fields that Update
 * polls, while two coroutines show a failure slide unless some reply has arrived.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Text;
using UnityEngine.UI;

public class WifiConnector : MonoBehaviour {

	[SerializeField]
	private GameObject changeWifiSlide, connectionFailedSlide, firstSlide, incorrectInfo;
	private GameObject instantiatedChangeWifiSlide, instantiatedConnectionFailedSlide, instantiatedIncorrectInfo, instantiatedFirstSlide;
	private string ipAddress, message, receivedMessage;
	private bool connectionSucceeded, threadFailed, lockConnect, callConnect, failedScreenInstantiated;
	private volatile string responseData;
	private volatile bool setIPAddress, done, nameOrPasswordWrong;
	private volatile string controllerIPAddress;
	private TutorialController tutorialController;
	private int failureNumber;
	private string broadcastIP = "255.255.255.255";
	private int broadcastPort = 41972;

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start() {
		int lightNumber = -1;//Default value of lightNumber
		string resetSequence = null;
		if(PlayerPrefs.HasKey("Light Number")) {
			lightNumber = PlayerPrefs.GetInt("Light Number");
		}
		if(PlayerPrefs.HasKey("ResetSequence")) {
			resetSequence = PlayerPrefs.GetString("ResetSequence");
		}

		// The three keys are cleared, then the two saved values are written back. Only the light
		// number and reset sequence survive from earlier runs.
		PlayerPrefs.DeleteKey("ResetSequence");
		PlayerPrefs.DeleteKey("IPAddress");
		PlayerPrefs.DeleteKey("Connected");
		if(lightNumber != -1) {
			PlayerPrefs.SetInt("Light Number", lightNumber);
		}
		if(resetSequence != null) {
			PlayerPrefs.SetString("ResetSequence", resetSequence);
		}
		
		PlayerPrefs.SetString("IPAddress", "172.24.1.1");
		ipAddress = PlayerPrefs.GetString("IPAddress");
		Debug.Log("ipAddress = " + ipAddress);
		tutorialController = GameObject.Find("Tutorial Controller").GetComponent<TutorialController>();
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update() {
		// responseData is written by a worker thread. Copying it and clearing it at once means
		// each reply is handled only once.
		if(responseData != null) {
			receivedMessage = responseData;
			responseData = null;
			// Any reply counts as success, even one that matches neither case below, and it stops
			// both failure coroutines from showing a slide.
			connectionSucceeded = true;
			if(receivedMessage == "OK") {
				tutorialController.InstantiatedChangeWifiBanner();
			} else if(receivedMessage == "Connection Good") {
				PlayerPrefs.SetString("Connected", "true");
				PlayerPrefs.SetString("ResetSequence","true");
				Application.LoadLevel("Connected Scene");
			} 
		} else if(threadFailed) {
			// Each failure counts once; Connect allows at most two retries.
			threadFailed = false;
			failureNumber++;
			if(failureNumber < 3) {
				if(!lockConnect) {
					ConnectHelper();
				}
			}
		} else if(setIPAddress) {
			setIPAddress = false;
			Debug.Log("Setting IPAddress = " + ipAddress);
			PlayerPrefs.SetString("IPAddress", controllerIPAddress);
			ipAddress = controllerIPAddress;
		}
		// When both flags are set in one frame, the address branch runs first, so Connect uses the
		// controller's address.
		if(callConnect) {
			callConnect = false;
			Connect("connected");
		}
	}
	
	
	/// <summary>
	/// Retries the button pressed.
	/// </summary>
	public void RetryButtonPressed() {
	}

	/// <summary>
	/// Connect the specified message.
	/// </summary>
	/// <param name="message">Message.</param>
	public void Connect(string message) {
		this.message = message;
		lockConnect = false;
	    // Both timers start on each call. lockConnect is cleared first so ConnectHelper can start
	    // a thread.
	    StartCoroutine("TCPTimeout");
	    StartCoroutine("ConnectionFailedMessage");
		failureNumber = 0;
		failedScreenInstantiated = false;
		ConnectHelper();
	}

	/// <summary>
	/// Connects the helper.
	/// </summary>
	public void ConnectHelper() {
		// Once a coroutine sets lockConnect, no further attempt starts until Connect clears it
		// again.
		if(!lockConnect) {
			Thread newThread = new Thread(new ThreadStart(ActualConnect));
			newThread.Start();
		} 
	}



	/// <summary>
	/// Actuals the connect.
	/// </summary>
	private void ActualConnect() {
		TcpClient client = null;
		try { 
			Debug.Log("Starting Connection");
			int port = 41971;
			// The constructor connects synchronously and throws a SocketException if the
			// controller is unreachable, which sends control to Update's retry branch.
			client = new TcpClient(ipAddress, port);
			Byte[] data = System.Text.Encoding.ASCII.GetBytes(message);
			NetworkStream stream = client.GetStream();
			stream.Write(data, 0, data.Length);
			Debug.Log("Writing Message");
			data = new Byte[256];
			Debug.Log("Starting Read");
			// Only the first read, of at most 256 bytes, becomes the reply.
			Int32 bytes = stream.Read(data, 0, data.Length);
			responseData = System.Text.Encoding.ASCII.GetString(data, 0, bytes);
			Debug.Log("Read Finished");
			stream.Close();
			client.Close();
		} catch (ArgumentNullException e) {
			Debug.Log("ArgumentNullException: " + e);
		} catch (SocketException e) {
			Debug.Log("SocketException: " + e);
			threadFailed = true;
		} catch (System.IO.IOException e) {
			// The controller dropped the connection during the write or read.
			Debug.Log("IOException: " + e);
			threadFailed = true;
		} finally {
			// Closing the client closes its stream too.
			if(client != null) {
				client.Close();
			}
		}
	}

	/// <summary>
	/// Unlocks the connect.
	/// </summary>
	public void UnlockConnect() {
	}
	
	/// <summary>
	/// Ts the CP timeout.
	/// </summary>
	/// <returns>The CP timeout.</returns>
	private IEnumerator TCPTimeout() {
		Debug.Log("Starting Coroutine");
		yield return new WaitForSeconds(30f);
		// After 30 seconds with no reply and no slide shown yet, this locks retries and shows the
		// slide. It does not set failedScreenInstantiated.
		if(connectionSucceeded == false && failedScreenInstantiated == false) {
			lockConnect = true;
			instantiatedIncorrectInfo = Instantiate(connectionFailedSlide, new Vector3(-10,0), Quaternion.identity);
			instantiatedIncorrectInfo.GetComponent<CustomLEDController>().SetTargetX(0f,10f);
		}
	}

	/// <summary>
	/// Connections the failed message.
	/// </summary>
	/// <returns>The failed message.</returns>
	private IEnumerator ConnectionFailedMessage() {
		yield return new WaitForSeconds(2f);
		// After two seconds with no reply, this slide appears and lockConnect blocks further
		// retries. Retries therefore only happen within those first two seconds.
		if(connectionSucceeded == false && failedScreenInstantiated == false) {
			failedScreenInstantiated = true;
			lockConnect = true;
			instantiatedConnectionFailedSlide = Instantiate(connectionFailedSlide, new Vector3(-10,1), Quaternion.identity);
			instantiatedConnectionFailedSlide.GetComponent<CustomLEDController>().SetTargetX(0f,10f);
		}
	}

	/// <summary>
	/// Listens to broadcast.
	/// </summary>
	public void ListenToBroadcast() {
		StartCoroutine("UDPTimeout");
		Thread newThread = new Thread(new ThreadStart(ListenToBroadcastHelper));
		newThread.Start();
	}

	/// <summary>
	/// This runs on the listener thread, so done is reset here rather than by the caller.
	/// </summary>
	private void ListenToBroadcastHelper() {
		done = false;
		UdpClient listener = null;
		IPEndPoint groupEP = new IPEndPoint(IPAddress.Any, broadcastPort);
		try {
			// Binding fails while another listener holds the port; that is caught below.
			listener = new UdpClient(broadcastPort);
			while(!done) {
				Debug.Log("Waiting for broadcast");
				byte[] bytes = listener.Receive(ref groupEP);
				Debug.Log("Received broadcast from " + groupEP.ToString() + ":\n " + Encoding.ASCII.GetString(bytes,0,bytes.Length));
				string message = Encoding.ASCII.GetString(bytes,0,bytes.Length);
				// The hello passes the sender's address to Update through controllerIPAddress and
				// setIPAddress. callConnect makes Update call Connect on the main thread.
				if(message == "Sample Controller Hello") {
					controllerIPAddress = groupEP.Address.ToString();
					setIPAddress = true;
					callConnect = true;
					done = true;
				} else if(message == "Kill Thread") {
					done = true;
					nameOrPasswordWrong = true;
					Debug.Log("Killing Thread");
				}
			}
			Debug.Log("Outside of while loop");
		} catch(SocketException se) {
			Debug.Log(se.ToString());
		} catch (System.Exception e) {
			Debug.Log (e.ToString ());
		} finally {
			if(listener != null) {
				listener.Close ();
			}
		}
	}

	/// <summary>
	/// After 60 seconds without a hello, this broadcasts the kill text five times to the listener's
	/// port so its blocking Receive returns. It then removes the connecting texts and shows the
	/// wrong-Wi-Fi slide.
	/// </summary>
	private IEnumerator UDPTimeout() {
		Debug.Log("in UDPTimout");
		yield return new WaitForSeconds(60f);
		if(done == false) {
			nameOrPasswordWrong = false;
			UdpClient client = new UdpClient();
			IPEndPoint endPointToSend = new IPEndPoint(IPAddress.Parse(broadcastIP),broadcastPort);
			try { 
				for(int i = 0;i < 5; i++) {
					byte[] sendBytes = Encoding.UTF8.GetBytes("Kill Thread");
					client.Send(sendBytes, sendBytes.Length, endPointToSend);
				}
			} catch(System.Exception e) {
				Debug.Log(e.ToString());
			} finally {
				client.Close();
			}
			// i runs from 1 to 13, and each Connecting Text object with that number must exist,
			// since its component is used directly.
			for(int i = 1; i < 14; i++) {
				GameObject.Find("Connecting Text " + i).GetComponent<ConnectingTextMovementController>().Destroy();
			}
			GameObject.Find("Tutorial Controller").GetComponent<TutorialController>().InstantiateWrongWifiSlide();
		}
	}
}
