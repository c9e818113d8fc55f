/*
 * Runs a scrolling strip of numbered, individually coloured lights. InstantiateScreen builds a
 * window of at most 19 lights. MoveAllLEDs shifts that window and recycles lights at its ends, so
 * the scene only ever holds lights first..last of lightNumber. Lighting a light records its colour
 * in blueprintArray, and CreatePatternArray repeats the lit prefix along the whole strip. Colour
 * messages leave through FixedUpdate: two coroutines raise a flag for one second, and the
 * calculateColor and udpSender components looked up in Start send on each fixed step while it is
 * up.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CustomLEDScreenHandler : MonoBehaviour {
  
	[SerializeField]
	private GameObject led;
	[SerializeField]
	private GameObject ledBackground;
	[SerializeField]
	private GameObject ledCollisionBox;
	[SerializeField]
	private GameObject pointLight;
	[SerializeField]
	private GameObject zero;
	[SerializeField]
	private GameObject one;
	[SerializeField]
	private GameObject two;
	[SerializeField]
	private GameObject three;
	[SerializeField]
	private GameObject four;
	[SerializeField]
	private GameObject five;
	[SerializeField]
	private GameObject six;
	[SerializeField]
	private GameObject seven;
	[SerializeField]
	private GameObject eight;
	[SerializeField]
	private GameObject nine;
	[SerializeField]
	private GameObject setPatternButton;

	/// <summary>
	/// Guards InstantiateScreen and GetRidOfScreen so each runs only once per show/hide cycle.
	/// </summary>
	bool screenInstantiated;
	bool ledsInPlace;
	bool sendCustomString;
	bool sendDarkenString;
	/// <summary>
	/// Indexed by light number across all lightNumber lights, but only indexes first..last hold
	/// live objects; the other slots are null or hold destroyed objects.
	/// </summary>
	GameObject[] ledArray;
	/// <summary>
	/// One blueprint per lit light, indexed by light number; null means the light has never been
	/// given a colour.
	/// </summary>
	LEDBlueprint[] blueprintArray;
	LEDBlueprint[] patternArray;
	GameObject currentLED;
	GameObject instantiatedPointLight;
	LEDMovementTouchHandler ledMovementTouchHandler;
	int lightNumber;
	/// <summary>
	/// first and last are the inclusive index range of lights currently in the scene; 0..18 is the
	/// default 19-light window.
	/// </summary>
	int first;
	int last;
	/// <summary>
	/// Highest light number lit so far, which sets the pattern length (largestPatternNumber + 1) in
	/// CreatePatternArray.
	/// </summary>
	int largestPatternNumber;
	int ledLayer;
	CalculateColor calculateColor;
	UDPSender udpSender;
  
	/// <summary>
	/// The two GameObject.Find lookups need those named objects in the scene before this runs;
	/// FixedUpdate and the colour methods depend on both results.
	/// </summary>
	public void Start() {
		udpSender = GameObject.Find("HTTP Request Handler").GetComponent<UDPSender>();
		calculateColor = GameObject.Find("Color Selection Controller").GetComponent<CalculateColor>();
		largestPatternNumber = 0;
		first = 0;
		last = 18;
		ledLayer = 0;
  }

	/// <summary>
	/// The custom flag wins over the darken flag, so if both coroutines overlap, the current
	/// light's colour is what gets sent.
	/// </summary>
	public void FixedUpdate() {
		if (sendCustomString) {
			calculateColor.SendCustomString(currentLED.GetComponent<CustomLEDController>().GetLEDNumber());
		} else if (sendDarkenString) {
			udpSender.SendString(0, 0, 0);
		}
	}

	public void InstantiateScreen(int lightNumber) {
		if (screenInstantiated) {
			return;
		}

		// The colour wheel picks each light's colour, so it comes back if a screen hid it; there is
		// no pattern to save here, so the Save button goes to y = 7.
		GetComponent<ScreenManager>().BringBackColorWheelAndSlider();
		GameObject.Find("Save Button").GetComponent<VerticalSlide>().SetTargetY(7f);
		// Sends black through udpSender on every fixed step for one second, via the flag that
		// FixedUpdate reads.
		StartCoroutine("DarkenLights");
		this.lightNumber = lightNumber;
		int instantiationNumber;

		// Example: lightNumber 12 builds 12 lights and sets last to 11. lightNumber 50 keeps last
		// at 18, and the i < 19 check below caps the loop at 19 lights.
		if (lightNumber < 20) {
			instantiationNumber = lightNumber;
			last = lightNumber - 1;
		} else {
			instantiationNumber = 20;
		}

		// Sized for every light even though only the window is built; slots beyond last fill in as
		// MoveAllLEDs scrolls them in.
		ledArray = new GameObject[lightNumber];
		blueprintArray = new LEDBlueprint[lightNumber];

		if (!screenInstantiated) {
			screenInstantiated = true;
			GameObject instantiatedObject;
			GameObject parentObject = new GameObject();
			parentObject.name = "LED Parent";
			instantiatedObject = Instantiate(ledBackground, new Vector3(-10f, 3.5f, 0.001f), Quaternion.identity);
			instantiatedObject.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);
			for (int i = 0; i < instantiationNumber; i++) {
				if (i < 19) {
					// Each light spawns 5 units apart off-screen to the right and is given target
					// x = i, so it settles one unit from its neighbour. That one-unit spacing is
					// what MoveAllLEDs assumes when it appends lights.
					instantiatedObject = Instantiate(led, new Vector3(10f + i * 5, 3.5f, 0f), Quaternion.identity);
					// Layers cycle through 8..12 so each light's point light can be culled to its
					// own layer and not spill onto its nearest neighbours.
					instantiatedObject.layer = i % 5 + 8;
					instantiatedObject.GetComponent<CustomLEDController>().SetLayerNumber(i % 5 + 8);
					instantiatedObject.GetComponent<CustomLEDController>().SetLEDNumber(i);
					InstantiateLEDNumber(instantiatedObject, i + 1);
					// Only light 0 starts lit: it becomes the current light and takes the colour
					// wheel's present colour as its blueprint.
					if (i == 0) {
						currentLED = instantiatedObject;
						CustomLEDController currentLEDController = currentLED.GetComponent<CustomLEDController>();
						currentLEDController.SetBlueprintValues(calculateColor.GetRedColorValue(), calculateColor.GetGreenColorValue(), calculateColor.GetBlueColorValue(), i, true);
						blueprintArray[i] = new LEDBlueprint(calculateColor.GetRedColorValue(), calculateColor.GetGreenColorValue(), calculateColor.GetBlueColorValue(), i, true);
					}
					instantiatedObject.GetComponent<CustomLEDController>().SetTargetX(i, 10f); ;
					ledArray[i] = instantiatedObject;
					instantiatedObject.transform.parent = parentObject.transform;
				}
			}

			instantiatedObject = Instantiate(ledCollisionBox, new Vector3(0f, 3.51f, -10f), Quaternion.identity);
			instantiatedObject = Instantiate(setPatternButton, new Vector3(20f, 1.87f, 0f), Quaternion.identity);
			instantiatedObject.GetComponent<CustomLEDController>().SetTargetX(1.68f, 10f);

			screenInstantiated = true;
		}
	}

	/// <summary>
	/// Takes lights 0..largestPatternNumber as the pattern, with unlit ones read as black, and
	/// tiles it over the rest of the strip. Example: largestPatternNumber 2 and lightNumber 8 give
	/// light 5 the colour of pattern[5 % 3] = pattern[2]. The copies share the same blueprint
	/// objects as the pattern slots, because the array holds references.
	/// </summary>
	public void CreatePatternArray() {
		patternArray = new LEDBlueprint[largestPatternNumber + 1];
		for (int i = 0; i <= largestPatternNumber; i++) {
			if (blueprintArray[i] == null) {
				patternArray[i] = new LEDBlueprint(0, 0, 0, i, true);
			} else {
				patternArray[i] = blueprintArray[i];
			}
		}

		for (int i = largestPatternNumber + 1; i < lightNumber; i++) {
			blueprintArray[i] = patternArray[i % (largestPatternNumber + 1)];
			// Only lights inside the live window get a point light now. Lights outside it already
			// have a blueprint, so MoveAllLEDs lights them when they scroll in.
			if (i >= first && i <= last) {
				InstantiatePatternPointLight(i, new Color(patternArray[i % (largestPatternNumber + 1)].GetRed(), 
                                                  patternArray[i % (largestPatternNumber + 1)].GetGreen(), 
                                                  patternArray[i % (largestPatternNumber + 1)].GetBlue()));
			}
		}
	}

	IEnumerator SendColorInfoThroughUpdate() {
		sendCustomString = true;
		yield return new WaitForSeconds(1f);
		sendCustomString = false;
	}

	public bool ScreenInstantiated() {
		return screenInstantiated;
	}

	/// <summary>
	/// Skips lights that are already on, so a light never gets a second point light. Its blueprint
	/// must already be set, because the final step sends the colour through it.
	/// </summary>
	private void InstantiatePatternPointLight(int ledNumber, Color ledColor) {
		if (!ledArray[ledNumber].GetComponent<CustomLEDController>().IsOn()) {
			instantiatedPointLight = Instantiate(pointLight, new Vector3(ledArray[ledNumber].transform.position.x, ledArray[ledNumber].transform.position.y, -0.2f), Quaternion.identity);
			instantiatedPointLight.transform.parent = ledArray[ledNumber].transform;
			instantiatedPointLight.GetComponent<Light>().color = ledColor;
			// Precedence makes this 1 << ((ledNumber % 5) + 8). Example: light 7 gives 1 << 10 =
			// 1024. The increment then sets bit 0, so the light also reaches the Default layer
			// (1025).
			instantiatedPointLight.GetComponent<Light>().cullingMask = 1 << ledNumber % 5 + 8;
			instantiatedPointLight.GetComponent<Light>().cullingMask++;
			instantiatedPointLight.GetComponent<Light>().intensity = 2.5f;
			for (int i = 0; i < ledArray[ledNumber].transform.childCount; i++) {
				// The light's background child is moved onto the same layer so this light's glow
				// reaches it.
				if (ledArray[ledNumber].transform.GetChild(i).name == "LED Background") {
					ledArray[ledNumber].transform.GetChild(i).gameObject.layer = ledNumber % 5 + 8;
				}
			}
			ledArray[ledNumber].GetComponent<CustomLEDController>().SetIsOn();
			blueprintArray[ledNumber].SendUDPColorMessage(ledNumber, ledColor);
		}
	}

	/// <summary>
	/// Lights the current light, which is the one MoveAllLEDs found within 0.5 of x = 0. That is
	/// why the point light spawns at x = 0. Raising largestPatternNumber here is what makes
	/// CreatePatternArray's pattern grow to include this light.
	/// </summary>
	public void InstantiatePointLight() {
		if (!currentLED.GetComponent<CustomLEDController>().IsOn()) {
			if (currentLED.GetComponent<CustomLEDController>().GetLEDNumber() > largestPatternNumber){
				largestPatternNumber = currentLED.GetComponent<CustomLEDController>().GetLEDNumber();
				Debug.Log("largestPatternNumber = " + largestPatternNumber);
			}
			// Keeps resending this light's colour for one second through FixedUpdate.
			StartCoroutine("SendColorInfoThroughUpdate");
			currentLED.GetComponent<CustomLEDController>().SetIsOn();
			instantiatedPointLight = Instantiate(pointLight, new Vector3(0f, 3.5f, -0.2f), Quaternion.identity);
			instantiatedPointLight.transform.parent = currentLED.transform;
			instantiatedPointLight.GetComponent<Light>().color = new Color(calculateColor.GetRedColorValue(), calculateColor.GetGreenColorValue(), calculateColor.GetBlueColorValue());
			instantiatedPointLight.GetComponent<Light>().cullingMask = 1 << currentLED.GetComponent<CustomLEDController>().GetLEDNumber() % 5 + 8;
			instantiatedPointLight.GetComponent<Light>().cullingMask++;
			instantiatedPointLight.GetComponent<Light>().intensity = 2.5f;
			for (int i = 0; i < currentLED.transform.childCount; i++) {
				if (currentLED.transform.GetChild(i).name == "LED Background") {
					currentLED.transform.GetChild(i).gameObject.layer = currentLED.GetComponent<CustomLEDController>().GetLEDNumber() % 5 + 8;
					break;
				}
			}
			blueprintArray[currentLED.GetComponent<CustomLEDController>().GetLEDNumber()] = new LEDBlueprint(calculateColor.GetRedColorValue(),
      calculateColor.GetGreenColorValue(), calculateColor.GetBlueColorValue(), currentLED.GetComponent<CustomLEDController>().GetLEDNumber(), true);
		}
	}
  
	/// <summary>
	/// Places a new light one unit beyond nextLED, on the side away from x = 0. It sets only the
	/// light number, not the layer, label or light.
	/// </summary>
	public void InstantiateLED(int ledNumber, GameObject nextLED) {
		float direction;
		if (nextLED.transform.position.x < 0) {
			direction = -1;
		} else {
			direction = 1;
		}
		ledArray[ledNumber] = Instantiate(led, new Vector3(nextLED.transform.position.x + direction, nextLED.transform.position.y, nextLED.transform.position.z), Quaternion.identity);
		ledArray[ledNumber].GetComponent<CustomLEDController>().SetLEDNumber(ledNumber);
	}
  
	/// <summary>
	/// Only the live window first..last is torn down, and the counters go back to their Start
	/// values so the next InstantiateScreen begins a fresh window. The three Find calls need those
	/// cloned objects to still exist.
	/// </summary>
	public void GetRidOfScreen() {
		if (!screenInstantiated) {
			return;
		}

		ledsInPlace = false;
		for (int i = first; i <= last; i++) {
			ledArray[i].GetComponent<CustomLEDController>().Destroy(10f, 5f);
		}

		largestPatternNumber = 0;
		first = 0;
		last = 18;
		ledLayer = 0;
		GameObject.Find("Selector Square(Clone)").GetComponent<CustomLEDController>().Destroy(10f, 5f);
		Destroy(GameObject.Find("LED Movement Box(Clone)"));
		GameObject.Find("Pattern Button(Clone)").GetComponent<CustomLEDController>().Destroy(10f, 5f);
		screenInstantiated = false;
	}
  
	public void SetLEDsInPlace() {
		ledsInPlace = true;
	}

	public GameObject GetCurrentLED() {
		return currentLED;
	}

	public bool GetLEDsInPlace() {
		return ledsInPlace;
	}

	/// <summary>
	/// Does nothing for a light that has never been lit. Because pattern copies share blueprint
	/// objects, recolouring one can change every light that shares it.
	/// </summary>
	public void SetBlueprintColor(float red, float green, float blue) {
		if (blueprintArray[currentLED.GetComponent<CustomLEDController>().GetLEDNumber()] != null) {
			blueprintArray[currentLED.GetComponent<CustomLEDController>().GetLEDNumber()].SetNewColor(red, green, blue);
		}
	}
  
	/// <summary>
	/// targetX is a per-call offset, not a position. Lights move only after SetLEDsInPlace.
	/// Whichever light ends within 0.5 of x = 0 becomes the current light.
	/// </summary>
	public void MoveAllLEDs(float targetX) {
		if (ledMovementTouchHandler == null) {
			ledMovementTouchHandler = GameObject.Find("LED Movement Box(Clone)").GetComponent<LEDMovementTouchHandler>();
		}
		if (ledsInPlace) {
			for (int i = first; i <= last; i++) {
				if (ledArray[i] != null) {
					ledArray[i].transform.position = new Vector3((ledArray[i].transform.position.x + targetX), ledArray[i].transform.position.y, ledArray[i].transform.position.z);
					if (Mathf.Abs(ledArray[i].transform.position.x) < 0.5f && currentLED != ledArray[i]) {
						currentLED = ledArray[i];
					}
				}
			}

			// Dragging left past x = -9 recycles the left end: light first is destroyed and light
			// last + 1 is built one unit right of the old last, so the window keeps its size.
			// Example: with window 0..18 and 30 lights, it becomes 1..19, and the new light is
			// labelled 20. This stops at the final light and while position correction mode is on.
			if (ledArray[first].transform.position.x < -9f && targetX < 0f && last < lightNumber - 1 && !ledMovementTouchHandler.GetPositionCorrectionMode()) {
				Destroy(ledArray[first]);
				first++;
				ledArray[last + 1] = Instantiate(led, new Vector3(ledArray[last].transform.position.x + 1, ledArray[last].transform.position.y, 0f), Quaternion.identity);
				last++;
				ledArray[last].GetComponent<CustomLEDController>().SetLEDNumber(last);
				ledArray[last].layer = last % 5 + 8;
				for (int j = 0; j < ledArray[last].transform.childCount; j++) {
					if (ledArray[last].transform.GetChild(j).name == "LED Background") {
						ledArray[last].transform.GetChild(j).gameObject.layer = last % 5 + 8;
						break;
					}
				}
				InstantiateLEDNumber(ledArray[last], last + 1);
				// A light that already has a blueprint, from CreatePatternArray or an earlier
				// lighting, gets its point light back when it re-enters the window.
				if (blueprintArray[last] != null) {
					Debug.Log("Instantiating Point Light");
					ledArray[last].GetComponent<CustomLEDController>().SetIsOn();
					GameObject tempObject = Instantiate(pointLight, new Vector3(ledArray[last].transform.position.x, ledArray[last].transform.position.y, ledArray[last].transform.position.z - 0.2f), Quaternion.identity);
					LEDBlueprint blueprint = blueprintArray[last];
					tempObject.GetComponent<Light>().color = new Color(blueprint.GetRed(), blueprint.GetGreen(), blueprint.GetBlue());
					tempObject.GetComponent<Light>().cullingMask = 1 << last % 5 + 8;
					tempObject.GetComponent<Light>().cullingMask++;
					tempObject.GetComponent<Light>().intensity = 2.5f;
					tempObject.transform.parent = ledArray[last].transform;
				}
			} else if (ledArray[last].transform.position.x > 9f && targetX > 0f && first > 0 && !ledMovementTouchHandler.GetPositionCorrectionMode()) {
				Destroy(ledArray[last]);
				last--;
				ledArray[first - 1] = Instantiate(led, new Vector3(ledArray[first].transform.position.x - 1, ledArray[first].transform.position.y, 0f), Quaternion.identity);
				first--;
				ledArray[first].GetComponent<CustomLEDController>().SetLEDNumber(first);
				ledArray[first].layer = first % 5 + 8;
				for (int k = 0; k < ledArray[first].transform.childCount; k++) {
					if (ledArray[first].transform.GetChild(k).name == "LED Background") {
						ledArray[first].transform.GetChild(k).gameObject.layer = first % 5 + 8;
					}
				}
				InstantiateLEDNumber(ledArray[first], first + 1);
				if (blueprintArray[first] != null) {
					ledArray[first].GetComponent<CustomLEDController>().SetIsOn();

					GameObject tempObject = Instantiate(pointLight, new Vector3(ledArray[first].transform.position.x, ledArray[first].transform.position.y, ledArray[first].transform.position.z - 0.2f), Quaternion.identity);
					LEDBlueprint blueprint = blueprintArray[first];
					tempObject.GetComponent<Light>().color = new Color(blueprint.GetRed(), blueprint.GetGreen(), blueprint.GetBlue());
					tempObject.GetComponent<Light>().cullingMask = 1 << first % 5 + 8;
					tempObject.GetComponent<Light>().cullingMask++;
					tempObject.GetComponent<Light>().intensity = 2.5f;
					tempObject.transform.parent = ledArray[first].transform;
				}
			}
		}
	}

	IEnumerator DarkenLights() {
		sendDarkenString = true;
		yield return new WaitForSeconds(1f);
		sendDarkenString = false;
	}

	public void MoveAllLEDsToFinalSpot(float targetX) {
		// Translate adds to the current position, so each light moves by targetX.
		for (int i = 0; i < lightNumber; i++) {
			if (ledArray[i] != null) {
				ledArray[i].transform.Translate(new Vector3(targetX, 0f, 0f));
			}
		}
	}
  
	public bool GetScreenInstantiated(){
		return screenInstantiated;
	}
  
	/// <summary>
	/// Labels a light with its digit prefabs, 0.18 apart and centred under it at y = 2.8, and
	/// parents them to it so they move with it. Example: 12 puts '1' at x - 0.09 and '2' at x +
	/// 0.09. Numbers with more than four digits show only their first four.
	/// </summary>
	public void InstantiateLEDNumber(GameObject led, int ledNumber) {
		string numberString = ledNumber.ToString();
		GameObject instantiatedNumber;
		if (numberString.Length > 3) {
			instantiatedNumber = Instantiate(NumberHelper(numberString[0]), new Vector3(led.transform.position.x - 0.27f, 2.8f, 0f), Quaternion.identity);
			instantiatedNumber.transform.parent = led.transform;
			instantiatedNumber = Instantiate(NumberHelper(numberString[1]), new Vector3(led.transform.position.x - 0.09f, 2.8f, 0f), Quaternion.identity);
			instantiatedNumber.transform.parent = led.transform;
			instantiatedNumber = Instantiate(NumberHelper(numberString[2]), new Vector3(led.transform.position.x + 0.09f, 2.8f, 0f), Quaternion.identity);
			instantiatedNumber.transform.parent = led.transform;
			instantiatedNumber = Instantiate(NumberHelper(numberString[3]), new Vector3(led.transform.position.x + 0.27f, 2.8f, 0f), Quaternion.identity);
			instantiatedNumber.transform.parent = led.transform;
		} else if (numberString.Length > 2) {
			instantiatedNumber = Instantiate(NumberHelper(numberString[0]), new Vector3(led.transform.position.x - 0.18f, 2.8f, 0f), Quaternion.identity);
			instantiatedNumber.transform.parent = led.transform;
			instantiatedNumber = Instantiate(NumberHelper(numberString[1]), new Vector3(led.transform.position.x, 2.8f, 0f), Quaternion.identity);
			instantiatedNumber.transform.parent = led.transform;
			instantiatedNumber = Instantiate(NumberHelper(numberString[2]), new Vector3(led.transform.position.x + 0.18f, 2.8f, 0f), Quaternion.identity);
			instantiatedNumber.transform.parent = led.transform;
		} else if (numberString.Length > 1) {
			instantiatedNumber = Instantiate(NumberHelper(numberString[0]), new Vector3(led.transform.position.x - 0.09f, 2.8f, 0f), Quaternion.identity);
			instantiatedNumber.transform.parent = led.transform;
			instantiatedNumber = Instantiate(NumberHelper(numberString[1]), new Vector3(led.transform.position.x + 0.09f, 2.8f, 0f), Quaternion.identity);
			instantiatedNumber.transform.parent = led.transform;
		} else {
			instantiatedNumber = Instantiate(NumberHelper(numberString[0]), new Vector3(led.transform.position.x, 2.8f, 0f), Quaternion.identity);
			instantiatedNumber.transform.parent = led.transform;
		}
	}
  
	/// <summary>
	/// Maps a digit character to its prefab; any other character returns null.
	/// </summary>
	public GameObject NumberHelper(char number) {
		switch (number) {
			case '0':
				return zero;
			case '1':
				return one;
			case '2':
				return two;
			case '3':
				return three;
			case '4':
				return four;
			case '5':
				return five;
			case '6':
				return six;
			case '7':
				return seven;
			case '8':
				return eight;
			case '9':
				return nine;
			default:
				break;
		}
		return null;
	}
  
}
