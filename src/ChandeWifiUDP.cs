/*
 * Finds a controller on the local network over UDP, then sends it lighting commands as text. In
 * non-debug mode, if no saved Connected key exists, Start starts two worker threads: one listens
 * on port 41973 and the other broadcasts a hello on port 41972. If a saved Connected key exists,
 * Start deletes it and starts neither. A reply from the controller sets volatile flags, which
 * Update reads on the main thread to rebuild the send endpoint and pass the address to TCPSender.
 * The Send methods join their values with '&' and send the text as UTF-8 to remoteEndPoint.
 */
using UnityEngine;
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine.UI;
using System.Text;
using UnityEngine.SceneManagement;

public class ChandeWifiUDP : MonoBehaviour {

	[SerializeField]
	private GameObject okMessage;
	/// <summary>
	/// Holds the address that commands go to. SetIPAddress changes only this string; remoteEndPoint
	/// is rebuilt from it only in Start and in Update.
	/// </summary>
	private string IP;
	static int localPort;
	public int port;
	private const int listenPort = 41973;
	/// <summary>
	/// These are written by listener threads and read on the main thread by Update and UDPTimeout.
	/// They are volatile so each side sees the other's writes.
	/// </summary>
	private volatile bool setIPAddress, done, changeScene;
	private volatile string ipAddress;
	private IPEndPoint remoteEndPoint;
	private UdpClient client;
	string strMessage = string.Empty;
	string listenIP = "255.255.255.255";
	private TCPSender tcpSender;
	private Thread t;

	/// <summary>
	/// Awake this instance.
	/// </summary>
	void Awake() {
		if(!GameObject.Find("Debug Checker").GetComponent<DebugChecker>().DebugMode) {
			IP = "172.24.1.1";
		}
	}

	/// <summary>
	/// Start this instance.
	/// </summary>
	void Start() {
		if(!GameObject.Find("Debug Checker").GetComponent<DebugChecker>().DebugMode) {
			if(!PlayerPrefs.HasKey("Connected")) {
				StartBroadcastListener();
				// CheckForConnection runs on its own thread because it sleeps a second between
				// sends.
				t = new Thread(new ThreadStart(CheckForConnection));
				t.Start();
			} else {
				
				PlayerPrefs.DeleteKey("Connected");
			}
		}
		if(GameObject.Find("Debug Checker").GetComponent<DebugChecker>().DebugMode) {
			IP = "172.24.1.1";
			PlayerPrefs.DeleteKey("IPAddress");
		}
		port = 41970;
		// Both the Awake path and the debug branch set IP before this line, so Parse has an
		// address to read.
		remoteEndPoint = new IPEndPoint(IPAddress.Parse(IP), port);
		client = new UdpClient(); 
		tcpSender = GetComponent<TCPSender>();

	}

	/// <summary>
	/// Checks for connection.
	/// </summary>
	private void CheckForConnection() {
		int port = 41972;
		UdpClient client = new UdpClient();
		IPEndPoint endPointToSend = new IPEndPoint(IPAddress.Parse("255.255.255.255"),port);
		try {
			byte[] sendBytes = Encoding.UTF8.GetBytes("Sample Controller Hello");
			for(int i = 0;i < 3; i++) {
				Debug.Log("Sending \"Sample Controller Hello\"");
				client.Send(sendBytes, sendBytes.Length, endPointToSend);
				Thread.Sleep(1000);
				// Once the listener sets done, the loop stops early. With no reply it sends three
				// times, over about three seconds.
				if(done) {
					break;
				}
			}
		} catch(System.Exception e) {
			Debug.Log(e.ToString());
		} finally {
			client.Close();
		}
	}

