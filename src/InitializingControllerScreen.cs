/*
 * Plays an initialization sequence when the "ResetSequence" key exists at start. The title and
 * text slide in from the left to x = 0, the colour controls slide out to x = 10, and a 56-second
 * timer starts. When the timer ends, the key is deleted, the texts are dismissed, the controls
 * slide back, and NumberOfLightsScreenHandler changes screen. Because the key is deleted only
 * then, leaving earlier replays the sequence on the next start.
 */
using UnityEngine;
using System;

public class InitializingControllerScreen : MonoBehaviour {

  [SerializeField] GameObject initializationTitle;
  [SerializeField] GameObject initializationText;

  GameObject instantiatedTitle;
  GameObject instantiatedText;

  DateTime startTime;
  bool timerStarted;

	// Use this for initialization
	void Start () {

    // Only the key's presence matters; its value is never read.
    if(PlayerPrefs.HasKey("ResetSequence")) {
      instantiatedTitle = Instantiate(initializationTitle, new Vector3(-10, 1.35f, 0), Quaternion.identity);
      instantiatedTitle.GetComponent<CustomLEDController>().SetTargetX(0, 10);
      instantiatedText = Instantiate(initializationText, new Vector3(-15, 0.35f, 0), Quaternion.identity);
      instantiatedText.GetComponent<CustomLEDController>().SetTargetX(0, 10);

      GameObject.Find("Color Wheel").GetComponent<CustomLEDController>().SetTargetX(10, 10);
      GameObject.Find("Brightness Slider").GetComponent<CustomLEDController>().SetTargetX(10, 10);
      GameObject.Find("Brightness Slider Dot").GetComponent<CustomLEDController>().SetTargetX(10, 10);
      GameObject.Find("Selector Circle").GetComponent<CustomLEDController>().SetTargetX(10, 10);

      GetRidOfInitializationText();
    }
		
	}
	
	// Update is called once per frame
	void Update () {
		if(timerStarted) {
      // Fires once 56 seconds have passed, however late the first frame after that comes.
      if(DateTime.Now.Subtract(startTime).TotalSeconds >= 56) {
        timerStarted = false;

        PlayerPrefs.DeleteKey("ResetSequence");

        instantiatedTitle.GetComponent<CustomLEDController>().Destroy(10f, 5);
        instantiatedText.GetComponent<CustomLEDController>().Destroy(10f, 5);

        GameObject.Find("Color Wheel").GetComponent<CustomLEDController>().SetTargetX(0, 10f);
        GameObject.Find("Brightness Slider").GetComponent<CustomLEDController>().SetTargetX(0, 10f);
        // The dot returns to x = 2.5, the right end of the brightness slider's clamp range.
        GameObject.Find("Brightness Slider Dot").GetComponent<CustomLEDController>().SetTargetX(2.5f, 10f);
        GameObject.Find("Selector Circle").GetComponent<CustomLEDController>().SetTargetX(0, 10f);

        GameObject.Find("Screen Instantiator").GetComponent<NumberOfLightsScreenHandler>().ChangeNumberOfLightsScreen();
      }
    }
	}

  /// <summary>
  /// Calling this again restarts the 56-second countdown from now.
  /// </summary>
  public void GetRidOfInitializationText() {
    startTime = DateTime.Now;
    timerStarted = true;
  }
}
