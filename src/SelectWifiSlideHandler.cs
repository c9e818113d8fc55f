using UnityEngine;
using System.Collections;

/// <summary>
/// Screens shown while the controller moves from the home network to its own. The changing-wifi
/// text stays up while "pifi" is sent; once the controller acknowledges, a countdown gives it (and
/// the user, who must join the controller's wifi) time to switch, then the app connects to the
/// controller at its own address through ChangeWifiTCP. ChangeWifiTCP calls back here when a
/// command fails: instructions if "pifi" never got through, the failed screen otherwise.
/// Every screen slides in from x = -10 and out to x = 10 with CustomLEDController.
/// Not DontDestroyOnLoad: ChangeWifiTCP, its caller, does not survive a scene load either, so the
/// "Bluetooth Scene" brings its own "Slide Handler".
/// </summary>
public class SelectWifiSlideHandler : MonoBehaviour {

	[SerializeField]
	private GameObject changingWifiText, countdownText, connectingText, changeWifiInstructions, connectionFailedScreen;
	private GameObject instantiatedChangingWifiText, instantiatedCountdownText, instantiatedConnectingText;
	private bool wifiTextInstantiated, countingDown;
	private int switchSeconds = 30;

	public void InstantiateChangingWifiText() {
		// A second press while the text is up reuses it.
		if (wifiTextInstantiated)
			return;

		wifiTextInstantiated = true;
		instantiatedChangingWifiText = Instantiate(changingWifiText, new Vector3(-10f, 0f, -5f), Quaternion.identity);
		instantiatedChangingWifiText.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);
	}

	/// <summary>
	/// The controller acknowledged "pifi" and is switching to its own network.
	/// </summary>
	public void StartWifiSwitchCountdown() {
		if (countingDown)
			return;

		countingDown = true;
		StartCoroutine("WifiSwitchCountdown");
	}

	public bool WifiTextInstantiated() {
		return wifiTextInstantiated;
	}

	public void SetScreensInstantiatedToFalse() {
		wifiTextInstantiated = false;
	}

	/// <summary>
	/// Removes the changing-wifi text and the countdown under it.
	/// </summary>
	public void GetRidOfChangingWifiText() {
		if (instantiatedChangingWifiText != null) {
			instantiatedChangingWifiText.GetComponent<CustomLEDController>().Destroy(10f, 5f);
			instantiatedChangingWifiText = null;
		}
		if (instantiatedCountdownText != null) {
			instantiatedCountdownText.GetComponent<CustomLEDController>().Destroy(10f, 5f);
			instantiatedCountdownText = null;
		}
	}

	/// <summary>
	/// "pifi" did not reach the controller: tells the user how to change its wifi by hand.
	/// </summary>
	public void ChangeWifiInstructions() {
		GameObject temp = Instantiate(changeWifiInstructions, new Vector3(-10f, 0f, -5f), Quaternion.identity);
		temp.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);
	}

	public void GetRidOfConnectingText() {
		if (instantiatedConnectingText != null) {
			instantiatedConnectingText.GetComponent<CustomLEDController>().Destroy(10f, 5f);
			instantiatedConnectingText = null;
		}
	}

	/// <summary>
	/// The controller could not be reached on its own network, e.g. the phone is not on its wifi.
	/// </summary>
	public void InstantiateConnectionFailedScreen() {
		// Undoes the skip of discovery set up for a successful switch.
		PlayerPrefs.DeleteKey("Connected");
		GameObject temp = Instantiate(connectionFailedScreen, new Vector3(-10f, 0f, -5f), Quaternion.identity);
		temp.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);
	}

	IEnumerator WifiSwitchCountdown() {
		instantiatedCountdownText = Instantiate(countdownText, new Vector3(-10f, -1f, -5f), Quaternion.identity);
		instantiatedCountdownText.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);

		for (int secondsLeft = switchSeconds; secondsLeft > 0; secondsLeft--) {
			if (instantiatedCountdownText != null)
				instantiatedCountdownText.GetComponent<TextMesh>().text = "" + secondsLeft;
			yield return new WaitForSeconds(1f);
		}
		countingDown = false;

		SetScreensInstantiatedToFalse();
		GetRidOfChangingWifiText();

		instantiatedConnectingText = Instantiate(connectingText, new Vector3(-10f, 0f, -5f), Quaternion.identity);
		instantiatedConnectingText.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);

		// The controller is now at its own address. "Connected" lets the Connected Scene skip
		// discovery, as WifiConnector does, since the controller only answers that on the home
		// network; "Connection Good" makes ChangeWifiTCP load the Connected Scene.
		PlayerPrefs.SetString("IPAddress", "172.24.1.1");
		PlayerPrefs.SetString("Connected", "true");
		ChangeWifiTCP changeWifiTCP = GameObject.Find("ChangeWifiTCP").GetComponent<ChangeWifiTCP>();
		changeWifiTCP.SetIPAddress("172.24.1.1");
		changeWifiTCP.Connect("connected");
	}
}
