// "Wifi Selection Screen": the first connection. Built by the player as the scene file would hold it.
// The tutorial pages ask for the home network's name and password, WifiConnector sends them to the
// controller's own address, the change-wifi canvas asks the user to go back to the home network, and
// the "Connecting" letters move while the app waits for the controller's hello. The logo hides the
// debug mode (20 taps).
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
	static void BuildWifiSelectionScreen()
	{
		// A UI input field (w x h units) on a canvas: a tap focuses it, typing fills it.
		InputField InputBox(string name, float x, float y, float w, float h, Transform parent)
		{
			GameObject g = Sized(new GameObject(name, typeof(RectTransform)), w, h);
			g.transform.SetParent(parent, false);
			g.transform.localPosition = new Vector3(x, y, 0);
			g.AddComponent<Image>();
			return g.AddComponent<InputField>();
		}

		// A slide with a message and a retry button that reloads this scene.
		GameObject RetrySlide(string name, string text)
		{
			GameObject slide = Engine.Prefab(CanvasObj(name, 0, 0, 0, 5, 4, null, typeof(CustomLEDController), typeof(RetryButtonTouchHandler)));
			UIText("Text", 0, 0.8f, 4.6f, 1.6f, text, slide.transform);
			ButtonObj("Retry Button", 0, -1.2f, 2, 0.8f, slide.transform, slide.GetComponent<RetryButtonTouchHandler>(), "WifiSceneRetryTouched");
			return slide;
		}

		Obj("Main Camera", 0, 0, -10, null, typeof(Camera));
		Obj("Debug Checker", 0, 0, 0, null, typeof(DebugChecker));
		Obj("Public GameObject Holder", 0, 0, 0, null, typeof(PublicGameObjectHolder));
		Sprite("Logo", 0, 4, 0, 3, 1, null, typeof(BraderixLogoTouchHandler));

		// Page 2 (a prefab the Next button slides in): the home network's name and password, and Connect.
		GameObject tutorial2 = Engine.Prefab(CanvasObj("Tutorial2 Canvas", 0, 0, 0, 5, 7, null, typeof(CustomLEDController)));
		UIText("Text", 0, 2.6f, 4.6f, 1.4f, "Enter your home Wi-Fi's name and password, then tap Connect.", tutorial2.transform);
		UIText("Wifi Name Label", 0, 1.5f, 4, 0.5f, "Wi-Fi name", tutorial2.transform);
		InputField nameInput = InputBox("Wifi Name Field", 0, 0.9f, 4, 0.7f, tutorial2.transform);
		UIText("Wifi Password Label", 0, 0, 4, 0.5f, "Password", tutorial2.transform);
		InputField pwInput = InputBox("Wifi Password Field", 0, -0.6f, 4, 0.7f, tutorial2.transform);
		GameObject connect = ButtonObj("Connect Button", 0, -2.5f, 2.5f, 0.8f, tutorial2.transform, null, null);
		ConnectButtonTouchHandler connectHandler = connect.AddComponent<ConnectButtonTouchHandler>();
		connectHandler.nameInput = nameInput;
		connectHandler.pwInput = pwInput;
		connect.GetComponent<Button>().onClick.AddPersistentListener(connectHandler, "connectTouched");

		// Page 1, in the scene: join the controller's own network, then Next.
		GameObject tutorial1 = CanvasObj("Tutorial1 Canvas", 0, 0, 0, 5, 7, null, typeof(CustomLEDController));
		UIText("Text", 0, 1.5f, 4.6f, 3, "Connect your phone to the controller's own Wi-Fi, then tap Next.", tutorial1.transform);
		GameObject next = ButtonObj("Next Button", 0, -2.5f, 2.5f, 0.8f, tutorial1.transform, null, null);
		TutorialNextButtonTouchHandler nextHandler = next.AddComponent<TutorialNextButtonTouchHandler>();
		Set(nextHandler, "tutorial2Canvas", tutorial2);
		next.GetComponent<Button>().onClick.AddPersistentListener(nextHandler, "nextTouched");

		// After "OK" from the controller: go back to the home network, then OK.
		GameObject changeWifi = Engine.Prefab(CanvasObj("Change Wifi Canvas", 0, 0, 0, 5, 7, null, typeof(CustomLEDController)));
		UIText("Text", 0, 1.5f, 4.6f, 3, "The controller is joining your home Wi-Fi. Connect your phone to your home Wi-Fi, then tap OK.", changeWifi.transform);
		GameObject ok = ButtonObj("OK Button", 0, -2.5f, 2.5f, 0.8f, changeWifi.transform, null, null);
		OKButtonHandler okHandler = ok.AddComponent<OKButtonHandler>();
		ok.GetComponent<Button>().onClick.AddPersistentListener(okHandler, "okTouched");

		Set(Obj("Tutorial Controller", 0, 0, 0, null, typeof(TutorialController)).GetComponent<TutorialController>(),
			"changeWifiBanner", changeWifi,
			"wrongWifiSlide", RetrySlide("Wrong Wifi Slide", "The controller did not join your home Wi-Fi. Check its name and password and retry."));

		Set(Obj("Wifi Connector", 0, 0, 0, null, typeof(WifiConnector)).GetComponent<WifiConnector>(),
			"connectionFailedSlide", RetrySlide("Connection Failed Slide", "Could not reach the controller. Connect your phone to its own Wi-Fi and retry."));

		// "Connecting" and its three dots: letters 1 to 13 wait off screen until OK moves them in.
		Obj("Connecting Text", 0, 0, 0, null, typeof(EllipsisController));
		for (int i = 1; i < 14; i++) {
			Obj("Connecting Text " + i, -10, 0, 0, null, typeof(SpriteRenderer), typeof(ConnectingTextMovementController));
		}
	}
}
