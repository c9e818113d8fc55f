/*
 * Runs a five-light chase effect on the chase screen, built from two colors and a speed picked on
 * that screen. ChangeColor takes the color for whichever swatch the selector points at. The swatch
 * set first gives the resting color and the other gives the chase color. Once both swatches have a
 * color, FixedUpdate steps the lights at a rate set by cooldown. The speed arrows swap the
 * floating speed-number sprite, and looking up the next sprite also sets cooldown. GetPattern and
 * SendUDPMessage hand the chosen colors and speed to other parts of the program.
 */
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine;

public class ChaseScreenHandler : MonoBehaviour
{

	// Determines which direction the chase runs in. It is toggled each time
	// the chase has swept across all five lights, so the chase color fills
	// the row and then the original color fills it back.
	private bool useSecondLoop = false;

	[SerializeField]
	private GameObject led;

	[SerializeField]
	private GameObject colorSwatch;

	[SerializeField]
	private GameObject selectorSquare;

	[SerializeField]
	private GameObject pointLight;

	[SerializeField]
	private GameObject ledBackground;

	[SerializeField]
	private GameObject startChaseButton;

	[SerializeField]
	private GameObject chaseText;

	[SerializeField]
	private GameObject upArrow;

	[SerializeField]
	private GameObject downArrow;

	[SerializeField]
	private GameObject speedText;

	// Speed numbers by accordance with their corresponding cooldown

	[SerializeField]
	private GameObject zero;

	// 0.9
	[SerializeField]
	private GameObject one;

	// 0.8
	[SerializeField]
	private GameObject two;

	// 0.7
	[SerializeField]
	private GameObject three;

	// 0.6
	[SerializeField]
	private GameObject four;

	// 0.5
	[SerializeField]
	private GameObject five;

	// 0.4
	[SerializeField]
	private GameObject six;

	// 0.3
	[SerializeField]
	private GameObject seven;

	// 0.2
	[SerializeField]
	private GameObject eight;

	// 0.1
	[SerializeField]
	private GameObject nine;

	/// <summary>
	/// Guards InstantiateScreen and GetRidOfScreen so that a repeated call does nothing until the
	/// opposite call has run.
	/// </summary>
	private bool screenInstantiated = false;
	private bool colorOneSet = false;
	private bool colorTwoSet = false;
	private bool chaseStarted = false;
	private bool chaseColorSet = false;

	private int selectorSquarePosition = 0;
	private int chaseIndex = 0;
	private int colorsSet = 0;
	/// <summary>
	/// Counts the lights, from index 0 up, that currently show the "leading" color of the running
	/// loop. It stays within 0 to 5 because FixedUpdate resets it to 0 as soon as it reaches 5.
	/// </summary>
	private int originalToChaseNumber = 0;
	/// <summary>
	/// Records which swatch (0 left, 1 right) was given a color first. That swatch feeds
	/// originalColor and the other one feeds chaseColor.
	/// </summary>
	private int firstColorToBeSet = 0;

	/// <summary>
	/// Seconds for four chase steps, since FixedUpdate advances once per cooldown / 4. The default
	/// 0.9 matches speed number one.
	/// </summary>
	private float cooldown = 0.9f;

	private Color chaseColor, originalColor, currentColor, firstColor, secondColor;
	private GameObject colorOne, colorTwo, instantiatedSelectorSquare, instantiatedChaseButton;
	private GameObject instantiatedChaseText, instantiatedUpArrow, instantiatedDownArrow;
	private GameObject instantiatedSpeedNumber, instantiatedSpeedText, speedPointLight;
	/// <summary>
	/// Five lights, indexed 0 to 4 by the chase loops. Each loop recolors only the children named
	/// "Point Light(Clone)".
	/// </summary>
	private GameObject[] ledArray = new GameObject[5];
	/// <summary>
	/// Time of the last chase step. Because it is set here and not when the chase begins, the first
	/// step fires on the first FixedUpdate after the chase starts.
	/// </summary>
	private float timeStamp;
	private AlternateCustomScreenInstantiator alternateCustomScreenInstantiator;
	private SelectorSquareStatus selectorSquareStatus;
	private ChaseScreenHandler chaseScreenHandler;
	private GameObject startChaseButtonPointLight;
	
	// Use this for initialization
	void Start()
	{
		timeStamp = Time.time;
		// Both lookups search for the object named "Screen Instantiator".
		// SwitchSelectedColorSwatch reads the screen state through this found handler, not through
		// its own flag.
		chaseScreenHandler = GameObject.Find("Screen Instantiator").GetComponent<ChaseScreenHandler>();
		alternateCustomScreenInstantiator = GameObject.Find("Screen Instantiator").GetComponent<AlternateCustomScreenInstantiator>();

	}

