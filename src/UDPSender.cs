using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Text;
using System;


/// <summary>
/// Sends colour and control messages to the controller over UDP port 41970 and finds the
/// controller's address by listening for its broadcast on port 41973.
/// </summary>
public class UDPSender : MonoBehaviour {

    private static int localPort;

    [SerializeField]
    private GameObject okMessage;

    string IP;
    public int port;

    // receiving touch input
    const int listenPort = 41973;

    /// <summary>
    /// Written by the listener threads and read on the main thread in Update, so it is marked
    /// volatile.
    /// </summary>
    volatile string ipAddress;

    /// <summary>
    /// Set by a listener thread; Update applies the new address on the main thread, because
    /// PlayerPrefs and coroutines are only called from there.
    /// </summary>
    volatile bool setIPAddress = false;
    /// <summary>
    /// Shared stop flag between the broadcast listener, the send loop in CheckForConnection and the
    /// UDPTimeout coroutine.
    /// </summary>
    volatile bool done = false;
    volatile bool changeScene = false;

    TCPSender tcpSender;

    // String to store the message received
    string listenIP = "255.255.255.255";
    string strMessage = string.Empty;

    Thread t;


    System.Net.IPEndPoint remoteEndPoint;
    System.Net.Sockets.UdpClient client;

    void Awake() {
        // In debug mode IP is left unset here and Start assigns the fixed address instead.
        if(!GameObject.Find("Debug Checker").GetComponent<DebugChecker>().DebugMode) {
            if(PlayerPrefs.HasKey("IPAddress")) {
                IP = PlayerPrefs.GetString("IPAddress");
            } else {
                // Fallback address used when no address has been saved from an earlier run.
                IP = "172.24.1.1";
            }
        } 
        
    }

    // Use this for initialization
    void Start() {
        // The "Connected" key skips discovery for one launch only, because it is deleted here and
        // must be set again before the next launch.
        if(!GameObject.Find("Debug Checker").GetComponent<DebugChecker>().DebugMode) {
            // if no ip address has been connected to before, still need to connect, 
            // don't need to if we already have connected though
            if(!PlayerPrefs.HasKey("Connected")) {
                // listen for UDP broadcast from the controller to get ip address
                StartBroadcastListener();

                // inform the controller of the app
                t = new Thread(CheckForConnection);
                t.Start();
            } else {
                // reset so that we can check if we are connected if necessary
                PlayerPrefs.DeleteKey("Connected");
            }
        }

        // just so we emulate what happens on the controller
        if(GameObject.Find("Debug Checker").GetComponent<DebugChecker>().DebugMode) {

            IP = "172.24.1.1";
            PlayerPrefs.DeleteKey("IPAddress");
        }

        // Assigned after Awake, so any port set earlier through SetPortNumber is overwritten here.
        port = 41970;

        // IPAddress.Parse throws if IP is null or not a valid address, so Awake or the debug
        // branch must have set IP by this point.
        remoteEndPoint = new System.Net.IPEndPoint(System.Net.IPAddress.Parse(IP),
                                                port);
        client = new System.Net.Sockets.UdpClient();

        tcpSender = GetComponent<TCPSender>();
    }

    // called on startup - this is just to tell the controller to connect back
    // so it can obtain our ip address
    void CheckForConnection() {

        int connectPort = 41972;
        System.Net.Sockets.UdpClient connectClient = new System.Net.Sockets.UdpClient();
        System.Net.IPEndPoint RemoteEndPoint = new IPEndPoint(IPAddress.Parse("255.255.255.255"), connectPort);


        // send the message 3 times unless we receive an answer back telling us to stop, 
        // then we just kill the thread.
        try {
            // The controller answers this exact text, so it must match byte for byte on both
            // sides.
            byte[] sendBytes = Encoding.UTF8.GetBytes("Bright Harbor Labs");

            // Sends at most three broadcasts, one second apart, and stops early once the listener
            // sets done.
            for(int i = 0; i < 3; i++) {
                Debug.Log("Sending \"Bright Harbor Labs\"");
                connectClient.Send(sendBytes, sendBytes.Length, RemoteEndPoint);
                Thread.Sleep(1000);

                if(done) {
                    break;
                }
            }
        } catch(Exception e) {
            Debug.Log(e.ToString());
        } finally {
            connectClient.Close();
        }
    }

    // method to get ip address
    // volatile => thread safe
    public string GetIPAddress() {
        return ipAddress;
    }

