// "Connected Scene": the advanced settings (AdvancedSettingsScreenHandler's "Canvas") and the canvases
// its PersonalTouchHandler buttons bring in, as prefabs named as GetRidOfScreen, TCPSender and
// PersonalTouchHandler find their clones. The buttons are Inspector bindings to PersonalTouchHandler.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static partial void BuildAdvancedSettingsScreens(GameObject screens)
	{
		// The update check's answers: TCPSender finds "updateLogo(Clone)" and calls its handler.
		GameObject logo = Prefab("updateLogo", typeof(SpriteRenderer), typeof(CustomLEDController), typeof(PersonalTouchHandler));
		Set(logo.GetComponent<PersonalTouchHandler>(),
			"noUpdateCanvas", MessageCanvas("No Update Canvas", null, "noUpdateOk"),
			"hsmiley", SlidingPrefab("Happy Smiley", null),
			"ssmiley", SlidingPrefab("Sad Smiley", null),
			"available", SlidingPrefab("Update Available", "update available"),
			"navailable", SlidingPrefab("No Update Available", "no update available"),
			"noInternetCanvas", MessageCanvas("No Internet Canvas", "the controller could not reach the internet", "okButtonPressed"));

		// The update itself: TCPSender ends it through "Progress Bar Canvas(Clone)" after 60 s.
		GameObject progress = MessageCanvas("Progress Bar Canvas", "updating the controller", null, typeof(Progress));
		Sized(Obj("Foreground", 0, -1, 0, progress.transform, typeof(RectTransform)), 4, 0.4f).AddComponent<Image>().fillAmount = 0;
		Set(progress.GetComponent<PersonalTouchHandler>(), "updateCompleteCanvas", MessageCanvas("Update Complete Canvas", "update complete", "okButtonPressed"));
		// TCPSender's own update (after "updateFlag" is answered "True") shows the same canvas.
		Set(GameObject.Find("HTTP Request Handler").GetComponent<TCPSender>(), "progressCanvas", progress);

		GameObject delete = MessageCanvas("Delete Canvas", "delete all schedules?", null);
		PersonalTouchHandler deleteHandler = delete.GetComponent<PersonalTouchHandler>();
		Labelled(ButtonObj("Yes Button", -1.2f, -2, 2, 1, delete.transform, deleteHandler, "deleteYesPressed"), "yes");
		Labelled(ButtonObj("No Button", 1.2f, -2, 2, 1, delete.transform, deleteHandler, "okButtonPressed"), "no");
		Set(deleteHandler, "schedulesDeletedCanvas", MessageCanvas("Schedules Deleted Canvas", "all schedules deleted", "okButtonPressed"));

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

		Labelled(ButtonObj("Delete Schedules Button", 0, 0, 4.4f, 0.9f, canvas.transform, buttons, "deleteButtonPressed"), "delete all schedules");
		Labelled(ButtonObj("House Wifi Button", 0, -1.3f, 4.4f, 0.9f, canvas.transform, buttons, "changeToHouseWifi"), "change to house wifi");
		Labelled(ButtonObj("Controller Wifi Button", 0, -2.6f, 4.4f, 0.9f, canvas.transform, buttons, "changeToControllerWifi"), "change to controller wifi");

		GameObject slider = Prefab("Slide Handler", typeof(SelectWifiSlideHandler));
		SlideHandler(slider);
		Set(buttons,
			"myDropDown", dropdown,
			"icon", logo,
			"updateText", SlidingPrefab("checkingUpdateText", "checking for update"),
			"progressCanvas", progress,
			"deleteCanvas", delete,
			"personalCanvas", MessageCanvas("Personal Canvas", "the controller is already on your house wifi", "okButtonPressed"),
			"controllerCanvas", MessageCanvas("Controller Canvas", "the controller is already on its own wifi", "okButtonPressed"),
			"changeWifi", Prefab("ChangeWifiTCP", typeof(ChangeWifiTCP)),
			"slider", slider);

		// A scene object can only point at the prefab's dropdown, not at a clone made later.
		Set(screens.GetComponent<AdvancedSettingsScreenHandler>(), "canvas", canvas, "myDropDown", dropdown);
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
}
