/*
 * Shows the home screen. It clears other screens, slides in a title text, a background and one
 * light with two child point lights, and tints both lights from the colour wheel's selector.
 * ScreenManager, the Save Button and several named scene objects are found at run time. GetPattern
 * turns the light's colour into a one-colour saved pattern. screenInstantiated keeps
 * InstantiateScreen and GetRidOfScreen from running twice in a row.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HomeScreenInstantiator : MonoBehaviour
{
	[SerializeField]
	GameObject led;
	[SerializeField]
	GameObject ledBackground;
	[SerializeField]
	GameObject pointLight;
	[SerializeField]
	GameObject homeText;
	[SerializeField]
	GameObject colorController;

	bool screenInstantiated;
	GameObject instantiatedLED;
	GameObject instantiatedLEDBackground;
	GameObject instantiatedPointLight;
	GameObject instantiatedHomeText;
	GameObject instantiatedTextLight;
	CalculateColor calculateColor;

	/// <summary>
	/// Done in Awake, so the colour component is ready before any caller can run InstantiateScreen.
	/// </summary>
	private void Awake() {
		calculateColor = colorController.GetComponent<CalculateColor>();
	}

	public void InstantiateScreen() {
		if (screenInstantiated) {
			return;
		}

		//Gets rid of the other screens.
		GetComponent<ScreenManager>().GetRidOfScreens();

		//Brings back the color wheel and slider.
		GetComponent<ScreenManager>().BringBackColorWheelAndSlider();

		//Brings in the save button.
		GameObject.Find("Save Button").GetComponent<VerticalSlide>().SetTargetY(4.58f);

		instantiatedHomeText = Instantiate(homeText, new Vector3(-10f, 4.57f, 0.2f), Quaternion.identity);
		instantiatedLEDBackground = Instantiate(ledBackground, new Vector3(-10f, 3.5f, 0.0f), Quaternion.identity);
		// The light starts further left (-20) than the text and background (-10); SetTargets sends
		// all three to x = 0.
		instantiatedLED = Instantiate(led, new Vector3(-20f, 3.5f, 0.0f), Quaternion.identity);
		instantiatedPointLight = Instantiate(pointLight, new Vector3(-20f, 3.5f, -0.1f), Quaternion.identity);
		instantiatedPointLight.transform.parent = instantiatedLED.transform;
		instantiatedPointLight.name = "Point Light";
		// A mask of 1 limits this light to the Default layer, which is why the reflective
		// background is moved to layer 0 below.
		instantiatedPointLight.GetComponent<Light>().cullingMask = 1;
		instantiatedTextLight = Instantiate(pointLight, new Vector3(-20f, 3.5f, -0.1f), Quaternion.identity);
		instantiatedTextLight.transform.parent = instantiatedLED.transform;
		instantiatedTextLight.name = "Text Light";
		instantiatedHomeText.layer = 8;

		//Puts the menu background on the default layer so that the point lights will light it.
		screenInstantiated = true;
		GameObject.Find("Reflective Background").layer = 0;

		SetTargets();

		//Sets the point lights color.
		if (GameObject.Find("Color Wheel").transform.position.x == 0) {
			LEDColor temp = calculateColor.CalculateNewColorNoUDP(GameObject.Find("Selector Circle").transform.position.x, GameObject.Find("Selector Circle").transform.position.y);
			instantiatedPointLight.GetComponent<Light>().color = new Color(temp.GetRed(), temp.GetGreen(), temp.GetBlue());
			instantiatedTextLight.GetComponent<Light>().color = new Color(temp.GetRed(), temp.GetGreen(), temp.GetBlue());
		}
	}

	public SavedPatternBlueprint GetPattern() {
		SavedPatternBlueprint returnBlueprint = new SavedPatternBlueprint();
		List<Color> colors = new List<Color>();
		// Copies only r, g and b, so the saved colour always has alpha 1. The list holds exactly
		// one colour.
		colors.Add(new Color(instantiatedPointLight.GetComponent<Light>().color.r, instantiatedPointLight.GetComponent<Light>().color.g, instantiatedPointLight.GetComponent<Light>().color.b));
		returnBlueprint.SetHomeScreenPattern(colors);
		return returnBlueprint;
	}

	void SetTargets() {
		instantiatedLEDBackground.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);
		instantiatedLED.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);
		instantiatedHomeText.GetComponent<CustomLEDController>().SetTargetX(0f, 10f);
	}

	public void GetRidOfScreen() {
		if (!screenInstantiated) {
			return;
		}
		// Only the light, background and text are sent off here. The two point lights are children
		// of the light and are not destroyed separately.
		instantiatedLED.GetComponent<CustomLEDController>().Destroy(10f, 7f);
		instantiatedLEDBackground.GetComponent<CustomLEDController>().Destroy(10f, 5f);
		instantiatedHomeText.GetComponent<CustomLEDController>().Destroy(10f, 5f);
		screenInstantiated = false;
	}

	public bool ScreenInstantiated() {
		return screenInstantiated;
	}
}