	public Color GetColorOne()
	{
		return new Color(0, 0, 0);
	}

	public Color GetColorTwo()
	{
		Debug.Log("Second Color = " + secondColor);
		return secondColor;
	}

	/// <summary>
	/// Repaints the lights for the current originalToChaseNumber and loop direction without
	/// advancing the step. ChangeColor calls it so that a newly picked color shows at once, before
	/// the next FixedUpdate tick.
	/// </summary>
	private void ChangeColorHelper()
	{
		if(!useSecondLoop)
		{
			for (int i = 0; i < originalToChaseNumber; i++)
			{
				for(int j = 0; j < ledArray[i].transform.childCount; j++)
				{
					// Matching by name relies on Unity appending "(Clone)" to instantiated
					// objects. A light with any other name keeps its color.
					if (ledArray[i].transform.GetChild(j).name == "Point Light(Clone)")
					{
						ledArray[i].transform.GetChild(j).gameObject.GetComponent<Light>().color = chaseColor;
					}
				}
			}
			for (int k = originalToChaseNumber; k < 5; k++)
			{
				for (int j = 0; j < ledArray[k].transform.childCount; j++)
				{
					if (ledArray[k].transform.GetChild(j).name == "Point Light(Clone)")
					{
						ledArray[k].transform.GetChild(j).gameObject.GetComponent<Light>().color = originalColor;
					}
				}
			}

		}
		else if(useSecondLoop)
		{
			for (int i = 0; i < originalToChaseNumber; i++)
			{
				for (int j = 0; j < ledArray[i].transform.childCount; j++)
				{
					if (ledArray[i].transform.GetChild(j).name == "Point Light(Clone)")
					{
						ledArray[i].transform.GetChild(j).gameObject.GetComponent<Light>().color = originalColor;
					}
				}
			}
			for(int k = originalToChaseNumber; k < 5; k++)
			{
				for (int j = 0; j < ledArray[k].transform.childCount; j++)
				{
					if (ledArray[k].transform.GetChild(j).name == "Point Light(Clone)")
					{
						ledArray[k].transform.GetChild(j).gameObject.GetComponent<Light>().color = chaseColor;
					}
				}
			}

		}
	}

	/// <summary>
	/// Packs the resting color first and the chase color second, with a speed of 10 minus the
	/// int-truncated cooldown × 10. For example, cooldown 0.5 gives 10 - 5 = 5.
	/// </summary>
	public SavedPatternBlueprint GetPattern()
	{
		SavedPatternBlueprint spb = new SavedPatternBlueprint();
		List<Color> colorList = new List<Color>();
		colorList.Add(originalColor);
		colorList.Add(chaseColor);
		spb.SetChasePattern(colorList, 10 - (int)(cooldown*10));
		return spb;
	}


	/// <summary>
	/// Steps run on the physics tick, so they can come no faster than the fixed timestep, whatever
	/// cooldown is.
	/// </summary>
	private void FixedUpdate()
	{
		if (chaseStarted)
		{
			// For example, cooldown 0.9 gives a step every 0.225 s, and cooldown 0.1 gives one
			// every 0.025 s.
			if (Time.time > (timeStamp + (cooldown / 4)))
			{
				timeStamp = Time.time;

				// Trace of the first loop: after steps giving 1, 2, 3, 4 and 5, the first n lights
				// carry chaseColor and the rest originalColor. In the second loop the roles swap,
				// so the first n lights go back to originalColor while the rest keep chaseColor.
				originalToChaseNumber = (originalToChaseNumber + 1) % 6;

				if(!useSecondLoop)
				{
					for(int i = 0; i < originalToChaseNumber; i++)
					{
						for (int j = 0; j < ledArray[i].transform.childCount; j++)
						{
							if (ledArray[i].transform.GetChild(j).name == "Point Light(Clone)")
							{
								ledArray[i].transform.GetChild(j).gameObject.GetComponent<Light>().color = chaseColor;
							}
						}
					}
					for (int k = originalToChaseNumber; k < 5; k++)
					{
						for (int j = 0; j < ledArray[k].transform.childCount; j++)
						{
							if (ledArray[k].transform.GetChild(j).name == "Point Light(Clone)")
							{
								ledArray[k].transform.GetChild(j).gameObject.GetComponent<Light>().color = originalColor;
							}
						}
					}

				}
				else if(useSecondLoop)
				{
					for (int i = 0; i < originalToChaseNumber; i++)
					{
						for (int j = 0; j < ledArray[i].transform.childCount; j++)
						{
							if (ledArray[i].transform.GetChild(j).name == "Point Light(Clone)")
							{
								ledArray[i].transform.GetChild(j).gameObject.GetComponent<Light>().color = originalColor;
							}
						}
					}
					for (int k = originalToChaseNumber; k < 5; k++)
					{
						for (int j = 0; j < ledArray[k].transform.childCount; j++)
						{
							if (ledArray[k].transform.GetChild(j).name == "Point Light(Clone)")
							{
								ledArray[k].transform.GetChild(j).gameObject.GetComponent<Light>().color = chaseColor;
							}
						}
					}

				}

				// At 5 every light shows the loop's leading color, so the direction flips.
				// Resetting to 0 makes the next step start the new loop at 1.
				if(originalToChaseNumber == 5)
				{
					useSecondLoop = !useSecondLoop;
					originalToChaseNumber = 0;
				}
				
			}
		}
	}

