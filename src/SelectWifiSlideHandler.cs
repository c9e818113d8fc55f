using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

/// <summary>
/// Screens shown while the controller moves from the home network to its own. The changing-wifi
/// text stays up while "pifi" is sent; once the controller acknowledges, a countdown under it shows
/// the time the controller takes to switch. ChangeWifiTCP calls back here when a command gets no
/// answer: instructions while the changing-wifi text is up, the failed screen otherwise.
/// Every screen slides in from x = -10 and out to x = 10 with CustomLEDController.
/// Not DontDestroyOnLoad: ChangeWifiTCP, its caller, does not survive a scene load either, so the
/// "Bluetooth Scene" brings its own "Slide Handler".
/// </summary>
public class SelectWifiSlideHandler : MonoBehaviour {

	[SerializeField]
	private GameObject changingWifiText, countdownText, changeWifiInstructions, connectionFailedScreen;
	private GameObject instantiatedChangingWifiText, instantiatedCountdownText;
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

	/// <summary>
	/// Nothing in the app shows a connecting text, so there is nothing to take away.
	/// </summary>
	public void GetRidOfConnectingText() {
	}

	/// <summary>
	/// The controller could not be reached on its own network, e.g. the phone is not on its wifi.
	/// </summary>
	public void InstantiateConnectionFailedScreen() {
		GameObject temp = Instantiate(connectionFailedScreen, new Vector3(-10f, 0f, -5f), Quaternion.identity);
		temp.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);
	}

	IEnumerator WifiSwitchCountdown() {
		instantiatedCountdownText = Instantiate(countdownText, new Vector3(-10f, -1f, -5f), Quaternion.identity);
		instantiatedCountdownText.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);

		for (int secondsLeft = switchSeconds; secondsLeft >= 0; secondsLeft--) {
			if (instantiatedCountdownText != null)
				instantiatedCountdownText.GetComponent<TextMesh>().text = "" + secondsLeft;
			yield return new WaitForSeconds(1f);
		}
		countingDown = false;
		// The controller is on its own network now: the app starts over and looks for it again.
		SceneManager.LoadScene("Connected Scene");
	}
}
