using UnityEngine;

/// <summary>
/// Holds the name of the current screen; it stays null until SetCurrentScreen is called.
/// </summary>
public class ScreenInstantiatorController : MonoBehaviour {

	private string currentScreen;

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	public string GetCurrentScreen() {
		return currentScreen;
	}

	public void SetCurrentScreen(string currentScreen) {
		this.currentScreen = currentScreen;
	}
}