	/// <summary>
	/// Values other than 0 and 1 leave both the selector and the current color unchanged.
	/// </summary>
	public void SwitchSelectedColorSwatch(int colorSwatch)
	{
		if (chaseScreenHandler.ScreenInstantiated())
		{
			switch (colorSwatch)
			{
				case 0:
					// The left swatch sits at x -0.75 and the right one at x 0.75. The index
					// stored in selectorSquareStatus decides which branch ChangeColor takes.
					instantiatedSelectorSquare.GetComponent<CustomLEDController>().SetTargetX(-0.75f, 10f);
					selectorSquareStatus.SetCurrentColor(0);
					break;
				case 1:
					instantiatedSelectorSquare.GetComponent<CustomLEDController>().SetTargetX(0.75f, 10f);
					selectorSquareStatus.SetCurrentColor(1);
					break;
			}
		}

	}

	public void GetRidOfScreen()
	{
		if (screenInstantiated)
		{
			screenInstantiated = false;

			alternateCustomScreenInstantiator.GetRidOfScreen();
		}	
	}

	// Instantiate Screen
	public void InstantiateScreen()
	{
		if (!screenInstantiated)
		{
			screenInstantiated = true;

			// The flag is set before InstantiateScreen so the alternate instantiator builds the
			// chase variant of the screen.
			alternateCustomScreenInstantiator.ChaseScreen = true;
			alternateCustomScreenInstantiator.InstantiateScreen();
		}
		else
		{
			return;
		}
	}

	public void SendUDPMessage()
	{
		// Looks the sender up by name on each call and sends only the two colors, not the speed.
		GameObject.Find("HTTP Request Handler").GetComponent<UDPSender>().SendChaseLightString(originalColor, chaseColor);
	}

	/// <summary>
	/// Worked order: if the right swatch is set first, colorOneSet is still false, so
	/// firstColorToBeSet becomes 1 and the right color becomes originalColor. A later left color
	/// then goes to chaseColor, because firstColorToBeSet is no longer 0.
	/// </summary>
	public void ChangeColor(Color newColor)
	{
		// If left color is selected
		if (selectorSquareStatus.GetCurrentColor() == 0)
		{
			speedPointLight.GetComponent<Light>().color = newColor;

			if (!colorOneSet)
				colorOneSet = true;

			if (!colorTwoSet)
				firstColorToBeSet = 0;

			colorOne.GetComponentInChildren<Light>().color = newColor;

			if (firstColorToBeSet == 0)
				originalColor = newColor;
			else
				chaseColor = newColor;
		}
		
		// If right color is selected
		else if(selectorSquareStatus.GetCurrentColor() == 1)
		{
			// The right swatch also tints the start-chase button's light, much as the left swatch
			// tints the speed light.
			startChaseButtonPointLight.GetComponent<Light>().color = newColor;

			if (!colorTwoSet)
				colorTwoSet = true;

			if (!colorOneSet)
				firstColorToBeSet = 1;

			colorTwo.GetComponentInChildren<Light>().color = newColor;

			if (firstColorToBeSet == 1)
				originalColor = newColor;
			else
				chaseColor = newColor;
		}

		ChangeColorHelper();

		// The chase starts as soon as both swatches have been set at least once. Nothing in this
		// class sets chaseStarted back to false.
		if (colorOneSet && colorTwoSet && !chaseStarted)
			chaseStarted = true;
	}


	public bool ScreenInstantiated()
	{
		return screenInstantiated;
	}



