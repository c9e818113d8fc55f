// "Connected Scene", saving and sending patterns: the prefabs behind the core's "Save Button" (the
// shade and the save-pattern dialog with its name field, Save and Cancel buttons, the name-exists
// message and the pattern-saved banner) and those of the saved-pattern list on "Screen Instantiator"
// (a row's name text, its background, its delete X and LED dots, the no-saved-patterns text and
// the spotlight). Built as the scene and prefab files would hold them; no logic lives here.
using System.Reflection;
using UnityEngine;

public static partial class Scenes
{
	static partial void BuildSavedPatternScreens(GameObject screens)
	{
		GameObject save = GameObject.Find("Save Button");
		SaveButtonTouchHandler saveButton = save == null ? null : save.GetComponent<SaveButtonTouchHandler>();
		if (saveButton != null) {
			SetPrefabField(saveButton, "savePatternDialog", SavePatternDialog());
			SetPrefabField(saveButton, "shade", Shade());
		}

		SavedPatternsScreenHandler list = screens.GetComponent<SavedPatternsScreenHandler>();
		if (list != null) {
			GameObject text = Prefab("Saved Pattern Text", typeof(CustomLEDController), typeof(TotalDistanceVerticalSlider));
			text.AddComponent<TextMesh>();
			SetPrefabField(list, "textMesh", text);
			// The row's background: its clone is the name text's child 0, which the list takes for a
			// row anchor by the name "Border Line 1(Clone)". A tap on it sends the pattern.
			GameObject background = Prefab("Border Line 1", typeof(SavedPatternTouchHandler));
			background.AddComponent<SpriteRenderer>();
			BoxCollider2D row = background.AddComponent<BoxCollider2D>();
			row.size = new Vector2(4.6f, 1.1f);
			row.offset = new Vector2(0, -0.28f);
			SetPrefabField(list, "textBackground", background);
			GameObject deleteX = Prefab("Delete X", typeof(DeleteXTouchHandler));
			deleteX.AddComponent<SpriteRenderer>();
			deleteX.AddComponent<BoxCollider2D>().size = new Vector2(0.5f, 0.5f);
			SetPrefabField(list, "deleteX", deleteX);
			GameObject led = Prefab("Saved Pattern LED", typeof(SpriteRenderer), typeof(CustomLEDController), typeof(TotalDistanceVerticalSlider));
			led.transform.localScale = new Vector3(0.4f, 0.4f, 1);
			Obj("LED Glow", 0, 0, 0.01f, led.transform, typeof(SpriteRenderer));
			SetPrefabField(list, "led", led);
			GameObject empty = Prefab("No Saved Patterns Text", typeof(CustomLEDController));
			empty.AddComponent<TextMesh>().text = "No saved patterns";
			SetPrefabField(list, "noSavedPatternsText", empty);
			SetPrefabField(list, "spotlight", Prefab("Saved Patterns Spotlight", typeof(Light)));
		}
	}

	/// <summary>The dialog that slides in over the shade: a name field (drawn by its handler), Save and Cancel.</summary>
	static GameObject SavePatternDialog()
	{
		GameObject dialog = Prefab("Save Pattern Dialog", typeof(SpriteRenderer), typeof(SavePatternDialogHandler), typeof(CustomLEDController));
		Label("Save Pattern Title", 0, 2.1f, -0.1f, "Name this pattern", dialog.transform);
		// Under the handler's text field, which spans x -1.875..1.875, y 0.75..1.75.
		Obj("Name Field Background", 0, 1.25f, -0.05f, dialog.transform, typeof(SpriteRenderer));
		GameObject saveButton = Sprite("Save Pattern Button", 1.2f, -0.8f, -0.1f, 1.8f, 0.8f, dialog.transform, typeof(SavePatternButtonTouchHandler));
		Label("Save Text", 0, 0, -0.01f, "Save", saveButton.transform);
		GameObject cancelButton = Sprite("Cancel Pattern Button", -1.2f, -0.8f, -0.1f, 1.8f, 0.8f, dialog.transform, typeof(CancelPatternButtonTouchHandler));
		Label("Cancel Text", 0, 0, -0.01f, "Cancel", cancelButton.transform);
		SetPrefabField(dialog.GetComponent<SavePatternDialogHandler>(), "patternNameAlreadyExists", PatternNameExistsDialog());
		SetPrefabField(saveButton.GetComponent<SavePatternButtonTouchHandler>(), "patternSavedConfirmationBanner", PatternSavedBanner());
		return dialog;
	}

	/// <summary>The shade darkening the screen behind the dialog: clear until it darkens, no collider.</summary>
	static GameObject Shade()
	{
		GameObject shade = Prefab("Shade", typeof(DarkenShadeController));
		shade.AddComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
		shade.transform.localScale = new Vector3(6, 10, 1);
		return shade;
	}

	/// <summary>Fades in below the dialog, at the prefab's own place, and out again.</summary>
	static GameObject PatternNameExistsDialog()
	{
		GameObject message = Prefab("Pattern Name Exists Dialog", typeof(PatternNameExistsDialogController));
		message.transform.localPosition = new Vector3(0, -2.3f, -0.5f);
		Obj("Pattern Name Already Exists_0", 0, 0, 0, message.transform, typeof(SpriteRenderer)).GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
		GameObject text = Label("Pattern Name Already Exists_1", 0, 0, -0.01f, "A pattern with this name already exists", message.transform);
		text.AddComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		return message;
	}

	/// <summary>Slides in after a save; its light sways until the banner leaves.</summary>
	static GameObject PatternSavedBanner()
	{
		GameObject banner = Prefab("Pattern Saved Banner", typeof(SpriteRenderer), typeof(CustomLEDController));
		Label("Pattern Saved Text", 0, 0, -0.1f, "Pattern saved", banner.transform);
		Obj("Point Light (1)", 0, 0, -1, banner.transform, typeof(Light), typeof(MoveLeftAndRight));
		return banner;
	}

	/// <summary>Sets a serialized field, as the Inspector does.</summary>
	static void SetPrefabField(Component target, string field, GameObject value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}
}
