// "Connected Scene": the scene the app starts in. Built by the player as the scene file would hold it.
using UnityEngine;

public static partial class Scenes
{
	static void BuildConnectedScene()
	{
		Obj("Main Camera", 0, 0, -10, null, typeof(Camera));
		GameObject screens = Obj("Screen Instantiator", 0, 0, 0, null);

		BuildPatternScreens(screens);
		BuildSavedPatternScreens(screens);
		BuildTimerScreens(screens);
		BuildAdvancedSettingsScreens(screens);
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
