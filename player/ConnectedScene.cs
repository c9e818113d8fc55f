// "Connected Scene": the scene the app starts in. Built by the player as the scene file would hold it.
// Layout (world units): the home light at y 3.5 under the top bar (menu icon, save button, settings
// button); the colour wheel (ring radius 1.994) centred at x 0, y WheelY; the brightness slider
// below it (dot x -2.5..2.5); the side menu waits off screen to the left.
using UnityEngine;

public static partial class Scenes
{
	const float WheelY = -1.1f, SliderY = -3.9f;

	/// <summary>The menu icon and settings button prefabs, which several screens' fields name.</summary>
	public static GameObject SlideMenuIconPrefab, SettingsButtonPrefab;

	static void BuildConnectedScene()
	{
		Obj("Main Camera", 0, 0, -10, null, typeof(Camera));
		Obj("Debug Checker", 0, 0, 0, null, typeof(DebugChecker));
		Obj("Reflective Background", 0, 0, 5, null, typeof(SpriteRenderer));

		// The colour controls. Their Starts run before the screens' (the home screen reads the colour).
		GameObject wheel = Obj("Color Wheel", 0, WheelY, 0, null, typeof(SpriteRenderer), typeof(CustomLEDController), typeof(ColorWheelTouchHandler));
		wheel.AddComponent<CircleCollider2D>().radius = 2;
		Obj("Selector Circle", 0, WheelY, -1, null, typeof(SpriteRenderer), typeof(CustomLEDController));
		Obj("Brightness Slider", 0, SliderY, 0, null, typeof(SpriteRenderer), typeof(CustomLEDController));
		Obj("Brightness Slider Dot", 2.5f, SliderY, -1, null, typeof(SpriteRenderer), typeof(CustomLEDController));
		Obj("Brightness Slider Collision Box", 0, SliderY, -0.5f, null, typeof(BrightnessSliderTouchHandler)).AddComponent<BoxCollider2D>().size = new Vector2(5.6f, 0.6f);
		GameObject colorController = Obj("Color Selection Controller", 0, 0, 0, null, typeof(CalculateColor));

		// Off screen above until a screen calls it in (VerticalSlide to y 4.58).
		Sprite("Save Button", 1.83f, 7, -1, 0.6f, 0.6f, null, typeof(VerticalSlide), typeof(CustomLEDController), typeof(SaveButtonTouchHandler));
		// Home (closed) off screen to the left but for its collider's edge (x < -2.6, where a drag
		// opens it); open at viewport x -0.1 its collider covers the screen.
		Sprite("Slide Menu", -8.8f, 0, -12, 12.4f, 10, null, typeof(SlideMenuSlideController), typeof(SlideMenuBoxColliderTouchHandler));
		// The custom screen's "+" rests under this; the chase colours' swatches wait off screen.
		Obj("Plus Sign Background", 0, 0, 0, null);
		Obj("Swatch Light", 0, 0, -0.1f, Obj("Color Swatch One", 10, -2, 0, null, typeof(SpriteRenderer)).transform, typeof(Light));
		Obj("Swatch Light", 0, 0, -0.1f, Obj("Color Swatch Two", 10, -2.6f, 0, null, typeof(SpriteRenderer)).transform, typeof(Light));
		Obj("HTTP Request Handler", 0, 0, 0, null, typeof(UDPSender), typeof(TCPSender));

		GameObject screens = Obj("Screen Instantiator", 0, 0, 0, null,
			typeof(ScreenManager), typeof(HomeScreenInstantiator), typeof(AlternateCustomScreenInstantiator), typeof(ChaseScreenHandler),
			typeof(NumberOfLightsScreenHandler), typeof(NumberOfLightsForPatternHandler), typeof(TimerScreenHandler),
			typeof(MarchScreenHandler), typeof(StreakScreenHandler), typeof(SavedPatternsScreenHandler),
			typeof(AddNewTimerScreenHandler), typeof(SchedulerScreenHandler), typeof(AdvancedSettingsScreenHandler),
			typeof(CustomLEDScreenHandler), typeof(ModesScreenHandler), typeof(LEDPatternScreenHandler), typeof(InitializingControllerScreen));

		SlideMenuIconPrefab = SpritePrefab("Slide Menu Icon", 0.5f, 0.5f, typeof(CustomLEDController), typeof(SlideMenuIconTouchHandler));
		SettingsButtonPrefab = SpritePrefab("Settings Button", 0.5f, 0.5f, typeof(CustomLEDController), typeof(SettingsButtonTouchHandler));
		Set(SettingsButtonPrefab.GetComponent<SettingsButtonTouchHandler>(),
			"numberOfLightsBanner", Banner("Number Of Lights Banner", "number of lights"),
			"timerBanner", Banner("Timer Banner", "timers"),
			"savedPatternsBanner", Banner("Saved Patterns Banner", "saved patterns"),
			"lightsOffBanner", Banner("Lights Off Banner", "lights off"),
			"advancedBanner", Banner("Advanced Settings Banner", "advanced settings"));
		Set(screens.GetComponent<AdvancedSettingsScreenHandler>(), "slideMenuIcon", SlideMenuIconPrefab, "settingsMenuButton", SettingsButtonPrefab);

		BuildHomeScreen(screens, colorController);
		BuildNumberOfLightsScreen(screens);
		Set(screens.GetComponent<InitializingControllerScreen>(),
			"initializationTitle", Engine.Prefab(Label("Initialization Title", 0, 0, 0, "initializing controller", null, typeof(CustomLEDController))),
			"initializationText", Engine.Prefab(Label("Initialization Text", 0, 0, 0, "this takes about a minute", null, typeof(CustomLEDController))));

		BuildPatternScreens(screens);
		BuildSavedPatternScreens(screens);
		BuildTimerScreens(screens);
		BuildAdvancedSettingsScreens(screens);
	}