    // Update is called once per frame
    void Update() {
        // apply the address found by the listener thread here on the main thread
        if(setIPAddress) {
            setIPAddress = false;
            IP = ipAddress;
            // Stops the timeout so it does not broadcast "Kill Thread" after a valid address has
            // arrived.
            StopCoroutine("UDPTimeout");
            Debug.Log("Setting new IPAddress = " + ipAddress);
            PlayerPrefs.SetString("IPAddress", ipAddress); // so when we relaunch, we don't have to wait for UDP broadcast again
            remoteEndPoint = new System.Net.IPEndPoint(System.Net.IPAddress.Parse(IP),
                                        port);
            // TCP traffic must go to the same address, so TCPSender is updated along with the UDP
            // endpoint.
            tcpSender.SetIPAddress(ipAddress);
        }

        // changeScene is never cleared, so this deletes the key and reloads the scene on every
        // frame until the scene change removes this object.
        if(changeScene) {
            PlayerPrefs.DeleteKey("IPAddress");
            UnityEngine.SceneManagement.SceneManager.LoadScene("Wifi Selection Screen");
        }

    }

    // start listening for broadcast, then we can change schemes to actually receiving touchinput
    public void StartBroadcastListener() {
        // Cleared so that a listener started again after an earlier run does not stop at once.
        done = false;
        Thread t = new Thread(ListenForBroadcast);
        t.Start();
        // After 3 seconds the timeout wakes the blocked Receive by sending a message to our own
        // port.
        StartCoroutine("UDPTimeout");
    }

    // just a wrapper class so we can use UnityEngine's thread
    // also just so we don't have to instantiate a thread unless we actually want to receive TCP options
    public void StartListener() {
        // when we suspend the app, also suspends this thread so there would only be one listener thread
        // running unless the player is switching between apps super fast
        Thread t = new Thread(StartActualListener);

        t.Start();
    }

    /// <summary>
    /// Runs on a worker thread. Receive blocks, so the loop can only exit after a packet arrives,
    /// and the done flag alone cannot end it.
    /// </summary>
    void ListenForBroadcast() {

        // create UDPClient for listening
        UdpClient client = null;

        // create Ip end point for UDPClient to listen at
        IPEndPoint ip = new IPEndPoint(IPAddress.Any, listenPort); // listen for any ip address messages

        try {
            // binding fails while the other listener holds the port; that is caught below
            client = new UdpClient(listenPort);
            // keep listening until the controller answers or the timeout tells us to stop
            while(!done) {
                // Listeners should block
                Debug.Log("Waiting for broadcast");

                // receive via the UDPClient instance
                // blocks thread until it actually receives a message
                byte[] bytes = client.Receive(ref ip); // reference is passed in so value of ip can be modified with the remote endpoint
                Debug.Log("Received broadcast from " + ip.ToString() + ":\n " + Encoding.ASCII.GetString(bytes, 0, bytes.Length));
                ipAddress = ip.Address.ToString();

                string strMessage = Encoding.ASCII.GetString(bytes, 0, bytes.Length);


                // Reply from the controller; the sender's address from this packet becomes the
                // controller IP.
                if(strMessage == "Alice and Bob") {
                    // thread is done, kill
                    done = true;
                    setIPAddress = true; // this is a thread safe bool - used for output

                    Debug.Log("Received message \"Alice and Bob\"");
                    break;
                }

                // indicates that we already changed the scene, so we don't want to change it again after the user presses ok.    
                else if(strMessage == "Kill Thread") {
                    done = true;
                    changeScene = true;
                }

                // this is needed if we are receiving the handshake packet after change in schemes
                else {
                    Debug.Log("Message received = " + strMessage);
                }
            }
        } catch(Exception e) {
            Debug.Log(e.ToString());
        } finally {
            if(client != null) {
                client.Close();
            }
        }
    }


    /// <summary>
    /// Binds the same port as ListenForBroadcast, so only one of the two can run at a time; a
    /// second bind throws and the thread ends in the catch block.
    /// </summary>
    public void StartActualListener() {
        // Create a bool to know when to stop this thread. we would only really want to stop it after the app is suspended and we switch schemes
        // if not, the device could falsely recognize touch input and try to connect to the controller when the
        // thread is reactivated.

        bool removeRedundantThreadFlag = false;

        // create UDPClient for listening
        UdpClient client = null;

        // create Ip end point for UDPClient to listen at
        IPEndPoint ip = new IPEndPoint(IPAddress.Any, listenPort); // listen for any ip address messages

        try {
            client = new UdpClient(listenPort);
            // keep listening until the controller sends its handshake
            while(!removeRedundantThreadFlag) {
                // Listeners should block
                Debug.Log("Waiting for broadcast");

                // receive via the UDPClient instance
                // blocks thread until it actually receives a message
                byte[] bytes = client.Receive(ref ip); // reference is passed in so value of ip can be modified with the remote endpoint
                Debug.Log("Received broadcast from " + ip.ToString() + ":\n " + Encoding.ASCII.GetString(bytes, 0, bytes.Length));

                string strMessage = Encoding.ASCII.GetString(bytes, 0, bytes.Length);


                // The first packet carrying this text gives the address, starts the TCP connect and
                // ends the thread. Any other packet is passed over and the loop keeps waiting.
                if(strMessage == "Bright Harbor Labs") {
                    ipAddress = ip.Address.ToString();
                    setIPAddress = true;
                    // This runs on the worker thread, unlike the Update path, which applies the
                    // address on the main thread.
                    tcpSender.SetIPAddress(ipAddress);
                    tcpSender.ResetFailedAttempts();
                    tcpSender.Connect("connected");

                    removeRedundantThreadFlag = true;
                } 
            }
        } catch(Exception e) {
            Debug.Log(e.ToString());
        } finally {
            if(client != null) {
                client.Close();
            }
        }
    }


