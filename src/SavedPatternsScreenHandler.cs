/*
 * Builds a vertically scrolling list of saved LED patterns read from PlayerPrefs, and handles its
 * dragging, momentum, edge fading and row deletion. InstantiateScreen turns each active slot into
 * one inner list of patternList: a text object, which carries a background child and a delete X,
 * followed by that slot's LED sprites. Rows are stacked 1.2 units apart, counting down from y
 * 4.054084. Update routes mouse input: a press records the pointer's world y, a drag moves every
 * row by that frame's change in y, and after release the last change decays as momentum unless
 * CorrectListObjectPosition is pulling the list back inside its bounds. firstInList,
 * lastElementInList and lastElementPosition hold those bounds and are rebuilt after
 * DeleteSavedPattern, which slides lower rows up. GetRidOfScreen animates everything out and
 * resets the state so InstantiateScreen can run again.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SavedPatternsScreenHandler : MonoBehaviour {
	/// <summary>
	/// Prefabs assigned in the Inspector. InstantiateScreen clones spotlight, textMesh,
	/// textBackground, deleteX, led and noSavedPatternsText, and GetPatternTextFromString returns
	/// the five pattern-name texts.
	/// </summary>
	[SerializeField]
	private GameObject text;
	[SerializeField]
	private GameObject boxCollider;
	[SerializeField]
	private GameObject borderLine;
	[SerializeField]
	private GameObject noSavedPatternsText;
	[SerializeField]
	private GameObject homeText;
	[SerializeField]
	private GameObject customText;
	[SerializeField]
	private GameObject chaseText;
	[SerializeField]
	private GameObject marchText;
	[SerializeField]
	private GameObject streakText;
	[SerializeField]
	private GameObject led;
	[SerializeField]
	private GameObject spotlight;
	[SerializeField]
	private GameObject textBackground;
	[SerializeField]
	private GameObject movementObject;
	[SerializeField]
	private GameObject deleteX;
	[SerializeField]
	private GameObject textMesh;
	private GameObject instantiatedText, instantiatedBoxCollider, instantiatedBorderLine, instantiatedNoSavedPatternsText, instantiatedPatternText;
	private GameObject instantiatedSpotlight, instantiatedTextBackground, lastElementInList, instantiatedMovementObject, firstInList, instantiatedDeleteX, customInstantiatedPatternText;
	private bool screenInstantiated, activePatternInList;
	private bool setSendTransformMessages, pauseMovement, move, movementStarted, choosePatternForTimer;
	/// <summary>
	/// One inner list per shown row: the pattern text at index 0, then its LEDs in left-to-right
	/// order. DeleteSavedPattern destroys a row's objects but leaves its list in place, so the row
	/// indices handed out at build time stay valid and the null checks skip the destroyed entries.
	/// </summary>
	private List<List<GameObject>> patternList;
	/// <summary>
	/// Only lastElementInListIndex starts at -1, so the first row's increment in InstantiateScreen
	/// makes it 0, the index of that row.
	/// </summary>
	private int firstElementInList, totalMoveNumber, checkInTotal, patternCount, lastElementInListIndex = -1;
	private float lastElementPosition, movementDistance, currentY, lastY, slowDownDistance;
	// Use this for initialization
	void Start () {
		// Starts with an empty list so the methods that walk patternList do nothing before a
		// screen is built.
		patternList = new List<List<GameObject>>();
	}
	
	// Update is called once per frame
	void Update () {
		// Input is ignored until InstantiateScreen has run, and again after GetRidOfScreen.
		if(screenInstantiated) {
			if(Input.GetMouseButtonDown(0)){
				CheckTouch1(Input.mousePosition);
			}
			else if(Input.GetMouseButton(0)){
				CheckTouch2(Input.mousePosition);
			}
			else if(Input.GetMouseButtonUp(0)){
				CheckTouch3(Input.mousePosition);
			}
			else if(movementStarted) {
				// Momentum only runs in frames with no button activity. A frame that pulls the
				// list back in bounds skips the momentum step.
				if(!CorrectListObjectPosition(firstInList)) {
					// The carried speed shrinks geometrically. For example, 0.2 becomes 0.19 and
					// then 0.1805, and after 20 frames it is about 0.36 of its starting value.
					slowDownDistance *= 0.95f;
					SendMoveCommands(slowDownDistance);
				}
				CorrectColor();
			}
		}
	}
	
	private void CheckTouch1(Vector3 pos) {
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		// Both are set to the press point, so the first drag frame measures its change from there.
		currentY = wp.y;
		lastY = wp.y;
	}

	private void CheckTouch2(Vector3 pos) {
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);
		currentY = wp.y;
		// The change in world y since the last frame moves every row, so the list follows the
		// finger one to one.
		SendMoveCommands(currentY - lastY);
		// Kept as the starting momentum that Update decays once the button is released.
		slowDownDistance = currentY - lastY;
		lastY = currentY;
	}

	public bool ChoosePatternForTimer {
		get {
			return choosePatternForTimer;
		} set {
			choosePatternForTimer = value;
		}
	}

	private void SendMoveCommands(float transformDistance) {
		movementDistance = transformDistance;
		// Setting this lets Update run bounds correction and momentum after release.
		movementStarted = true;
		foreach(List<GameObject> list in patternList) {
			foreach(GameObject go in list) {
				if(go != null) {
					go.transform.Translate(new Vector3(0, transformDistance, 0));
					// Beyond 4.054084 units from centre, above or below, alpha drops by the
					// overshoot. At y 4.554084 the overshoot is 0.5, giving alpha 0.5. Inside that
					// band alpha is not restored here; CorrectColor does that.
					if(Mathf.Abs(go.transform.position.y) > 4.054084f) {
						float distanceFromOut;
						Color tempColor;
						if(go.transform.childCount > 0) {
							// A child is faded by its own y, so a child slightly offset from its
							// parent fades by a slightly different amount.
							distanceFromOut = Mathf.Abs(go.transform.GetChild(0).transform.position.y) - 4.054084f;
							SpriteRenderer sp = go.transform.GetChild(0).GetComponent<SpriteRenderer>();
							tempColor = sp.color; 
							sp.color = new Color(tempColor.r, tempColor.g, tempColor.b, 1f - distanceFromOut);
						}
						
						TextMesh tm = go.GetComponent<TextMesh>();
						if(tm != null) {
							distanceFromOut = Mathf.Abs(go.transform.position.y) - 4.054084f;
							tempColor = tm.color;
							tm.color = new Color(tempColor.r, tempColor.g, tempColor.b, 1f - distanceFromOut);
						} else {
							// Objects without a TextMesh are treated as sprites, as LEDs are.
							distanceFromOut = Mathf.Abs(go.transform.position.y) - 4.054084f;
							SpriteRenderer sp = go.GetComponent<SpriteRenderer>();
							tempColor = sp.color;
							sp.color = new Color(tempColor.r, tempColor.g, tempColor.b, 1f - distanceFromOut);
						}
					}
				}
			}
		}
	}

	private void ResetFirstAndLastObject() {
		bool firstFound = false;
		firstInList = null;
		foreach(List<GameObject> list in patternList) {
			if(list != null) {
				foreach(GameObject go in list) {
					// Only objects still tagged "Active" whose first child has this exact name
					// qualify. The first match becomes the top bound object and the last match the
					// bottom one, so rows tagged "Deactive" by deletion drop out.
					if(!firstFound && go != null && go.tag == "Active" && go.transform.GetChild(0) != null && go.transform.GetChild(0).name == "Border Line 1(Clone)") {
						firstFound = true;
						firstInList = go;
						lastElementInList = go;
					}
					else if(go != null && go.tag == "Active" && go.transform.GetChild(0) != null && go.transform.GetChild(0).name == "Border Line 1(Clone)") {
						lastElementInList = go;
					}
				}
			}
		}
		CorrectColor();
	}

	public void DeactivatePattern(string name) {
		// name is the saved slot number that names a row's text. Inactive slots have no row, so the
		// row is found by that name rather than taken as a list index.
		foreach(GameObject go in patternList.Find(list => list[0] != null && list[0].name == name)) {
			// Only tags change here; nothing is moved or destroyed. ResetFirstAndLastObject skips
			// these objects once they are tagged.
			if(go != null) {
				go.tag = "Deactive";
				if(go.transform.childCount > 0) {
					for(int i = 0; i < go.transform.childCount; i++) {
						// Only direct children are retagged.
						go.transform.GetChild(i).tag = "Deactive";
					}
				}
			}
		}
	}

	private void SlowPatternsDown(float tempDistance) {
		foreach(List<GameObject> list in patternList) {
			if(list != null) {
				foreach(GameObject go in list) {
					// Moves every object of every row by tempDistance and reruns CorrectColor
					// after each move, so the fading follows the new positions.
					go.transform.Translate(new Vector3(0, tempDistance, 0));
					if(go.transform.GetChild(0) != null) {
						go.transform.GetChild(0).transform.TransformDirection(new Vector3(0, tempDistance, 0));
					}
					CorrectColor();
				}
			}
		}
	}
	
	public void FinishedMovingCheckIn() {
		checkInTotal--;
		// With, say, three sliding objects, the count goes 3, 2, 1, 0. At 0, Update resumes bounds
		// correction and momentum.
		if(checkInTotal == 0) {
			movementStarted = true;
		}
	}


	private void CheckTouch3(Vector3 pos) {
		// Release changes nothing here. The last drag change left in slowDownDistance becomes the
		// momentum that Update applies in later frames.
		Vector3 wp = Camera.main.ScreenToWorldPoint(pos);

	}
	
	public void DecreaseTotalMoveNumber() {
		// Raised once per sliding object in DeleteSavedPattern, so this counts down as the slides
		// finish.
		totalMoveNumber--;
		Debug.Log("totalMoveNumber = " + totalMoveNumber);
	}

	public void InstantiateScreen() {
		// Guards against building a second copy of the rows over the first.
		if(screenInstantiated) {
			return;
		}
		int tempListIndex = 0;
		GetComponent<ScreenManager>().GetRidOfScreens();
		GetComponent<ScreenManager>().HideColorWheelAndSlider();
		// Moves the save button to y 7 while the list is shown.
		GameObject.Find("Save Button").GetComponent<VerticalSlide>().SetTargetY(7f);
		patternList = new List<List<GameObject>>();
		instantiatedSpotlight = Instantiate(spotlight);
		// Reset so the first active slot found below becomes the top of the list.
		activePatternInList = false;
		//inactive patterns don't get accounted for
		for(int i = 0; i < PlayerPrefs.GetInt("savedPatternNumber"); i++) {
			// Only slots whose Active string is exactly "true" get a row; others are skipped
			// without taking a row position.
			if(PlayerPrefs.GetString("savedPattern" + i + "Active") == "true") {
				if(!activePatternInList) {
					setSendTransformMessages = true;
					activePatternInList = true;
					firstElementInList = i;
				}
				List<GameObject> cList = new List<GameObject>(), subCList = new List<GameObject>();
				// Each row starts off screen at x -10 and 1.2 units below the previous row. For
				// example, the third row (patternCount 2) has its text at y 1.654084.
				instantiatedPatternText = Instantiate(textMesh, new Vector3(-10f, 4.054084f - 1.2f * patternCount, 0), Quaternion.identity);
				// The slot number becomes the object's name; DeactivatePattern finds rows by this
				// name.
				instantiatedPatternText.name = string.Empty + i;
				instantiatedPatternText.tag = "Active";
				//If saved name is returning null or empty, it's a premade pattern, and the pattern name is equal to the type
				if(PlayerPrefs.GetString("savedPattern" + i + "Name") == null || PlayerPrefs.GetString("savedPattern" + i + "Name") == string.Empty) {
					instantiatedPatternText.GetComponent<TextMesh>().text = PlayerPrefs.GetString("savedPattern" + i + "Type");
				} else {
					instantiatedPatternText.GetComponent<TextMesh>().text = PlayerPrefs.GetString("savedPattern" + i + "Name");
				}

				// Placed just below and behind the text and parented to it, so it moves with the
				// text.
				instantiatedTextBackground = Instantiate(textBackground, new Vector3(instantiatedPatternText.transform.position.x, instantiatedPatternText.transform.position.y - 0.01f, instantiatedPatternText.transform.position.z + 0.01f), Quaternion.identity);
				instantiatedTextBackground.transform.parent = instantiatedPatternText.transform;
				instantiatedTextBackground.tag = "Active";
				// The row's index in patternList, which DarkenListObjects and LightenListObject
				// take.
				instantiatedTextBackground.GetComponent<SavedPatternTouchHandler>().ListIndex = patternCount;

				// Adding the background's starting x puts the X, once the row has moved in to x 0
				// and carried its children with it, at 95 percent of the screen width, one unit
				// nearer the camera.
				Vector3 deleteXPos = new Vector3((instantiatedTextBackground.transform.position.x + Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * 0.95f, 0, 0)).x), instantiatedTextBackground.transform.position.y, instantiatedTextBackground.transform.position.z - 1);
				instantiatedDeleteX = Instantiate(deleteX, deleteXPos, Quaternion.identity);
				instantiatedDeleteX.transform.parent = instantiatedTextBackground.transform;
				instantiatedDeleteX.GetComponent<DeleteXTouchHandler>().ListIndex = patternCount;
				// Only the first active row becomes firstInList, which is the object the top bound
				// is checked against.
				if(setSendTransformMessages) {
					firstInList = instantiatedTextBackground;
					setSendTransformMessages = false;
					instantiatedTextBackground.GetComponent<SavedPatternTouchHandler>().SendTransformMessage();
				}

				// The text goes in first so list[0] is always the text, which DeactivatePattern
				// relies on.
				cList.Add(instantiatedPatternText);
				for(int j = 0; j < PlayerPrefs.GetInt("savedPattern" + i + "Length"); j++) {
					string buffer = PlayerPrefs.GetString("savedPattern" + i + "LED" + j + "Color");
					string[] splitString = buffer.Split('&');
					// The colour comes from the three stored float channels, and both the LED and
					// its first child are tinted with it.
					float tempRed = PlayerPrefs.GetFloat("savedPattern" + i + "LED" + j + "Red");
					float tempGreen = PlayerPrefs.GetFloat("savedPattern" + i + "LED" + j + "Green");
					float tempBlue = PlayerPrefs.GetFloat("savedPattern" + i + "LED" + j + "Blue");
					// LEDs sit 0.58 units below their row's text.
					subCList.Add(Instantiate(led, new Vector3(-10f, 3.474083f - 1.2f * patternCount, 0), Quaternion.identity));
					subCList[j].GetComponent<SpriteRenderer>().color = new Color(tempRed, tempGreen, tempBlue);
					subCList[j].transform.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(tempRed, tempGreen, tempBlue);
					subCList[j].tag = "Active";
				}
				// Spacing LEDs 1 unit apart around x 0. Four LEDs start at -0.5 - 1 = -1.5, giving
				// -1.5, -0.5, 0.5, 1.5. Three start at -1, giving -1, 0, 1.
				float tempDistanceCounter = 0;
				//subCList[0] is left of subCList[1], go left until you get to 0, and then skip 0, and goback to right
				if(subCList.Count % 2 == 0) {
					//generates the correct starting position for 2/4/6
					tempDistanceCounter = -0.5f - (subCList.Count / 2 - 1);
				} else {
					//generates the correct starting position for 1/3/5/7
					tempDistanceCounter = ((subCList.Count - 1) / 2) * -1f;
				}
				for(int j = 0; j < subCList.Count; j++) {
					subCList[j].GetComponent<CustomLEDController>().SetTargetX(tempDistanceCounter, 10f);
					cList.Add(subCList[j]);
					tempDistanceCounter += 1f;
				}
				// The text and the LEDs all slide in from x -10 to their targets.
				instantiatedPatternText.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);
				patternList.Add(cList);
				// Tracks the index of the row just added, which the block below reads.
				lastElementInListIndex += 1;
				patternCount += 1;
				tempListIndex++;
			}
			// Runs after every slot, active or not, so the values always come from the newest row.
			// lastElementPosition records where the bottom row rests with the list at the top.
			if(patternList.Count > 0) {
				foreach(GameObject tempGO in patternList[lastElementInListIndex]) {
					if(tempGO != null) {
						if(tempGO.transform.childCount > 0) {
							if(tempGO.transform.GetChild(0).name == "Border Line 1(Clone)") {
								lastElementPosition = tempGO.transform.position.y;
								lastElementInList = tempGO;
							}
						}
					}
				}
			}
		}

		// With no active slots, a placeholder message slides in at the centre instead.
		if(!activePatternInList) {
			instantiatedNoSavedPatternsText = Instantiate(noSavedPatternsText, new Vector3(-10f, 0, 0), Quaternion.identity);
			instantiatedNoSavedPatternsText.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);
		}
		screenInstantiated = true;
	}

	public void GetRidOfScreen() {
		if(!screenInstantiated) {
			return;
		}
		// Each row object is animated out. Background and delete X are children of the text and
		// are not handled separately.
		foreach(List<GameObject> cList in patternList) {
			if(cList != null) {
				foreach(GameObject tempGO in cList) {
					if(tempGO != null) {
						tempGO.GetComponent<CustomLEDController>().Destroy(10f, 5f);
					}
				}
			}
		}
		if(instantiatedNoSavedPatternsText != null) {
			instantiatedNoSavedPatternsText.GetComponent<CustomLEDController>().Destroy(10f, 5f);
		}
		// The spotlight is destroyed at once, without an animation.
		Destroy(instantiatedSpotlight);
		screenInstantiated = false;
		// Resetting to the starting values makes the next build lay rows out from the top again,
		// with lastElementInListIndex back at -1. patternList itself is replaced by
		// InstantiateScreen.
		patternCount = 0;
		lastElementInListIndex = 0;
		instantiatedText = null;
		instantiatedBoxCollider = null;
		instantiatedBorderLine = null;
		instantiatedNoSavedPatternsText = null;
		instantiatedPatternText = null;
		instantiatedSpotlight = null;
		instantiatedTextBackground = null;
		lastElementInList = null;
		instantiatedMovementObject = null;
		firstInList = null;
		screenInstantiated = false;
		activePatternInList = false;
		setSendTransformMessages = false;
		pauseMovement = false;
		move = false;
		movementStarted = false;
		firstElementInList = 0;
		lastElementInListIndex = -1;
		totalMoveNumber = 0;
		checkInTotal = 0;
		patternCount = 0;
		lastElementPosition = 0f;
		movementDistance = 0f;
		currentY = 0f;
		lastY = 0f;
		slowDownDistance = 0f;
		setSendTransformMessages = false;
		firstInList = null;
	}

	public void DarkenListObjects(int listIndex) {
		List<GameObject> tempList = patternList[listIndex];
		foreach(GameObject go in tempList) {
			if(go != null) {
				for(int i = 0; i < go.transform.childCount; i++) {
					// Dims only the first child's sprite, plus any TextMesh, to alpha 0.25.
					SpriteRenderer sp = go.transform.GetChild(0).GetComponent<SpriteRenderer>();
					Color tempColor = sp.color;
					sp.color = new Color(tempColor.r, tempColor.g, tempColor.b, 0.25f);
				}

				TextMesh tm = go.GetComponent<TextMesh>();
				if(tm != null) {
					Color tempColor = tm.color;
					tm.color = new Color(tempColor.r, tempColor.g, tempColor.b, 0.25f);
				}
			}
		}
	}	

	// Undoes DarkenListObjects: CorrectColor gives the row back the alpha its position calls for.
	public void LightenListObject(int listIndex) {
		List<GameObject> tempList = patternList[listIndex];
		// Recolours every row, not only listIndex.
		CorrectColor();
	}

	//Corrects the color of the objects in the list
	public void CorrectColor() {
		// Because Update calls this every momentum frame, dimming from DarkenListObjects lasts
		// only until the next such frame.
		foreach(List<GameObject> list in patternList) {
			foreach(GameObject go in list) {
				if(go != null) {
					// For objects past 4.054084 in either direction, alpha is 1 minus the
					// overshoot. For example, y -4.354084 overshoots by 0.3, giving alpha 0.7.
					if(Mathf.Abs(go.transform.position.y) > 4.054084f) {
						float distanceFromOut;
						Color tempColor;
						if(go.transform.childCount > 0) {
							distanceFromOut = Mathf.Abs(go.transform.GetChild(0).transform.position.y) - 4.054084f;
							SpriteRenderer sp = go.transform.GetChild(0).GetComponent<SpriteRenderer>();
							tempColor = sp.color; 
							sp.color = new Color(tempColor.r, tempColor.g, tempColor.b, 1f - distanceFromOut);
						}
						
						TextMesh tm = go.GetComponent<TextMesh>();
						if(tm != null) {
							distanceFromOut = Mathf.Abs(go.transform.position.y) - 4.054084f;
							tempColor = tm.color;
							tm.color = new Color(tempColor.r, tempColor.g, tempColor.b, 1f - distanceFromOut);
						} else {
							distanceFromOut = Mathf.Abs(go.transform.position.y) - 4.054084f;
							SpriteRenderer sp = go.GetComponent<SpriteRenderer>();
							tempColor = sp.color;
							sp.color = new Color(tempColor.r, tempColor.g, tempColor.b, 1f - distanceFromOut);
						}
					}
					else {
						// Inside the band, the first child's sprite and any text go back to full
						// opacity.
						if(go.transform.childCount > 0) {
							SpriteRenderer sp = go.transform.GetChild(0).GetComponent<SpriteRenderer>();
							Color tempColor = sp.color; 
							sp.color = new Color(tempColor.r, tempColor.g, tempColor.b, 1f);
						}
						
						TextMesh tm = go.GetComponent<TextMesh>();
						if(tm != null) {
							Color tempColor = tm.color;
							tm.color = new Color(tempColor.r, tempColor.g, tempColor.b, 1f);
						} else {
							SpriteRenderer sp = go.GetComponent<SpriteRenderer>();
							Color tempColor = sp.color;
							sp.color = new Color(tempColor.r, tempColor.g, tempColor.b, 1f - (Mathf.Abs(go.transform.position.y) - 4.054084f));
						}

					}

				}
			}
		}
	}

	public void MoveUpAndDown(float yTransform, bool setNewMovementDistance) {
		foreach(List<GameObject> list in patternList) {
			foreach(GameObject go in list) {
				if(go != null) {
					// CorrectListObjectPosition passes false, so bounds pulls leave
					// movementDistance unchanged.
					if(setNewMovementDistance) {
						movementDistance = yTransform;
					}
					// Same move and fade as SendMoveCommands, but without setting movementStarted.
					go.transform.Translate(new Vector3(0, yTransform, 0));
					if(Mathf.Abs(go.transform.position.y) > 4.054084f) {
						float distanceFromOut;
						Color tempColor;
						if(go.transform.childCount > 0) {
							distanceFromOut = Mathf.Abs(go.transform.GetChild(0).transform.position.y) - 4.054084f;
							SpriteRenderer sp = go.transform.GetChild(0).GetComponent<SpriteRenderer>();
							tempColor = sp.color; 
							sp.color = new Color(tempColor.r, tempColor.g, tempColor.b, 1f - distanceFromOut);
						}
						
						TextMesh tm = go.GetComponent<TextMesh>();
						if(tm != null) {
							distanceFromOut = Mathf.Abs(go.transform.position.y) - 4.054084f;
							tempColor = tm.color;
							tm.color = new Color(tempColor.r, tempColor.g, tempColor.b, 1f - distanceFromOut);
						} else {
							distanceFromOut = Mathf.Abs(go.transform.position.y) - 4.054084f;
							SpriteRenderer sp = go.GetComponent<SpriteRenderer>();
							tempColor = sp.color;
							sp.color = new Color(tempColor.r, tempColor.g, tempColor.b, 1f - distanceFromOut);
						}
					}
				}
			}
		}
	}

	//Destroy a list with an ease out anim, and move the rest of the lists up
	public void DeleteSavedPattern(int index) {
		// Counts the objects set sliding below, as each calls FinishedMovingCheckIn once.
		checkInTotal = 0;
		// Tagging them "Deactive" keeps ResetFirstAndLastObject from choosing them as bounds.
		foreach(GameObject go in patternList[index]) {
			go.tag = "Deactive";
			go.GetComponent<CustomLEDController>().Destroy(10f, 5f);	
		}
		for(int i = index + 1; i < patternList.Count; i++) {
			foreach(GameObject go in patternList[i]) {
				if(go != null) {
					// Each object below moves up by one row spacing, 1.2 units, and is counted so
					// FinishedMovingCheckIn can tell when all have arrived.
					go.GetComponent<TotalDistanceVerticalSlider>().SetTotalDistance(1.2f, 5f);
					totalMoveNumber += 1;
					checkInTotal += 1;
				}
			}
		}
		// Scrolling waits for the sliding rows; with none (the bottom row deleted) it goes on.
		movementStarted = checkInTotal == 0;
		// The bottom row now rests one row spacing higher with the list at the top.
		lastElementPosition += 1.2f;
		// When this reaches 0, the last visible row is gone and the placeholder message slides in.
		patternCount -= 1;
		if(patternCount == 0) {
			instantiatedNoSavedPatternsText = Instantiate(noSavedPatternsText, new Vector3(-10f, 0, 0), Quaternion.identity);
			instantiatedNoSavedPatternsText.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);
		}
		// Picks the new top and bottom bound objects from the rows still tagged "Active".
		ResetFirstAndLastObject();
		CorrectColor();
	}

	/// <summary>
	/// Returns true while it is pulling the list back inside its bounds, which makes Update skip
	/// the momentum step for that frame. The top row may not drop below 4.054084. The bottom row
	/// may not rise above its y with the list at the top when that is above -3.5, or above -3.5
	/// otherwise.
	/// </summary>
	public bool CorrectListObjectPosition(GameObject topElement) {
		if(topElement != null) {
			//Everything moved to the top of the screen
			if(topElement.transform.position.y < 4.054084f) {
				// Each frame the pull covers the gap times deltaTime times 9, which eases out as
				// the gap closes. For example, a gap of 1 at 60 frames per second moves about 0.15
				// units.
				MoveUpAndDown((4.054084f - topElement.transform.position.y) * Time.deltaTime * 9f, false);
				return true;
			} else if(lastElementPosition > -3.5f) {
				if(lastElementInList.transform.position.y >  lastElementPosition) {
					MoveUpAndDown((lastElementPosition - lastElementInList.transform.position.y) * Time.deltaTime * 9f, false);
					return true;
				}
			} else if(lastElementPosition < -3.5f) {
				if(lastElementInList.transform.position.y > -3.5f) {
					MoveUpAndDown((-3.5f - lastElementInList.transform.position.y) * Time.deltaTime * 9f, false);
					return true;
				}
			}
		}
		return false;
	}

	public GameObject GetPatternTextFromString(string patternType) {
		// Exact, case-sensitive match. Any other type string returns null.
		switch(patternType) {
			case "Home":
				return homeText;
			case "Custom":
				return customText;
			case "Chase":
				return chaseText;
			case "March":
				return marchText;
			case "Streak":
				return streakText;
			default:
				return null;
		}
	}
}
