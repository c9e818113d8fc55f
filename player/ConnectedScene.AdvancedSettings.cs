// "Connected Scene": the advanced settings (AdvancedSettingsScreenHandler's "Canvas") and the canvases
// its PersonalTouchHandler buttons bring in, as prefabs named as GetRidOfScreen, TCPSender and
// PersonalTouchHandler find their clones. The buttons are Inspector bindings to PersonalTouchHandler.
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static partial void BuildAdvancedSettingsScreens(GameObject screens)
	{
		// The update check's answers: TCPSender finds "updateLogo(Clone)" and calls its handler.
		GameObject noUpdate = MessageCanvas("No Update Canvas", null, "noUpdateOk");
		GameObject logo = Prefab("updateLogo", typeof(SpriteRenderer), typeof(CustomLEDController), typeof(PersonalTouchHandler));
		Inspector(logo.GetComponent<PersonalTouchHandler>(), "noUpdateCanvas", noUpdate);
		Inspector(logo.GetComponent<PersonalTouchHandler>(), "hsmiley", SlidingPrefab("Happy Smiley", null));
		Inspector(logo.GetComponent<PersonalTouchHandler>(), "ssmiley", SlidingPrefab("Sad Smiley", null));
		Inspector(logo.GetComponent<PersonalTouchHandler>(), "available", SlidingPrefab("Update Available", "update available"));
		Inspector(logo.GetComponent<PersonalTouchHandler>(), "navailable", SlidingPrefab("No Update Available", "no update available"));
		Inspector(logo.GetComponent<PersonalTouchHandler>(), "noInternetCanvas", MessageCanvas("No Internet Canvas", "the controller could not reach the internet", "okButtonPressed"));

		// The update itself: TCPSender ends it through "Progress Bar Canvas(Clone)" after 60 s.
		GameObject progress = MessageCanvas("Progress Bar Canvas", "updating the controller", null, typeof(Progress));
		GameObject bar = Sized(Obj("Foreground", 0, -1, 0, progress.transform, typeof(RectTransform)), 4, 0.4f);
		bar.AddComponent<Image>().fillAmount = 0;
		Inspector(progress.GetComponent<PersonalTouchHandler>(), "updateCompleteCanvas", MessageCanvas("Update Complete Canvas", "update complete", "okButtonPressed"));

		GameObject delete = MessageCanvas("Delete Canvas", "delete all schedules?", null);
		PersonalTouchHandler deleteHandler = delete.GetComponent<PersonalTouchHandler>();
		Labelled(ButtonObj("Yes Button", -1.2f, -2, 2, 1, delete.transform, deleteHandler, "deleteYesPressed"), "yes");
		Labelled(ButtonObj("No Button", 1.2f, -2, 2, 1, delete.transform, deleteHandler, "okButtonPressed"), "no");
		Inspector(deleteHandler, "schedulesDeletedCanvas", MessageCanvas("Schedules Deleted Canvas", "all schedules deleted", "okButtonPressed"));

		// The advanced settings screen.
		GameObject canvas = Engine.Prefab(CanvasObj("Canvas", 0, 0, 0, 5.625f, 10, null, typeof(CustomLEDController), typeof(PersonalTouchHandler)));
		PersonalTouchHandler buttons = canvas.GetComponent<PersonalTouchHandler>();
		UIText("Title", 0, 3.8f, 5, 0.8f, "advanced settings", canvas.transform);
		GameObject check = ButtonObj("Check Update Button", 0, 2.6f, 4.4f, 0.9f, canvas.transform, buttons, "checkUpdate");
		UIText("Update Button Text", 0.3f, 0, 3.6f, 0.9f, "check for update", check.transform);
		Obj("icon", -1.8f, 0, 0, check.transform, typeof(SpriteRenderer));

		GameObject order = Sized(Obj("Color Order Dropdown", 0, 1.3f, 0, canvas.transform, typeof(RectTransform)), 4.4f, 0.9f);
		order.AddComponent<Image>();
		Dropdown dropdown = order.AddComponent<Dropdown>();
		dropdown.captionText = UIText("Label", 0, 0, 4.4f, 0.9f, "select one", order.transform).GetComponent<Text>();
		foreach (string option in new[] { "RGB", "GRB", "RGB, two strands", "GRB, two strands" }) {
			dropdown.options.Add(new Dropdown.OptionData(option));
		}
		dropdown.onValueChanged.AddPersistentListener(buttons, "changeOrder");
		buttons.myDropDown = dropdown;

		Labelled(ButtonObj("Delete Schedules Button", 0, 0, 4.4f, 0.9f, canvas.transform, buttons, "deleteButtonPressed"), "delete all schedules");
		Labelled(ButtonObj("House Wifi Button", 0, -1.3f, 4.4f, 0.9f, canvas.transform, buttons, "changeToHouseWifi"), "change to house wifi");
		Labelled(ButtonObj("Controller Wifi Button", 0, -2.6f, 4.4f, 0.9f, canvas.transform, buttons, "changeToControllerWifi"), "change to controller wifi");

		Inspector(buttons, "icon", logo);
		Inspector(buttons, "updateText", SlidingPrefab("checkingUpdateText", "checking for update"));
		Inspector(buttons, "progressCanvas", progress);
		Inspector(buttons, "deleteCanvas", delete);
		Inspector(buttons, "personalCanvas", MessageCanvas("Personal Canvas", "the controller is already on your house wifi", "okButtonPressed"));
		Inspector(buttons, "controllerCanvas", MessageCanvas("Controller Canvas", "the controller is already on its own wifi", "okButtonPressed"));
		Inspector(buttons, "changeWifi", Prefab("ChangeWifiTCP", typeof(ChangeWifiTCP)));
		GameObject slider = Prefab("Slide Handler", typeof(SelectWifiSlideHandler));
		SlideHandler(slider);
		Inspector(buttons, "slider", slider);

		AdvancedSettingsScreenHandler advanced = screens.GetComponent<AdvancedSettingsScreenHandler>() ?? screens.AddComponent<AdvancedSettingsScreenHandler>();
		Inspector(advanced, "canvas", canvas);
		// A scene object can only point at the prefab's dropdown, not at a clone made later.
		advanced.myDropDown = dropdown;
	}

	/// <summary>A full-screen canvas prefab that slides in, with a message and, if okMethod is given, an OK button bound to its PersonalTouchHandler.</summary>
	static GameObject MessageCanvas(string name, string message, string okMethod, params System.Type[] more)
	{
		GameObject g = Engine.Prefab(CanvasObj(name, 0, 0, 0, 5.625f, 10, null, typeof(CustomLEDController), typeof(PersonalTouchHandler)));
		foreach (System.Type t in more) {
			g.AddComponent(t);
		}
		if (message != null) {
			UIText("Message", 0, 1, 5, 1, message, g.transform);
		}
		if (okMethod != null) {
			Labelled(ButtonObj("OK Button", 0, -3, 2, 1, g.transform, g.GetComponent<PersonalTouchHandler>(), okMethod), "ok");
		}
		return g;
	}

	/// <summary>A sprite or, given text, a text mesh prefab that slides (CustomLEDController).</summary>
	static GameObject SlidingPrefab(string name, string text)
	{
		if (text != null) {
			return TextPrefab(name, text);
		}
		return Prefab(name, typeof(SpriteRenderer), typeof(CustomLEDController));
	}

	static GameObject Labelled(GameObject button, string text)
	{
		UIText("Text", 0, 0, ((RectTransform)button.transform).sizeDelta.x, 1, text, button.transform);
		return button;
	}

	/// <summary>Sets a [SerializeField] field, as the Inspector does.</summary>
	static void Inspector(object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).SetValue(target, value);
	}
}