    /// <summary>
    /// Runs on the main thread. The "Kill Thread" packets go to our own listener port, and five
    /// copies make it more likely that at least one arrives.
    /// </summary>
    private IEnumerator UDPTimeout() {
        yield return new WaitForSeconds(3.0f);
        if(!done) {
            // info for UDP broadcast sending
            UdpClient connectClient = new UdpClient();
            IPEndPoint RemoteEndPoint = new IPEndPoint(IPAddress.Parse("255.255.255.255"), listenPort);


            // send the message 5 times so the broadcast listener stops waiting
            try {
                byte[] sendBytes = Encoding.UTF8.GetBytes("Kill Thread");

                for(int i = 0; i < 5; i++) {
                    connectClient.Send(sendBytes, sendBytes.Length, RemoteEndPoint);
                }
            } catch(Exception e) {
                Debug.Log(e.ToString());
            } finally {
                connectClient.Close();
            }
        }

    }

    // public method to send the number of lights to the controller
    public void SendNumberOfLightsMessage(int numberOfLights) {

        // send the message 30 times so there's less of a chance we miss it
        for(int i = 0; i < 30; i++) {
            try {
                // the 'n' signifies that we are sending the number of lights
                string message = "n&" + numberOfLights;
                byte[] sendBytes = Encoding.UTF8.GetBytes(message);

                client.Send(sendBytes, sendBytes.Length, remoteEndPoint);
            } catch(Exception e) {
                Debug.Log(e.ToString());
            }
        }

    }

    public void SendChaseLightString(Color firstColor, Color secondColor) {

        try {
            // the '2' signifies to the controller that we are sending a chase light string
            string message = "2&" + ((int)(firstColor.r * 255)) + "&" + ((int)(firstColor.g * 255)) + "&" + ((int)(firstColor.b * 255)) + 
                "&" + ((int)(secondColor.r * 255)) + "&" + ((int)(secondColor.g * 255)) + "&" + ((int)(secondColor.b * 255));

            byte[] sendBytes = Encoding.UTF8.GetBytes(message);

            client.Send(sendBytes, sendBytes.Length, remoteEndPoint);
        } catch(Exception e) {
            Debug.Log(e.ToString());
        }
    }

    public void SendCustomLightString(int lightNumber, int red, int green, int blue) {
        try {
            // the '1' signifies to the controller that we are sending a custom light color
            string message = "1&" + lightNumber + "&" + red + "&" + green + "&" + blue;
            byte[] sendBytes = Encoding.UTF8.GetBytes(message);

            client.Send(sendBytes, sendBytes.Length, remoteEndPoint);
        } catch(Exception e) {
            Debug.Log(e.ToString());
        }
    }

    // If the application is suspended, the socket will start throwing exceptions, but the connection
    // is not lost, so just create a new socket
    void OnApplicationFocus(bool hasFocus) {
        if(hasFocus) {
            // The old client is closed and replaced.
            if(client != null) {
                client.Close();
            }
            client = new System.Net.Sockets.UdpClient();
        }
    }

    // string to send to the controller
    public void SendString(int red, int green, int blue) {

        try {
            // Plain "r&g&b" with no type prefix, e.g. 255&0&128.
            string message = red.ToString() + "&" + green.ToString() + "&" + blue.ToString();
            byte[] sendBytes = Encoding.UTF8.GetBytes(message);

            client.Send(sendBytes, sendBytes.Length, remoteEndPoint);
        } catch(Exception e) {
            Debug.Log(e.ToString());
        }
    }

    /// <summary>
    /// Changes only IP; remoteEndPoint keeps the old address until it is rebuilt in Start or
    /// Update.
    /// </summary>
    public void SetIPAddress(string ipAddress) {
        IP = ipAddress;
        Debug.Log("IP = " + IP);
    }

    // Use this method to set the port number for the corresponding controller
    public void SetPortNumber(int port) {
        this.port = port;
        Debug.Log("port = " + port);
    }
}
