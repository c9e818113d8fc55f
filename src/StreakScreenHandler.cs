using UnityEngine;

public class StreakScreenHandler : MonoBehaviour {

	private bool screenInstantiated = false;

	//Get a reference to the object that implements the necessary interface
	AlternateCustomScreenInstantiator alternateCustomScreenInstantiator;

	// Use this for initialization
	void Start () {
		alternateCustomScreenInstantiator = GameObject.Find("Screen Instantiator").GetComponent<AlternateCustomScreenInstantiator>();
	}
	
	public void InstantiateScreen() {
		if(screenInstantiated){
			return;
		} else {
			//Set flags in custom screen handler before instantiating
			alternateCustomScreenInstantiator.SetAsStreakingScreen();
			alternateCustomScreenInstantiator.InstantiateScreen();
			screenInstantiated = true;
		}
	}

	public void GetRidOfScreen() {
		//Only need to destroy things that are not in the Alternate Custom Screens link pattern
		screenInstantiated = false;
	}

	public bool ScreenInstantiated() {
		return screenInstantiated;
	}
}
