/*
 * Tags a timer banner with the saved timer number it shows.
 */
using UnityEngine;

public class TimerBannerIdentification : MonoBehaviour {

	private int timerNumber;

	//Getter and Setter
	public int TimerNumber {
		get {return timerNumber;}
		set {timerNumber = value;}
	}
}