	/// <summary>
	/// A higher number means a shorter cooldown, so "up" speeds the chase up. At 9 going up, or at
	/// 1 going down, the lookup returns null and nothing changes.
	/// </summary>
	public void FloatSpeedNumber(bool up)
	{
		// If true, then we're working with the up arrow	
		if(up)
		{
			// We haven't maxed out our ups
			if(GetNextUpNumber(instantiatedSpeedNumber) != null)
			{
				// Current speed number floats away
				instantiatedSpeedNumber.GetComponent<NumberFloater>().FloatAway();
				// The lookup is called a second time here. It writes the same cooldown again, so
				// the repeat does not shift the speed twice.
				instantiatedSpeedNumber = Instantiate(GetNextUpNumber(instantiatedSpeedNumber), new Vector3(-2.04f, 1f, 0f), Quaternion.identity);
				// The new number spawns fully transparent at (-2.04, 1, 0), then floats to 1.05
				// while the old one floats away.
				instantiatedSpeedNumber.GetComponent<SpriteRenderer>().color = new Color(instantiatedSpeedNumber.GetComponent<SpriteRenderer>().color.r, instantiatedSpeedNumber.GetComponent<SpriteRenderer>().color.g, instantiatedSpeedNumber.GetComponent<SpriteRenderer>().color.b, 0);
				instantiatedSpeedNumber.GetComponent<NumberFloater>().FloatToPosition(1.05f);
			}
		}
		
		// If false, then we're working with the down arrow
		else
		{
			// We haven't maxed out our downs
			if (GetNextDownNumber(instantiatedSpeedNumber) != null)
			{
				// Current speed number floats away
				instantiatedSpeedNumber.GetComponent<NumberFloater>().FloatAway();
				instantiatedSpeedNumber = Instantiate(GetNextDownNumber(instantiatedSpeedNumber), new Vector3(-2.04f, 1f, 0f), Quaternion.identity);
				instantiatedSpeedNumber.GetComponent<SpriteRenderer>().color = new Color(instantiatedSpeedNumber.GetComponent<SpriteRenderer>().color.r, instantiatedSpeedNumber.GetComponent<SpriteRenderer>().color.g, instantiatedSpeedNumber.GetComponent<SpriteRenderer>().color.b, 0);
				instantiatedSpeedNumber.GetComponent<NumberFloater>().FloatToPosition(1.05f);
			}
		}
	}

	public float GetSpeed()
	{
		return cooldown;
	}
	
	/// <summary>
	/// Matches on the clone name of the number currently shown, sets cooldown to (10 - new number)
	/// / 10 and returns the prefab one lower. For example, "Speed Numbers 5(Clone)" gives cooldown
	/// 0.6 and returns four. There is no case for 1, so a 1 returns null and cooldown is left
	/// alone.
	/// </summary>
	private GameObject GetNextDownNumber(GameObject lastNumber)
	{
		switch (lastNumber.name)
		{

			case "Speed Numbers 9(Clone)":
				cooldown = 0.2f;
				return eight;
			case "Speed Numbers 8(Clone)":
				cooldown = 0.3f;
				return seven;
			case "Speed Numbers 7(Clone)":
				cooldown = 0.4f;
				return six;
			case "Speed Numbers 6(Clone)":
				cooldown = 0.5f;
				return five;
			case "Speed Numbers 5(Clone)":
				cooldown = 0.6f;
				return four;
			case "Speed Numbers 4(Clone)":
				cooldown = 0.7f;
				return three;
			case "Speed Numbers 3(Clone)":
				cooldown = 0.8f;
				return two;
			case "Speed Numbers 2(Clone)":
				cooldown = 0.9f;
				return one;
			default:
				return null;
		}
	}

	/// <summary>
	/// Like GetNextDownNumber but one number higher, for example 8 gives cooldown 0.1 and returns
	/// nine. A 9 or any other name returns null and leaves cooldown unchanged.
	/// </summary>
	private GameObject GetNextUpNumber(GameObject lastNumber)
	{
		switch(lastNumber.name)
		{
			case "Speed Numbers 1(Clone)":
				cooldown = 0.8f;
				return two;
			case "Speed Numbers 2(Clone)":
				cooldown = 0.7f;
				return three;
			case "Speed Numbers 3(Clone)":
				cooldown = 0.6f;
				return four;
			case "Speed Numbers 4(Clone)":
				cooldown = 0.5f;
				return five;
			case "Speed Numbers 5(Clone)":
				cooldown = 0.4f;
				return six;
			case "Speed Numbers 6(Clone)":
				cooldown = 0.3f;
				return seven;
			case "Speed Numbers 7(Clone)":
				cooldown = 0.2f;
				return eight;
			case "Speed Numbers 8(Clone)":
				cooldown = 0.1f;
				return nine;
			default:
				return null;
		}
	}
	
}
