// "Bluetooth Scene": moving the controller to the home network. Built by the player as the scene file would hold it.
// ChangeWifiTCP and "Slide Handler" come with the scene, since the ones made before the load do not
// survive it; the scan screen is what InstantiateScanningScreen, ScanButtonTouchHandler,
// ScanningTextController and FoundWiFiController put up and find.
using UnityEngine;

public static partial class Scenes
{
	static void BuildBluetoothScene()
	{
		Obj("Main Camera", 0, 0, -10, null, typeof(Camera));
		Obj("ChangeWifiTCP", 0, 0, 0, null, typeof(ChangeWifiTCP));
		SlideHandler(Obj("Slide Handler", 0, 0, 0, null, typeof(SelectWifiSlideHandler)));

		GameObject creator = Obj("Screen Creator", 0, 0, 0, null, typeof(InstantiateScanningScreen), typeof(FoundWiFiController));
		InstantiateScanningScreen scanning = creator.GetComponent<InstantiateScanningScreen>();
		scanning.slideMenuIcon = BlankPrefab("Slide Menu Icon");
		scanning.solidTopBorder = BlankPrefab("Solid Top Border");

		GameObject scanButton = Engine.Prefab(Sprite("Scan Button", 0, 0, 0, 2.5f, 2.5f, null, typeof(ScanButtonTouchHandler), typeof(FadeAndDestroy)));
		Label("Scan Text", 0, -1.6f, 0, "scan", scanButton.transform);
		ScanButtonTouchHandler scan = scanButton.GetComponent<ScanButtonTouchHandler>();
		scan.pressedScanButton = BlankPrefab("Pressed Scan Button");
		GameObject scanningText = Prefab("Scanning Text", typeof(TextMesh), typeof(ScanningTextController));
		scanningText.GetComponent<TextMesh>().text = "scanning";
		ScanningTextController dots = scanningText.GetComponent<ScanningTextController>();
		// The dots fade in from clear.
		dots.redEllipsis = BlankPrefab("Red Ellipsis Dots", typeof(EllipsisDotController));
		dots.greenEllipsis = BlankPrefab("Green Ellipsis Dots", typeof(EllipsisDotController));
		dots.blueEllipsis = BlankPrefab("Blue Ellipsis Dots", typeof(EllipsisDotController));
		foreach (GameObject dot in new[] { dots.redEllipsis, dots.greenEllipsis, dots.blueEllipsis }) {
			dot.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, 0);
		}
		scan.scanningText = scanningText;
		scanning.scanButton = scanButton;

		FoundWiFiController found = creator.GetComponent<FoundWiFiController>();
		found.foundWiFi1 = Prefab("Found WiFi 1", typeof(TextMesh), typeof(VerticalSlide));
		found.foundWiFi1.GetComponent<TextMesh>().text = "controller 1";
		found.foundWiFi2 = Prefab("Found WiFi 2", typeof(TextMesh), typeof(VerticalSlide));
		found.foundWiFi2.GetComponent<TextMesh>().text = "controller 2";
	}

	/// <summary>A blank sprite prefab with no collider (missing art).</summary>
	static GameObject BlankPrefab(string name, params System.Type[] components)
	{
		GameObject g = Prefab(name, components);
		if (g.GetComponent<SpriteRenderer>() == null) {
			g.AddComponent<SpriteRenderer>();
		}
		return g;
	}

	/// <summary>
	/// SelectWifiSlideHandler's screens: the changing-wifi text, its countdown, the instructions and
	/// the failed screen, whose retry button reloads this scene (RetryButtonTouchHandler.retryTouched).
	/// </summary>
	static void SlideHandler(GameObject handler)
	{
		GameObject failed = Engine.Prefab(CanvasObj("Connection Failed Screen", 0, 0, 0, 5.625f, 10, null, typeof(CustomLEDController), typeof(RetryButtonTouchHandler)));
		UIText("Connection Failed Text", 0, 1.5f, 5, 1, "could not connect to the controller", failed.transform);
		GameObject retry = ButtonObj("Retry Button", 0, -1.5f, 3, 1, failed.transform, failed.GetComponent<RetryButtonTouchHandler>(), "retryTouched");
		UIText("Retry Text", 0, 0, 3, 1, "retry", retry.transform);
		Set(handler.GetComponent<SelectWifiSlideHandler>(),
			"changingWifiText", TextPrefab("Changing Wifi Text", "the controller is changing to its own wifi"),
			"countdownText", TextPrefab("Countdown Text", ""),
			"changeWifiInstructions", TextPrefab("Change Wifi Instructions", "the controller did not answer: change its wifi by hand"),
			"connectionFailedScreen", failed);
	}

	/// <summary>A text mesh prefab that slides (CustomLEDController).</summary>
	static GameObject TextPrefab(string name, string text)
	{
		GameObject g = Prefab(name, typeof(TextMesh), typeof(CustomLEDController));
		g.GetComponent<TextMesh>().text = text;
		return g;
	}
}
