// "Connected Scene", saving and sending patterns: the prefabs behind the core's "Save Button" (the
// shade and the save-pattern dialog with its Save and Cancel buttons, the name-exists message and
// the pattern-saved banner) and those of the saved-pattern list on "Screen Instantiator" (a row's
// name text, its background, its delete X and LED dots, the no-saved-patterns text, the spotlight).
using UnityEngine;

public static partial class Scenes
{
	static partial void BuildSavedPatternScreens(GameObject screens)
	{
		Set(GameObject.Find("Save Button").GetComponent<SaveButtonTouchHandler>(),
			"shade", Shade(),
			"savePatternDialog", SavePatternDialog());

		// A row: the name text at the row's top (x 0), its LED dots 0.58 below, 1 apart, centred.
		// The background's clone is the text's child 0, which the list takes for a row anchor by the
		// name "Border Line 1(Clone)"; a tap on it sends the pattern. The X sits at its right end.
		GameObject text = Prefab("Saved Pattern Text", typeof(CustomLEDController), typeof(TotalDistanceVerticalSlider));
		text.AddComponent<TextMesh>();
		GameObject background = SpritePrefab("Border Line 1", 4.6f, 1.1f, typeof(SavedPatternTouchHandler));
		background.GetComponent<BoxCollider2D>().offset = new Vector2(0, -0.28f);
		GameObject led = Prefab("Saved Pattern LED", typeof(SpriteRenderer), typeof(CustomLEDController), typeof(TotalDistanceVerticalSlider));
		led.transform.localScale = new Vector3(0.4f, 0.4f, 1);
		Obj("LED Glow", 0, 0, 0.01f, led.transform, typeof(SpriteRenderer));
		Set(screens.GetComponent<SavedPatternsScreenHandler>(),
			"textMesh", text,
			"textBackground", background,
			"deleteX", SpritePrefab("Delete X", 0.5f, 0.5f, typeof(DeleteXTouchHandler)),
			"led", led,
			"noSavedPatternsText", Engine.Prefab(Label("No Saved Patterns Text", 0, 0, 0, "no saved patterns", null, typeof(CustomLEDController))),
			"spotlight", Prefab("Saved Patterns Spotlight", typeof(Light)));
	}

	/// <summary>The shade behind the dialog: clear until it darkens; it takes no taps.</summary>
	static GameObject Shade()
	{
		GameObject shade = Prefab("Shade", typeof(DarkenShadeController));
		shade.AddComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
		shade.transform.localScale = new Vector3(6, 10, 1);
		return shade;
	}

	/// <summary>Slides in from the right: a title, the place of its handler's name field (x -1.875..1.875, y 0.75..1.75), Cancel and Save.</summary>
	static GameObject SavePatternDialog()
	{
		GameObject dialog = Prefab("Save Pattern Dialog", typeof(SpriteRenderer), typeof(SavePatternDialogHandler), typeof(CustomLEDController));
		Label("Title", 0, 2.2f, -0.1f, "name this pattern", dialog.transform);
		Obj("Name Field", 0, 1.25f, -0.05f, dialog.transform, typeof(SpriteRenderer));
		GameObject cancel = Sprite("Cancel Pattern Button", -1.2f, -0.8f, -0.1f, 1.8f, 0.8f, dialog.transform, typeof(CancelPatternButtonTouchHandler));
		Label("Text", 0, 0, -0.01f, "cancel", cancel.transform);
		GameObject save = Sprite("Save Pattern Button", 1.2f, -0.8f, -0.1f, 1.8f, 0.8f, dialog.transform, typeof(SavePatternButtonTouchHandler));
		Label("Text", 0, 0, -0.01f, "save", save.transform);

		// Fades in below the dialog, where the prefab stands, and out again.
		GameObject exists = Prefab("Pattern Name Exists Dialog", typeof(PatternNameExistsDialogController));
		exists.transform.localPosition = new Vector3(0, -2.3f, -0.5f);
		Obj("Pattern Name Already Exists_0", 0, 0, 0, exists.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
		Label("Pattern Name Already Exists_1", 0, 0, -0.01f, "that name is taken", exists.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		Set(dialog.GetComponent<SavePatternDialogHandler>(), "patternNameAlreadyExists", exists);

		// Slides in after a save; its light sways until the banner leaves.
		GameObject banner = Prefab("Pattern Saved Banner", typeof(SpriteRenderer), typeof(CustomLEDController));
		Label("Text", 0, 0, -0.1f, "pattern saved", banner.transform);
		Obj("Point Light (1)", 0, 0, -1, banner.transform, typeof(Light), typeof(MoveLeftAndRight));
		Set(save.GetComponent<SavePatternButtonTouchHandler>(), "patternSavedConfirmationBanner", banner);
		return dialog;
	}
}
