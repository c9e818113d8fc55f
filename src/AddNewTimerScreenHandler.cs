using UnityEngine;

/// <summary>
/// Builds the add-timer screen by sliding elements in from the left and parks them off to the right
/// when hidden, so a hidden screen can be shown again without rebuilding.
/// </summary>
public class AddNewTimerScreenHandler : MonoBehaviour {

	[SerializeField]
	private GameObject setTimeObject;

	[SerializeField]
	private GameObject setTimeText;

	[SerializeField]
	private GameObject endTimeText;

	[SerializeField]
	private GameObject setTimeTimer;

	[SerializeField]
	private GameObject endTimeTimer;

	[SerializeField]
	private GameObject daysOfTheWeek;

	[SerializeField]
	private GameObject choosePatternButton;

	[SerializeField]
	private GameObject saveTimerButton;

	[SerializeField]
	private GameObject cancelTimerButton;

	private GameObject instantiatedSetTimeObject;

	private GameObject instantiatedSetTimeText;

	private GameObject instantiatedEndTimeObject;

	private GameObject instantiatedEndTimeText;

	private GameObject instantiatedDaysOfTheWeek;

	private GameObject instantiatedChoosePatternButton;

	private GameObject instantiatedSaveTimerButton;

	private GameObject instantiatedCancelTimerButton;

	private bool screenInstantiated;

	private bool screenHidden;

	private string patternString;

	private string patternName;

	private int totalTimerNumber;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	/// <summary>
	/// Null here means no pattern has been chosen yet, and InstantiateScreen uses that to decide
	/// whether save and cancel buttons appear.
	/// </summary>
	public string PatternString {

		get{
			
			Debug.Log ("patternString = " + patternString);
			return patternString;

		}
		set{

			patternString = value;
			Debug.Log ("Pattern String = " + patternString);
		}

	}

	public string PatternName {

		get{
			
			return patternName;
			
		}
		set{
			
			patternName = value;

		}
		
	}

	public int TotalTimerNumber{
		get{
			return totalTimerNumber;
		}
		set{
			totalTimerNumber = value;
		}
	}

	public bool ScreenInstantiated{
		get {
			return screenInstantiated;
		}
		set {
			screenInstantiated = value;
		}
	}

	/// <summary>
	/// Safe to call repeatedly; it does nothing while the screen is already shown.
	/// </summary>
	public void InstantiateScreen()
	{
		// if the screen has already been instantiated, don't do anything
		if (screenInstantiated)
			return;

		// Level up the save timer button
		GameObject.Find ("Save Button").GetComponent<VerticalSlide> ().SetTargetY (7);

		// if the timers are not hidden from view, make new game objects
		if (!screenHidden) {

			// Start x values of -10, -20, -30, -40, -50 and -60 give each element a longer path to
			// x target, so they arrive one after another.
			instantiatedSetTimeObject = Instantiate (setTimeTimer, new Vector3 (-10, 2.52f, 0f), Quaternion.identity);
			instantiatedSetTimeObject.GetComponent<CustomLEDController> ().SetTargetX (1.11f, 10);

			instantiatedEndTimeObject = Instantiate (endTimeTimer, new Vector3 (-20, .74f, 0f), Quaternion.identity);
			instantiatedEndTimeObject.GetComponent<CustomLEDController> ().SetTargetX (.905f, 10);

			instantiatedDaysOfTheWeek = Instantiate (daysOfTheWeek, new Vector3 (-30, 0.88f, -26.49023f), Quaternion.identity);
			instantiatedDaysOfTheWeek.GetComponent<CustomLEDController> ().SetTargetX (-1.308436f, 10);

			// if there is no pattern, we want the default "choose pattern" button spot
			if (patternString == null) {

				instantiatedChoosePatternButton = Instantiate (choosePatternButton, new Vector3 (-40, -3.12f, 0f), Quaternion.identity);
				instantiatedChoosePatternButton.GetComponent<CustomLEDController> ().SetTargetX (0, 10);

			} else { // if there is a pattern chosen, we want to level up the "choose pattern" button and add save & cancel buttons

				// With a pattern chosen, the choose button sits at -2.62 instead of -3.12 to leave
				// room for save and cancel below it.
				instantiatedChoosePatternButton = Instantiate (choosePatternButton, new Vector3 (-40, -2.62f, 0f), Quaternion.identity);
				instantiatedChoosePatternButton.GetComponent<CustomLEDController> ().SetTargetX (0, 10);

				instantiatedSaveTimerButton = Instantiate (saveTimerButton, new Vector3 (-50, -3.394f, 0f), Quaternion.identity);
				instantiatedSaveTimerButton.GetComponent<CustomLEDController> ().SetTargetX (0, 10);

				instantiatedCancelTimerButton = Instantiate (cancelTimerButton, new Vector3 (-60, -4.157f, 0f), Quaternion.identity);
				instantiatedCancelTimerButton.GetComponent<CustomLEDController> ().SetTargetX (0, 10);

			}


		} else { // if the screen has been hidden, we want to bring it back onto the screen by slide the  existing elements back into view


			// The hidden path reuses the objects made the first time; calling this with
			// screenHidden set before any first build would hit null references.
			instantiatedSetTimeObject.GetComponent<CustomLEDController> ().SetTargetX (1.11f, 10);
			instantiatedEndTimeObject.GetComponent<CustomLEDController> ().SetTargetX (.905f, 10);
			instantiatedDaysOfTheWeek.GetComponent<CustomLEDController> ().SetTargetX (-1.308436f, 10);

			// if there is no pattern, we want the default "choose pattern" button spot
			if (patternString == null) {

				instantiatedChoosePatternButton.GetComponent<CustomLEDController> ().SetTargetX (0, 10);

			} else { // if there is a pattern chosen, we want to level up the "choose pattern" button and add save & cancel buttons

				// Moves straight to the raised position, at -2.63 here against -2.62 on first
				// build, before sliding back in.
				instantiatedChoosePatternButton.transform.position = new Vector3 (instantiatedChoosePatternButton.transform.position.x, -2.63f, instantiatedChoosePatternButton.transform.position.z);

				instantiatedChoosePatternButton.GetComponent<CustomLEDController> ().SetTargetX (0, 10);

				// if the save timer button has been removed, instantiate it
				if (instantiatedSaveTimerButton == null) {

					instantiatedSaveTimerButton = Instantiate (saveTimerButton, new Vector3 (-50, -3.394f, 0f), Quaternion.identity);

				}

				instantiatedSaveTimerButton.GetComponent<CustomLEDController> ().SetTargetX (0, 10);



				// if the cancel timer button has been removed, instantiate it
				if (instantiatedCancelTimerButton == null) {

					instantiatedCancelTimerButton = Instantiate (cancelTimerButton, new Vector3 (-60, -4.157f, 0f), Quaternion.identity);

				}

				instantiatedCancelTimerButton.GetComponent<CustomLEDController> ().SetTargetX (0, 10);
					
			}

		}

		// Both flags are reset here so a later HideScreen is allowed and the next show takes the
		// reuse path.
		screenHidden = false;
		screenInstantiated = true;

	}