	/// <summary>
	/// Gets the I p address.
	/// </summary>
	/// <returns>The I p address.</returns>
	public string GetIPAddress() {
		return ipAddress;
	}

	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update() {
		// The Unity-side work for a new address is done here on the main thread, not on the
		// listener thread that raised the flag.
		if(setIPAddress == true) {
			setIPAddress = false;
			IP = ipAddress;
			// Stopping the timeout after a reply keeps it from broadcasting the kill text.
			StopCoroutine("UDPTimeout");
			Debug.Log("Setting new IPAddress = " + ipAddress);
			remoteEndPoint = new IPEndPoint(IPAddress.Parse(IP), port);
			tcpSender.SetIPAddress(ipAddress);
		}
		if(changeScene) {
			// changeScene is set when the listener receives the kill text, for example the
			// broadcast that UDPTimeout sends.
			Application.LoadLevel("Bluetooth Scene");
		}
	}

	/// <summary>
	/// Starts the broadcast listener.
	/// </summary>
	public void StartBroadcastListener() {
		done = false;
		Thread newThread = new Thread(new ThreadStart(ListenForBroadcast));
		newThread.Start();
		StartCoroutine("UDPTimeout");
	}

	/// <summary>
	/// Starts the listener.
	/// </summary>
	public void StartListener() {
		Thread newThread = new Thread(new ThreadStart(StartActualListener));
		newThread.Start();
	}

	/// <summary>
	/// Listens for broadcast.
	/// </summary>
	private void ListenForBroadcast() {
		// Binds the listen port; a second listener on the same port while this one is open fails
		// to bind, which is caught below.
		UdpClient listener = null;
		IPEndPoint groupEP = new IPEndPoint(IPAddress.Any, listenPort);
		try {
			listener = new UdpClient(listenPort);
			while(!done) {
				Debug.Log("Waiting for broadcast");
				// Receive blocks until a datagram arrives, so done is checked only after the next
				// message. groupEP is overwritten with each sender's address.
				byte[] bytes = listener.Receive(ref groupEP);
				Debug.Log("Received broadcast from " + groupEP.ToString() + ":\n " + Encoding.ASCII.GetString(bytes,0,bytes.Length));
				// The sender's address is stored for every message, but Update uses it only once
				// the matching reply sets setIPAddress.
				ipAddress = groupEP.Address.ToString();
				string message = Encoding.ASCII.GetString(bytes,0,bytes.Length);
				if(message == "Alpha and Bravo") {
					done = true;
					setIPAddress = true;
					Debug.Log("Received message \"Alpha and Bravo\"");
				} else if(message == "Kill Thread") {
					done = true;
					changeScene = true;
				} else {
					Debug.Log("Message received = " + message);
				}
			}
		} catch (System.Exception e) {
			Debug.Log (e.ToString ());
		} finally {
			if(listener != null) {
				listener.Close ();
			}
		}
	}

	public void StartActualListener() {
		// This flag is local, so this listener stops only on the hello and never changes the
		// shared done field.
		bool done = false;
		UdpClient listener = null;
		IPEndPoint groupEP = new IPEndPoint(IPAddress.Any, listenPort);
		try {
			listener = new UdpClient(listenPort);
			while(!done) {
				Debug.Log("Waiting for broadcast");

				byte[] bytes = listener.Receive(ref groupEP);
				Debug.Log("Received broadcast from " + groupEP.ToString() + ":\n " + Encoding.ASCII.GetString(bytes,0,bytes.Length));
				string stringData = Encoding.ASCII.GetString(bytes,0,bytes.Length);
				// Only the hello gives the address.
				if(stringData == "Sample Controller Hello") {
					ipAddress = groupEP.Address.ToString();
					setIPAddress = true;
					tcpSender.SetIPAddress(ipAddress);
					tcpSender.ResetFailedAttempts();
					tcpSender.Connect("connected");
					done = true;
				}
			}
		} catch (System.Exception e) {
			Debug.Log (e.ToString ());
		} finally {
			if(listener != null) {
				listener.Close ();
			}
		}

	}

	/// <summary>
	/// After three seconds, if no reply has arrived, this broadcasts the kill text five times to
	/// the listener's own port. That lets the blocking Receive return and the thread end.
	/// </summary>
	private IEnumerator UDPTimeout() {
		yield return new WaitForSeconds(3f);
		if(done == false) {
			UdpClient client = new UdpClient();
			IPEndPoint endPointToSend = new IPEndPoint(IPAddress.Parse("255.255.255.255"),listenPort);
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
		}
	}