	/// <summary>A settings banner (slides in to viewport x .85): child 0 its outline, then its label.</summary>
	static GameObject Banner(string name, string text)
	{
		GameObject banner = SpritePrefab(name, 1.7f, 0.5f, typeof(CustomLEDController), typeof(NumberOfLightsBannerTouchHandler));
		Obj("Outline", 0, 0, -0.01f, banner.transform, typeof(SpriteRenderer));
		Label("Text", 0, 0, -0.02f, text, banner.transform);
		return banner;
	}

	/// <summary>One light with its background and label; the light gets a point light and a text light.</summary>
	static void BuildHomeScreen(GameObject screens, GameObject colorController)
	{
		Set(screens.GetComponent<HomeScreenInstantiator>(),
			"led", Engine.Prefab(Obj("LED", 0, 0, 0, null, typeof(SpriteRenderer), typeof(CustomLEDController))),
			"ledBackground", Engine.Prefab(Obj("LED Background", 0, 0, 0, null, typeof(SpriteRenderer), typeof(CustomLEDController))),
			"pointLight", Prefab("Point Light", typeof(Light)),
			"homeText", Engine.Prefab(Label("Home Text", 0, 0, 0, "home", null, typeof(CustomLEDController))),
			"colorController", colorController);
	}

	/// <summary>Four digit wheels (units at x 0.75 .. thousands at -0.75, chosen digit at y 3), title, borders and checkmark.</summary>
	static void BuildNumberOfLightsScreen(GameObject screens)
	{
		GameObject wheel = Prefab("Number Wheel", typeof(NumberWheelSpinner));
		string[] fields = { "zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine" };
		for (int i = 0; i < 10; i++) {
			Set(wheel.GetComponent<NumberWheelSpinner>(), fields[i], SpritePrefab("Number of Lights " + i, 0.45f, 0.6f,
				typeof(LEDNumberPickerTouchHandler), typeof(LEDNumberPickerController), typeof(LEDNumberInfoHolder)));
		}
		GameObject checkmark = SpritePrefab("Checkmark", 0.6f, 0.6f, typeof(LEDNumberPickerController), typeof(CheckmarkTouchHandler));
		Set(checkmark.GetComponent<CheckmarkTouchHandler>(), "slideMenuIcon", SlideMenuIconPrefab, "settingsMenuButton", SettingsButtonPrefab);
		Set(screens.GetComponent<NumberOfLightsScreenHandler>(),
			"numberWheel", wheel,
			"numberOfLightsText", Engine.Prefab(Label("Number of Lights Text", 0, 0, 0, "number of lights", null, typeof(LEDNumberPickerController))),
			"border", Prefab("Border", typeof(SpriteRenderer), typeof(LEDNumberPickerController)),
			"checkMark", checkmark,
			"slideMenuIcon", SlideMenuIconPrefab,
			"settingsMenuButton", SettingsButtonPrefab);
	}

	/// <summary>The slide menu's entries, the custom LED screen, the pattern editor and rainbow (ConnectedScene.Patterns.cs).</summary>
	static partial void BuildPatternScreens(GameObject screens);

	/// <summary>The save dialog and the saved-pattern list (ConnectedScene.SavedPatterns.cs).</summary>
	static partial void BuildSavedPatternScreens(GameObject screens);

	/// <summary>The schedules and the countdown timer (ConnectedScene.Timers.cs).</summary>
	static partial void BuildTimerScreens(GameObject screens);

	/// <summary>The advanced settings canvases (ConnectedScene.AdvancedSettings.cs).</summary>
	static partial void BuildAdvancedSettingsScreens(GameObject screens);
}
