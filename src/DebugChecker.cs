/*
 * Keeps a debug flag on an object that survives scene loads, and sets a 200 fps target. The flag
 * starts false; only SetToDebugMode or the setter turns it on.
 */
using UnityEngine;

public class DebugChecker : MonoBehaviour
{
	private bool debugMode;
	
	void Awake()
	{
		Application.targetFrameRate = 200;
		DontDestroyOnLoad(gameObject);
    	PlayerPrefs.DeleteKey("debugMode");
    	if(PlayerPrefs.GetString("debugMode") == "true") {
    		debugMode = true;
    	}
		
	}
	
	void OnDestroy()
	{
		PlayerPrefs.DeleteKey("debugMode");
	}

	public void SetToDebugMode() {
		debugMode = true;
	}

	public bool DebugMode
	{
		get { return debugMode; }
		set { debugMode = value; }
	}            
}