	/// <summary>
	/// Slides everything to x 10 but keeps the objects; screenHidden stays true so the next
	/// InstantiateScreen reuses them.
	/// </summary>
	public void HideScreen()
	{	

		// if the screen does not exist, don't hide it
		if (!screenInstantiated)
			return;
		
		// control's flags
		screenHidden = true;

		// slide timer object offscreen
		instantiatedSetTimeObject.GetComponent<CustomLEDController> ().SetTargetX (10, 5);
		
		// slide end time text offscreen
		instantiatedEndTimeObject.GetComponent<CustomLEDController> ().SetTargetX (10, 5);
			
		// slide day buttons offscreen
		instantiatedDaysOfTheWeek.GetComponent<CustomLEDController> ().SetTargetX (10, 5);

		// Slide the choose pattern button off screen
		instantiatedChoosePatternButton.GetComponent<CustomLEDController> ().SetTargetX (10, 5);

		// If there is a pattern, we want to slide the save and cancel buttons to the off screen
		if (instantiatedSaveTimerButton != null) {

			instantiatedSaveTimerButton.GetComponent<CustomLEDController> ().SetTargetX (10, 5);
			instantiatedCancelTimerButton.GetComponent<CustomLEDController> ().SetTargetX (10, 5);

		}

		screenInstantiated = false;
	}

	/// <summary>
	/// Unlike HideScreen this leaves screenHidden untouched, so if it was set, the next
	/// InstantiateScreen would try to reuse destroyed objects.
	/// </summary>
	public void GetRidOfScreen()
	{
		// if the screen does not exist, don't hide it
		if (!screenInstantiated)
			return;

		// slide timer object offscreen
		instantiatedSetTimeObject.GetComponent<CustomLEDController> ().Destroy (10, 5);

		// slide end time text offscreen
		instantiatedEndTimeObject.GetComponent<CustomLEDController> ().Destroy (10, 5);

		// slide day buttons offscreen
		instantiatedDaysOfTheWeek.GetComponent<CustomLEDController> ().Destroy (10, 5);

		// Slide the choose pattern button off screen
		instantiatedChoosePatternButton.GetComponent<CustomLEDController> ().Destroy (10, 5);

		// If there is a pattern, we want to slide the save and cancel buttons to the off screen
		if (instantiatedSaveTimerButton != null) {

			instantiatedSaveTimerButton.GetComponent<CustomLEDController> ().Destroy (10, 5);
			instantiatedCancelTimerButton.GetComponent<CustomLEDController> ().Destroy (10, 5);

		}

		screenInstantiated = false;

	}

}
