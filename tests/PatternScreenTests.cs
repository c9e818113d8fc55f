// The slide menu and the colour screens, through the real Connected Scene: the menu, the custom
// LED screen, the pattern editor in its four modes and rainbow.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class PatternScreenTests
{
	const float MenuHomeX = -8.8f, MenuOpenX = -3.375f;

	/// <summary>The app on its home screen with a strip of the given length saved and on the controller.</summary>
	static AppRun Home(int lights = 30)
	{
		AppRun app = new AppRun(new ControllerStandIn(joined: true, lights: lights), "Light Number", lights);
		Assert.True(app.WaitUntil(() => PlayerPrefs.GetString("IPAddress") == "127.0.0.1"));
		app.Wait(1);
		return app;
	}

	static float MenuX(AppRun app) { return app.Find("Slide Menu").transform.position.x; }

	/// <summary>Opens the menu by its icon and taps an entry; the screens have time to slide.</summary>
	static void Open(AppRun app, string entry)
	{
		app.Tap("Slide Menu Icon(Clone)");
		app.Wait(1);
		app.Tap(entry);
		app.Wait(2);
	}

	static List<string> Sent(AppRun app, int port) { return app.Controller.ReceivedOn(port); }

	static void AssertNoException()
	{
		Assert.DoesNotContain(Engine.Log.ToList(), line => line.Contains("Exception:"));
	}

	static string Rgb(Color c, float factor = 1)
	{
		return (int)(255 * c.r * factor) + "&" + (int)(255 * c.g * factor) + "&" + (int)(255 * c.b * factor);
	}

	/// <summary>The light the user sees on pattern LED n (1 = the first).</summary>
	static Color LedColor(AppRun app, int n)
	{
		return app.Find("LED " + n).GetComponentInChildren<Light>().color;
	}

	[Fact]
	public void SlideMenuOpensByIconOrDragAndEachEntryOpensItsScreen()
	{
		using (AppRun app = Home()) {
			app.Tap("Slide Menu Icon(Clone)");
			app.Wait(1);
			Assert.Equal(MenuOpenX, MenuX(app), 2);
			Assert.Equal(-1.4f, app.Find("Home Entry").transform.position.x, 1);
			app.Driver.Tap(1.5f, -3);
			app.Wait(1);
			Assert.Equal(MenuHomeX, MenuX(app), 2);

			// From the screen's left edge across half of it: open; back left: home.
			app.Driver.Drag(-2.7f, -3, 1.5f, -3);
			app.Wait(1);
			Assert.Equal(MenuOpenX, MenuX(app), 2);
			app.Driver.Drag(0, -3, -2.7f, -3);
			app.Wait(1);
			Assert.Equal(MenuHomeX, MenuX(app), 2);

			string[][] screens = {
				new[] { "Custom LED Entry", "LED Movement Box(Clone)" },
				new[] { "Custom Pattern Entry", "Custom Text(Clone)" },
				new[] { "March Entry", "Marching Text(Clone)" },
				new[] { "Streak Entry", "Streaking Text(Clone)" },
				new[] { "Chase Entry", "Chase Text(Clone)" },
				new[] { "Rainbow Entry", "Rainbow Text(Clone)" },
				new[] { "Home Entry", "Home Text(Clone)" },
			};
			string before = "Home Text(Clone)";
			foreach (string[] s in screens) {
				Open(app, s[0]);
				Assert.True(app.Shows(s[1]), s[0] + " shows no " + s[1]);
				Assert.False(app.Shows(before), s[0] + " leaves " + before);
				Assert.Equal(MenuHomeX, MenuX(app), 2);
				before = s[1];
			}
			AssertNoException();
			Open(app, "Timer Entry");
			Assert.False(app.Shows("Home Text(Clone)"));
			Assert.True(app.WaitUntil(() => Sent(app, ControllerStandIn.CommandPort).Contains("getTimeStamp")));
		}
	}

	[Fact]
	public void CustomLEDScreenScrollsTheStripAndColoursTheCentredLED()
	{
		using (AppRun app = Home(30)) {
			Open(app, "Custom LED Entry");
			Assert.Equal(19, Engine.Objects().Count(g => g.name == "Custom LED(Clone)"));
			// No pattern to save here: the Save button goes.
			Assert.Equal(7, app.Find("Save Button").transform.position.y, 2);
			Assert.Contains("0&0&0", Sent(app, ControllerStandIn.ColorPort));

			app.Driver.Tap(1, 0);
			Assert.True(app.WaitUntil(() => app.Controller.Colors[0] != "255&255&255" && app.Controller.Colors[0] != "0&0&0"));
			string first = app.Controller.Colors[0];
			Assert.Contains("1&0&" + first, Sent(app, ControllerStandIn.ColorPort));

			app.Driver.Drag(1.5f, 3.5f, -1.5f, 3.5f, 0.2f);
			app.Wait(2);
			Assert.Equal("4", Number(Centred(app)));
			app.Driver.Tap(-1, -1);
			Assert.True(app.WaitUntil(() => app.Controller.Colors[3] != "255&255&255" && app.Controller.Colors[3] != first));
			Assert.Contains("1&3&" + app.Controller.Colors[3], Sent(app, ControllerStandIn.ColorPort));
			Assert.Equal(first, app.Controller.Colors[0]);
			AssertNoException();
		}
	}

	/// <summary>The custom LED at the centre (the current one) and its number as shown under it.</summary>
	static GameObject Centred(AppRun app)
	{
		return Engine.Objects().Single(g => g.name == "Custom LED(Clone)" && Mathf.Abs(g.transform.position.x) < 0.01f);
	}

	static string Number(GameObject led)
	{
		return string.Concat(led.GetComponentsInChildren<TextMesh>().OrderBy(t => t.transform.position.x).Select(t => t.text));
	}

	static void Scroll(AppRun app, int drags, float by)
	{
		for (int i = 0; i < drags; i++) {
			app.Driver.Drag(by / 2, 3.5f, -by / 2, 3.5f, 0.2f);
			app.Wait(1);
		}
		app.Wait(1);
	}

	[Fact]
	public void TheStripBuildsLEDsPastTheFirstNineteenAndRelightsOnesScrolledBack()
	{
		using (AppRun app = Home(30)) {
			Open(app, "Custom LED Entry");
			Scroll(app, 5, 5);
			GameObject led = Centred(app);
			Assert.Equal("26", Number(led));
			app.Driver.Tap(1, 0);
			Assert.True(app.WaitUntil(() => app.Controller.Colors[25] != "255&255&255" && app.Controller.Colors[25] != "0&0&0"));
			Assert.Contains("1&25&" + app.Controller.Colors[25], Sent(app, ControllerStandIn.ColorPort));
			Color lit = led.GetComponentInChildren<Light>().color;

			// Ten to the left of it, LED 26 is gone; back again, it is built anew and lit as it was.
			Scroll(app, 2, -5);
			Assert.Equal("16", Number(Centred(app)));
			Assert.True(led == null);
			Scroll(app, 2, 5);
			led = Centred(app);
			Assert.Equal("26", Number(led));
			Color again = led.GetComponentInChildren<Light>().color;
			Assert.True(Mathf.Abs(lit.r - again.r) < 0.001f && Mathf.Abs(lit.g - again.g) < 0.001f && Mathf.Abs(lit.b - again.b) < 0.001f, again + " is not " + lit);
			AssertNoException();
		}
	}

	[Fact]
	public void PatternEditorBuildsAndSendsAPatternInEachMode()
	{
		using (AppRun app = Home()) {
			string[] modes = { "Custom Pattern Entry", "March Entry", "Streak Entry", "Chase Entry" };
			for (int k = 0; k < modes.Length; k++) {
				string mode = modes[k];
				Open(app, mode);
				Assert.Equal(0, app.Find("LED 1").transform.position.x, 2);
				Assert.Equal(1, app.Find("Plus Sign Button").transform.position.x, 2);

				app.Tap("Plus Sign Button");
				app.Wait(1.5f);
				app.Tap("Plus Sign Button");
				app.Wait(1.5f);
				Assert.Equal(0, app.Find("LED 3").transform.position.x, 2);
				app.Driver.Tap(1, 0);
				app.Driver.Drag(0, 3.5f, 1, 3.5f, 0.2f);
				app.Wait(1.5f);
				Assert.Equal(0, app.Find("LED 2").transform.position.x, 2);
				// Another colour for LED 2 in each mode (it was born with the last one picked).
				app.Driver.Tap(-1, 0.1f - 0.4f * k);
				Color one = LedColor(app, 1), two = LedColor(app, 2), three = LedColor(app, 3);
				Assert.NotEqual(one, two);
				Assert.NotEqual(two, three);

				string expected;
				if (mode == "Custom Pattern Entry") {
					expected = "custom&3&" + Rgb(one) + "&" + Rgb(two) + "&" + Rgb(three);
				}
				else {
					// Speed 1 to 3; streak: a gap of 2.
					app.Tap("Speed Arrows Up(Clone)");
					app.Tap("Speed Arrows Up(Clone)");
					app.Wait(1.5f);
					Assert.Equal("3", app.Find("Speed Numbers 3(Clone)").GetComponent<TextMesh>().text);
					if (mode == "March Entry") {
						expected = "march&3&700&" + Rgb(one) + "&" + Rgb(two) + "&" + Rgb(three);
					}
					else if (mode == "Streak Entry") {
						app.Tap("Gap Up Arrow");
						app.Wait(1.5f);
						Assert.Equal(-1.18f, app.Find("Speed Numbers 2(Clone)").transform.position.x, 2);
						// The LEDs fade along the streak: 1, 2/3, 1/3.
						float step = 1 / (float)3;
						expected = "march&5&175&" + Rgb(one) + "&" + Rgb(two, 1 - step) + "&" + Rgb(three, 1 - step * 2) + "&0&0&0&0&0&0";
					}
					else {
						expected = "chase&175&3&" + Rgb(one) + "&" + Rgb(two) + "&" + Rgb(three);
					}
				}
				app.Tap("Set Pattern Button(Clone)");
				Assert.True(app.WaitUntil(() => app.Controller.Pattern == expected), mode + ": " + app.Controller.Pattern + " is not " + expected);
			}
			AssertNoException();
		}
	}

	[Fact]
	public void RainbowSlidesTheColourControlsAwayAndCyclesFiveHues()
	{
		using (AppRun app = Home()) {
			app.Tap("Slide Menu Icon(Clone)");
			app.Wait(1);
			int sent = app.Controller.Received.Count;
			app.Tap("Rainbow Entry");
			app.Wait(2);
			Assert.Equal(10, app.Find("Color Wheel").transform.position.x, 2);
			Assert.Equal(10, app.Find("Brightness Slider").transform.position.x, 2);
			Assert.Equal(10, app.Find("Save Button").transform.position.x, 2);
			Light[] lights = Enumerable.Range(0, 5).Select(i => app.Find("LED " + i).GetComponentInChildren<Light>()).ToArray();
			Assert.Equal(new float[] { -2, -1, 0, 1, 2 }, lights.Select(l => (float)Math.Round(l.transform.position.x, 2)));
			Color[] now = lights.Select(l => l.color).ToArray();
			Assert.Equal(5, now.Distinct().Count());
			app.Wait(0.5f);
			Assert.All(Enumerable.Range(0, 5), i => Assert.NotEqual(now[i], lights[i].color));
			app.Wait(1);
			Assert.Equal(sent, app.Controller.Received.Count);
			AssertNoException();
		}
	}

	static float WheelX(AppRun app) { return app.Find("Color Wheel").transform.position.x; }

	[Fact]
	public void LeavingTheColourScreensClearsThemAndTheWheelFollows()
	{
		using (AppRun app = Home()) {
			// Left by the settings menu: the custom LED screen goes, strip, box and all.
			Open(app, "Custom LED Entry");
			app.OpenAdvancedSettings();
			foreach (string name in new[] { "Custom LED(Clone)", "LED Movement Box(Clone)", "Selector Square(Clone)", "Pattern Button(Clone)" }) {
				Assert.False(app.Shows(name), name + " stays");
			}
			Assert.Equal(10, WheelX(app), 2);

			// Rainbow over a hidden wheel, then back to a screen that hides it: it stays hidden.
			Open(app, "Rainbow Entry");
			app.OpenAdvancedSettings();
			Assert.False(app.Shows("Rainbow Text(Clone)"));
			Assert.False(app.Shows("LED 0"));
			Assert.Equal(10, WheelX(app), 2);

			// Opened again, the custom LED screen brings the wheel back, and its new strip scrolls
			// (by its own drag box) to LED 2 and colours it.
			Open(app, "Custom LED Entry");
			Assert.Equal(0, WheelX(app), 2);
			Assert.Single(Engine.Objects(), g => g.name == "LED Movement Box(Clone)");
			app.Driver.Drag(1, 3.5f, 0, 3.5f, 0.2f);
			app.Wait(2);
			app.Driver.Tap(1, 0);
			Assert.True(app.WaitUntil(() => Sent(app, ControllerStandIn.ColorPort).Any(m => m.StartsWith("1&1&") && m != "1&1&255&255&255")));

			// From rainbow home: the wheel comes back; rainbow opens again.
			Open(app, "Rainbow Entry");
			Assert.Equal(10, WheelX(app), 2);
			Open(app, "Home Entry");
			Assert.Equal(0, WheelX(app), 2);
			Assert.False(app.Shows("Rainbow Text(Clone)"));
			Open(app, "Rainbow Entry");
			Assert.True(app.Shows("Rainbow Text(Clone)"));

			// From rainbow to the editor: the wheel was hidden, so the first LED is white.
			Open(app, "March Entry");
			Assert.Equal(Color.white, LedColor(app, 1));
			app.Tap("Set Pattern Button(Clone)");
			Assert.True(app.Got("march&1&900&255&255&255"));
			AssertNoException();
		}
	}

	[Fact]
	public void SlideMenuClosesFromItsIconOrTheSettingsButtonAndLeavesTheScreenFreeAtHome()
	{
		using (AppRun app = Home()) {
			app.Tap("Slide Menu Icon(Clone)");
			app.Wait(1);
			app.Tap("Slide Menu Icon(Clone)");
			app.Wait(1);
			Assert.Equal(MenuHomeX, MenuX(app), 2);

			// A tap on the menu's panel keeps it open; the settings button sends it home.
			app.Driver.Drag(-2.7f, -3, 1.5f, -3);
			app.Wait(1);
			app.Driver.Tap(-1.4f, 4.2f);
			app.Wait(1);
			Assert.Equal(MenuOpenX, MenuX(app), 2);
			app.Tap("Settings Button(Clone)");
			app.Wait(1);
			Assert.Equal(MenuHomeX, MenuX(app), 2);
			Assert.True(app.Shows("Timer Banner(Clone)"));
			app.Tap("Settings Button(Clone)");
			app.Wait(1.5f);

			// Held, the menu's collider widened; at home again the wheel's left edge takes a touch.
			int sent = Sent(app, ControllerStandIn.ColorPort).Count;
			app.Driver.Tap(-1.8f, -0.6f);
			Assert.True(app.WaitUntil(() => Sent(app, ControllerStandIn.ColorPort).Count > sent));
			AssertNoException();
		}
	}

	[Fact]
	public void SpeedStaysBetweenOneAndNine()
	{
		using (AppRun app = Home()) {
			Open(app, "Chase Entry");
			app.Tap("Speed Arrows Down(Clone)");
			app.Wait(1);
			Assert.True(app.Shows("Speed Numbers 1(Clone)"));
			app.Tap("Set Pattern Button(Clone)");
			Assert.True(app.WaitUntil(() => app.Controller.Pattern == "chase&225&1&255&255&255"), app.Controller.Pattern);
			for (int i = 0; i < 10; i++) {
				app.Tap("Speed Arrows Up(Clone)");
			}
			app.Wait(1.5f);
			Assert.Equal(new[] { "Speed Numbers 9(Clone)" }, Engine.Objects().Where(g => g.name.StartsWith("Speed Numbers")).Select(g => g.name));
			app.Tap("Set Pattern Button(Clone)");
			Assert.True(app.WaitUntil(() => app.Controller.Pattern == "chase&25&1&255&255&255"), app.Controller.Pattern);
		}
	}

	[Fact]
	public void ASlowShortDragOnTheOpenMenuIsNoTapAndSnapsBackOpen()
	{
		using (AppRun app = Home()) {
			app.Tap("Slide Menu Icon(Clone)");
			app.Wait(1);
			// From its right part (where a tap sends it home) a unit left, a little each frame.
			app.Driver.Drag(1, -3, 0, -3, 0.3f);
			app.Wait(1);
			Assert.Equal(MenuOpenX, MenuX(app), 2);
		}
	}

	[Fact]
	public void PatternEditorRowCoastsBothWaysAndThePlusWaitsForItToStop()
	{
		using (AppRun app = Home()) {
			Open(app, "Custom Pattern Entry");
			for (int i = 0; i < 4; i++) {
				app.Tap("Plus Sign Button");
				app.Wait(1.5f);
			}
			// A fling two LEDs long coasts on to the third, to the right and to the left.
			app.Driver.Drag(-1, 3.5f, 1, 3.5f);
			app.Wait(2);
			Assert.Equal(0, app.Find("LED 2").transform.position.x, 2);
			app.Driver.Drag(1, 3.5f, -1, 3.5f);
			app.Wait(2);
			Assert.Equal(0, app.Find("LED 5").transform.position.x, 2);

			// A tap on the plus so quick (down one frame, up the next) that the row still coasts as
			// it lifts: no LED is added and no gap is left before the plus.
			app.Driver.Drag(-1, 3.5f, 1, 3.5f);
			Vector3 plus = Camera.main.WorldToScreenPoint(app.Find("Plus Sign Button").transform.position + new Vector3(0.2f, 0, 0));
			Engine.SetPointer(plus, true);
			app.Driver.Frame();
			Engine.SetPointer(plus, false);
			app.Driver.Frame();
			app.Wait(2);
			Assert.False(app.Shows("LED 6"));
			Assert.Equal(1, app.Find("Plus Sign Button").transform.position.x - app.Find("LED 5").transform.position.x, 2);

			// With LED 2 centred, two quick taps on the plus add LEDs 6 and 7 by the plus while the
			// row moves on to LED 4.
			app.Tap("Plus Sign Button");
			app.Wait(0.1f);
			app.Tap("Plus Sign Button");
			app.Wait(2);
			Assert.Equal(0, app.Find("LED 4").transform.position.x, 2);
			Assert.Equal(-1, app.Find("LED 7").transform.position.x - app.Find("Plus Sign Button").transform.position.x, 2);
			AssertNoException();
		}
	}

	[Fact]
	public void RainbowHuesFadeWithoutJumps()
	{
		using (AppRun app = Home()) {
			Open(app, "Rainbow Entry");
			Light light = app.Find("LED 0").GetComponentInChildren<Light>();
			Color last = light.color;
			float jump = 0;
			// One degree a frame: more than once round the wheel.
			for (int i = 0; i < 400; i++) {
				app.Driver.Frame();
				Color c = light.color;
				jump = Mathf.Max(jump, Mathf.Max(Mathf.Abs(c.r - last.r), Mathf.Max(Mathf.Abs(c.g - last.g), Mathf.Abs(c.b - last.b))));
				last = c;
			}
			Assert.True(jump < 0.05f, "a hue jumps by " + jump);
		}
	}
}