	/// <summary>
	/// Sends the number of lights message.
	/// </summary>
	/// <param name="numberOfLights">Number of lights.</param>
	public void SendNumberOfLightsMessage(int numberOfLights) {
		// The same datagram is sent 30 times, since UDP may drop some. For 12 lights each send
		// carries n&12.
		for(int i = 0;i<30;i++) {
			try {
				string message = "n&" + numberOfLights;
				byte[] sendBytes = Encoding.UTF8.GetBytes(message);
				client.Send(sendBytes, sendBytes.Length, remoteEndPoint);
			} catch(System.Exception e) {
				Debug.Log(e.ToString());
			}
		}
	}

	/// <summary>
	/// Sends the chase light string.
	/// </summary>
	/// <param name="firstColor">First color.</param>
	/// <param name="secondColor">Second color.</param>
	public void SendChaseLightString(Color firstColor, Color secondColor) {
		try {
			// Each channel from 0 to 1 is scaled to 0 to 255 and truncated. Red (1, 0.5, 0) with
			// blue (0, 0, 1) gives 2&255&127&0&0&0&255.
			string message = "2" + '&' + ((int)(firstColor.r * 255)).ToString() + '&' + ((int)(firstColor.g * 255)).ToString() + '&' + ((int)(firstColor.b * 255)).ToString() + '&' + ((int)(secondColor.r * 255)).ToString() + '&' + ((int)(secondColor.g * 255)).ToString() + '&' + ((int)(secondColor.b * 255)).ToString(); 
			byte[] sendBytes = Encoding.UTF8.GetBytes(message);
			client.Send(sendBytes, sendBytes.Length, remoteEndPoint);
		} catch(System.Exception e) {
			Debug.Log(e.ToString());
		}
	}

	/// <summary>
	/// Sends the custom light string.
	/// </summary>
	/// <param name="lightNumber">Light number.</param>
	/// <param name="red">Red.</param>
	/// <param name="green">Green.</param>
	/// <param name="blue">Blue.</param>
	public void SendCustomLightString(int lightNumber, int red, int green, int blue) {
		try {
			// The text starts with 1. Light 3 with 10, 20, 30 gives 1&3&10&20&30.
			string message = "1" + '&' + lightNumber + '&' + red + '&' + green + '&' + blue; 
			byte[] sendBytes = Encoding.UTF8.GetBytes(message);
			client.Send(sendBytes, sendBytes.Length, remoteEndPoint);
		} catch(System.Exception e) {
			Debug.Log(e.ToString());
		}
	}

	/// <summary>
	/// Sends the string.
	/// </summary>
	/// <param name="red">Red.</param>
	/// <param name="green">Green.</param>
	/// <param name="blue">Blue.</param>
	public void SendString(int red, int green, int blue) {
		try {
			// This text has no leading type field. Red 255, green 0, blue 0 gives 255&0&0.
			string message = red.ToString() + '&' + green.ToString() + '&' + blue.ToString(); 
			byte[] sendBytes = Encoding.UTF8.GetBytes(message);
			client.Send(sendBytes, sendBytes.Length, remoteEndPoint);
		} catch(System.Exception e) {
			Debug.Log(e.ToString());
		}
	}

	/// <summary>
	/// Sets the I p address.
	/// </summary>
	/// <param name="ipAddress">Ip address.</param>
	public void SetIPAddress(string ipAddress) {
		IP = ipAddress;
		Debug.Log("IP = " + IP);
	}


	/// <summary>
	/// Sets the port number.
	/// </summary>
	/// <param name="port">Port.</param>
	public void SetPortNumber(int port) {
		// Only the field changes here. remoteEndPoint keeps its old port until Update rebuilds it
		// on the next address reply.
		this.port = port;
		Debug.Log("port = " + port);
	}
}
