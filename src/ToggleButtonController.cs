using UnityEngine;

public class ToggleButtonController : MonoBehaviour {

	/// <summary>
	/// Whether the switch is on; ToggleTouchHandler reads it to pick the message, then flips it.
	/// </summary>
	private bool toggleOn;

	//Getter and Setter
	public bool ToggleOn {
		get {return toggleOn;}
		set {toggleOn = value;}
	}
}
