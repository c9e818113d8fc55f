// "Connected Scene", the colour screens: the slide menu's entries, the custom LED screen (the
// numbered strip, one LED at a time), the pattern editor (custom, march, streak, chase) and rainbow.
// Built by the player as the scene file would hold it.
// Layout (world units): the LED rows at y 3.5 with the current LED at x 0; the editor's speed column
// at x -2.04 (streak: -2.22, its gap column at -1.18), arrows at y 2.22 and 1.29 round the number
// at 1.76; Set Pattern at (1.5, 2). The menu's entries fill the left of the open menu (x -2.7..-0.1).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static partial void BuildPatternScreens(GameObject screens)
	{
		BuildSlideMenuEntries(screens);
		BuildCustomLEDScreen(screens);
		BuildPatternEditor(screens);
		BuildRainbowScreen(screens);
	}

	/// <summary>
	/// The entries of "Slide Menu", top down. Each is a button on a sprite in front of the menu (so
	/// the menu's own drag handler never sees the tap); its onClick clears the screens where the
	/// screen's InstantiateScreen does not, opens the screen and sends the menu home.
	/// </summary>
	static void BuildSlideMenuEntries(GameObject screens)
	{
		GameObject menu = GameObject.Find("Slide Menu");
		ScreenManager manager = screens.GetComponent<ScreenManager>();
		SlideMenuSlideController slide = menu.GetComponent<SlideMenuSlideController>();
		// Home and the timer clear the other screens themselves.
		MenuEntry(menu, 0, "Home Entry", "home", null, screens.GetComponent<HomeScreenInstantiator>(), slide);
		MenuEntry(menu, 1, "Custom LED Entry", "single lights", manager, screens.GetComponent<NumberOfLightsScreenHandler>(), slide);
		MenuEntry(menu, 2, "Custom Pattern Entry", "custom", manager, screens.GetComponent<AlternateCustomScreenInstantiator>(), slide);
		MenuEntry(menu, 3, "March Entry", "march", manager, screens.GetComponent<MarchScreenHandler>(), slide);
		MenuEntry(menu, 4, "Streak Entry", "streak", manager, screens.GetComponent<StreakScreenHandler>(), slide);
		MenuEntry(menu, 5, "Chase Entry", "chase", manager, screens.GetComponent<ChaseScreenHandler>(), slide);
		MenuEntry(menu, 6, "Rainbow Entry", "rainbow", manager, screens.GetComponent<ModesScreenHandler>(), slide);
		MenuEntry(menu, 7, "Timer Entry", "timer", null, screens.GetComponent<TimerScreenHandler>(), slide);
	}

	/// <summary>Entry row n (y 3.6 down by 0.85): 2.6 x 0.7, at x -1.4 while the menu is open (at -3.375).</summary>
	static void MenuEntry(GameObject menu, int row, string name, string text, ScreenManager clear, Component screen, SlideMenuSlideController slide)
	{
		GameObject entry = Sprite(name, 1.975f, 3.6f - 0.85f * row, -1, 2.6f, 0.7f, menu.transform, typeof(Button));
		Label("Text", 0, 0, -0.01f, text, entry.transform);
		Button button = entry.GetComponent<Button>();
		if (clear != null) {
			button.onClick.AddPersistentListener(clear, "GetRidOfScreens");
		}
		button.onClick.AddPersistentListener(screen, "InstantiateScreen");
		button.onClick.AddPersistentListener(slide, "Slide", true);
	}

	/// <summary>
	/// The custom LED screen (opened through NumberOfLightsScreenHandler once "Light Number" is
	/// saved): numbered LEDs one unit apart, the strip's background, the drag box over the row.
	/// </summary>
	static void BuildCustomLEDScreen(GameObject screens)
	{
		GameObject led = Prefab("Custom LED", typeof(SpriteRenderer), typeof(CustomLEDController));
		Obj("LED Background", 0, 0, 0.001f, led.transform, typeof(SpriteRenderer));
		GameObject box = Prefab("LED Movement Box", typeof(LEDMovementTouchHandler));
		box.AddComponent<BoxCollider2D>().size = new Vector2(5.625f, 1.2f);
		CustomLEDScreenHandler handler = Set(screens.GetComponent<CustomLEDScreenHandler>(),
			"led", led,
			"ledBackground", Prefab("Selector Square", typeof(SpriteRenderer), typeof(CustomLEDController)),
			"ledCollisionBox", box,
			"pointLight", Prefab("Point Light", typeof(Light)),
			"setPatternButton", Prefab("Pattern Button", typeof(SpriteRenderer), typeof(CustomLEDController)));
		string[] digits = { "zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine" };
		for (int i = 0; i < 10; i++) {
			Set(handler, digits[i], Engine.Prefab(Label("LED Number " + i, 0, 0, -0.01f, i.ToString(), null)));
		}
	}

	/// <summary>
	/// The pattern editor: a row of LED slots (each with a collider, for the drag and the "+"), the
	/// selection square, Set Pattern (its "Point Light" child glows the current colour), the mode
	/// titles, and the speed and gap columns.
	/// </summary>
	static void BuildPatternEditor(GameObject screens)
	{
		GameObject pointLight = Prefab("Point Light", typeof(Light));
		GameObject slot = SpritePrefab("LED Slot", 0.9f, 0.9f, typeof(CustomLEDController), typeof(VerticalLEDSlider));
		Set(slot.GetComponent<VerticalLEDSlider>(), "pointLight", pointLight);
		GameObject setPattern = SpritePrefab("Set Pattern Button", 1.6f, 0.6f, typeof(CustomLEDController), typeof(SetPatternButtonTouchHandler));
		Obj("Point Light", 0, 0, -0.1f, setPattern.transform, typeof(Light));
		Label("Text", 0, 0, -0.01f, "set pattern", setPattern.transform);
		AlternateCustomScreenInstantiator editor = Set(screens.GetComponent<AlternateCustomScreenInstantiator>(),
			"led", Prefab("Pattern LED", typeof(SpriteRenderer)),
			"ledBackground", slot,
			"plusSign", Engine.Prefab(Label("Plus Sign", 0, 0, 0, "+", null)),
			"pointLight", pointLight,
			"selectionSquare", Prefab("Selection Square", typeof(SpriteRenderer), typeof(CustomLEDController)),
			"setPatternButton", setPattern,
			"customText", Title("Custom Text", "custom"),
			"marchingText", Title("Marching Text", "march"),
			"streakingText", Title("Streaking Text", "streak"),
			"chaseText", Title("Chase Text", "chase"),
			"speedText", LitTitle("Speed Text", "speed"),
			"gapText", LitTitle("Gap Text", "gap"),
			"upArrow", SpritePrefab("Speed Arrows Up", 0.5f, 0.35f, typeof(CustomLEDController), typeof(SpeedArrowTouchHandler)),
			"downArrow", SpritePrefab("Speed Arrows Down", 0.5f, 0.35f, typeof(CustomLEDController), typeof(SpeedArrowTouchHandler)));
		string[] digits = { "one", "two", "three", "four", "five", "six", "seven", "eight", "nine" };
		for (int i = 1; i <= 9; i++) {
			Set(editor, digits[i - 1], Engine.Prefab(Label("Speed Numbers " + i, 0, 0, 0, i.ToString(), null,
				typeof(SpriteRenderer), typeof(CustomLEDController), typeof(NumberFloater))));
		}
	}

	/// <summary>A title that slides in (a text mesh with CustomLEDController).</summary>
	static GameObject Title(string name, string text)
	{
		return Engine.Prefab(Label(name, 0, 0, 0, text, null, typeof(CustomLEDController)));
	}

	/// <summary>A title with a "Point Light" child that takes the current colour.</summary>
	static GameObject LitTitle(string name, string text)
	{
		GameObject title = Title(name, text);
		Obj("Point Light", 0, 0, -0.1f, title.transform, typeof(Light));
		return title;
	}

	/// <summary>Rainbow: five LEDs with backgrounds and point lights, and its title.</summary>
	static void BuildRainbowScreen(GameObject screens)
	{
		Set(screens.GetComponent<ModesScreenHandler>(),
			"led", Prefab("Rainbow LED", typeof(SpriteRenderer)),
			"ledBackground", Prefab("Rainbow LED Background", typeof(SpriteRenderer), typeof(CustomLEDController)),
			"pointLight", Prefab("Point Light", typeof(Light)),
			"rainbowText", Title("Rainbow Text", "rainbow"));
	}
}
