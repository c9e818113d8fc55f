// The start, through the real Connected Scene: finding the controller, the number of lights, the
// home colour and the settings menu.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class StartTests
{
	/// <summary>
	/// The five banners the settings button slides in; tests check that each lines up at one x and
	/// that all leave again.
	/// </summary>
	static readonly string[] Banners = { "Number Of Lights Banner(Clone)", "Timer Banner(Clone)", "Saved Patterns Banner(Clone)", "Lights Off Banner(Clone)", "Advanced Settings Banner(Clone)" };

	/// <summary>Drags a number wheel (0 units .. 3 thousands) down by digit places and lets go.</summary>
	static void Spin(AppRun app, int wheel, int digit)
	{
		// Wheels stand 0.5 apart, going left from 0.75, so wheel 2 (hundreds) is at x -0.25.
		float x = 0.75f - 0.5f * wheel;
		// Each digit is 0.6 high, so Spin(app, 0, 5) drags the units wheel from y 3 down to y 0.
		app.Driver.Drag(x, 3, x, 3 - 0.6f * digit, 0.2f);
		// Lets the wheel settle before the next drag or the checkmark reads it.
		app.Wait(0.5f);
	}

	/// <summary>The last colour the strip got over UDP is r g b (give or take rounding).</summary>
	static bool LastColor(AppRun app, int r, int g, int b)
	{
		return app.WaitUntil(() => {
			// With nothing received the string is empty; it splits into one part, so the length
			// check fails and the wait goes on.
			string last = app.Controller.ReceivedOn(ControllerStandIn.ColorPort).LastOrDefault() ?? "";
			// Parts that are not numbers become -99, which is far outside the tolerance, so a
			// malformed message never matches.
			int[] c = last.Split('&').Select(s => int.TryParse(s, out int v) ? v : -99).ToArray();
			// A tolerance of 2 per channel lets half brightness of 255 pass as 127 or 128.
			return c.Length == 3 && Math.Abs(c[0] - r) <= 2 && Math.Abs(c[1] - g) <= 2 && Math.Abs(c[2] - b) <= 2;
		}, 3);
	}

	static void AssertLight(AppRun app, string name, float r, float g, float b)
	{
		Color c = app.Find(name).GetComponent<Light>().color;
		// The failure message shows the light's actual colour.
		Assert.True(Math.Abs(c.r - r) < 0.02f && Math.Abs(c.g - g) < 0.02f && Math.Abs(c.b - b) < 0.02f, name + " is " + c);
	}

	static void AssertNoException()
	{
		// Any logged line containing "Exception:" fails the test, even if the steps before it
		// passed.
		Assert.DoesNotContain(Engine.Log.ToList(), line => line.Contains("Exception:"));
	}

	static AppRun Home()
	{
		// A stored light count of 50 is given, unlike the first-start tests, which tap the
		// checkmark under the number wheels.
		AppRun app = new AppRun(new ControllerStandIn(joined: true), "Light Number", 50);
		Assert.True(app.WaitUntil(() => PlayerPrefs.GetString("IPAddress") == "127.0.0.1"));
		app.Wait(1);
		return app;
	}

	[Fact]
	public void FindsTheControllerAtStartAndSendsToItsAddress()
	{
		// The controller has moved since the last run: the saved address leads nowhere.
		using (AppRun app = new AppRun(new ControllerStandIn(joined: true), "IPAddress", "192.0.2.7", "Light Number", 50)) {
			Assert.True(app.WaitUntil(() => PlayerPrefs.GetString("IPAddress") == "127.0.0.1"));
			Assert.Contains("Bright Harbor Labs", app.Controller.ReceivedOn(ControllerStandIn.DiscoveryPort));
			app.Wait(3.5f);
			Assert.Equal("Connected Scene", SceneManager.GetActiveScene().name);

			// A drag on the home screen sends a colour, which shows the new address is in use.
			app.Driver.Drag(0.3f, -0.7f, 1.5f, -1.5f);
			Assert.True(app.WaitUntil(() => app.Controller.ReceivedOn(ControllerStandIn.ColorPort).Count > 0));
			app.Tap("Settings Button(Clone)");
			app.Wait(1.5f);
			app.Tap("Lights Off Banner(Clone)");
			Assert.True(app.WaitUntil(() => app.Controller.ReceivedOn(ControllerStandIn.CommandPort).Contains("lightsOff")));
			AssertNoException();
		}
	}

	[Fact]
	public void SetsTheNumberOfLightsOnFirstStartAndFromTheSettingsMenu()
	{
		using (AppRun app = new AppRun(new ControllerStandIn(joined: true))) {
			app.Wait(3);
			// No LED is shown until the number of lights is chosen.
			Assert.False(app.Shows("LED(Clone)"));
			Spin(app, 2, 1);
			Spin(app, 1, 2);
			Spin(app, 0, 5);
			app.Tap("Checkmark(Clone)");
			// Hundreds 1, tens 2 and units 5 from the three spins give 125.
			Assert.True(app.WaitUntil(() => app.Controller.NumberOfLights == 125));
			Assert.Contains("n&125", app.Controller.ReceivedOn(ControllerStandIn.CommandPort));
			Assert.Equal(125, PlayerPrefs.GetInt("Light Number"));
			app.Wait(2);
			Assert.False(app.Shows("Checkmark(Clone)"));
			// After the wheels go, the first LED rests at (0, 3.5, 0).
			Assert.Equal(new Vector3(0, 3.5f, 0), app.Find("LED(Clone)").transform.position);

			app.Tap("Settings Button(Clone)");
			app.Wait(1.5f);
			app.Tap("Number Of Lights Banner(Clone)");
			app.Wait(2.5f);
			Assert.False(app.Shows("LED(Clone)"));
			// Tens down three alone gives 30, so the wheels start again from zero rather than from
			// 125.
			Spin(app, 1, 3);
			app.Tap("Checkmark(Clone)");
			Assert.True(app.WaitUntil(() => app.Controller.NumberOfLights == 30));
			Assert.Equal(30, PlayerPrefs.GetInt("Light Number"));
			app.Wait(2);
			Assert.True(app.Shows("LED(Clone)"));
			AssertNoException();
		}
	}

	[Fact]
	public void AllZeroLightsAreSentAsOne()
	{
		using (AppRun app = new AppRun(new ControllerStandIn(joined: true))) {
			app.Wait(3);
			app.Tap("Checkmark(Clone)");
			// The wheels are never turned and read 000, yet "n&1" is sent and 1 is stored.
			Assert.True(app.WaitUntil(() => app.Controller.ReceivedOn(ControllerStandIn.CommandPort).Contains("n&1")));
			Assert.Equal(1, PlayerPrefs.GetInt("Light Number"));
		}
	}

	[Fact]
	public void TheWheelAndTheBrightnessSliderSetTheHomeColour()
	{
		using (AppRun app = Home()) {
			// The wheel's green mark, at full brightness.
			Vector3 wheel = app.Find("Color Wheel").transform.position;
			app.Driver.Drag(wheel.x + 0.3f, wheel.y + 0.4f, wheel.x - 1.927f, wheel.y + 0.508f);
			Assert.True(LastColor(app, 0, 255, 0));
			AssertLight(app, "Point Light", 0, 1, 0);
			AssertLight(app, "Text Light", 0, 1, 0);

			// Half way along the slider: half brightness.
			Vector3 dot = app.Find("Brightness Slider Dot").transform.position;
			// Moving the dot to x 0, half way, halves green from 255 to about 127.
			app.Driver.Drag(dot.x, dot.y, 0, dot.y);
			Assert.True(LastColor(app, 0, 127, 0));
			AssertLight(app, "Point Light", 0, 0.5f, 0);
			AssertLight(app, "Text Light", 0, 0.5f, 0);
			AssertNoException();
		}
	}

	[Fact]
	public void SettingsButtonSlidesTheBannersInAndOutAndLightsOffTurnsTheStripOff()
	{
		using (AppRun app = Home()) {
			app.Driver.Drag(0.3f, -0.7f, 1.5f, -1.5f);
			Assert.True(app.WaitUntil(() => app.Controller.LightsOn));

			app.Tap("Settings Button(Clone)");
			app.Wait(1.5f);
			// The banners should rest at 85% of the view's width; x is compared to two decimal
			// places.
			float x = Camera.main.ViewportToWorldPoint(new Vector3(0.85f, 0, 0)).x;
			Assert.All(Banners, b => Assert.Equal(x, app.Find(b).transform.position.x, 2));
			app.Tap("Settings Button(Clone)");
			app.Wait(2);
			// app.Shows is used directly as the predicate: no banner may still show.
			Assert.DoesNotContain(Banners, app.Shows);

			app.Tap("Settings Button(Clone)");
			app.Wait(1.5f);
			app.Tap("Lights Off Banner(Clone)");
			Assert.True(app.WaitUntil(() => !app.Controller.LightsOn));
			Assert.Contains("lightsOff", app.Controller.ReceivedOn(ControllerStandIn.CommandPort));
			app.Wait(2);
			// Lights Off also takes the banners away.
			Assert.DoesNotContain(Banners, app.Shows);

			// The banners left on their own: one tap brings them back.
			app.Tap("Settings Button(Clone)");
			app.Wait(1.5f);
			Assert.All(Banners, b => Assert.True(app.Shows(b)));
			AssertNoException();
		}
	}

	/// <summary>The number wheel's digits in the column at x (its three, while it stands still).</summary>
	static GameObject[] Digits(float x)
	{
		// Only digits within 0.01 of x count, ordered bottom to top, so two reads can be compared
		// item by item.
		return Engine.Objects().Where(g => g.name.StartsWith("Number of Lights ") && g.name.EndsWith("(Clone)") && Math.Abs(g.transform.position.x - x) < 0.01f).OrderBy(g => g.transform.position.y).ToArray();
	}

	static void Press(float x, float y, bool down)
	{
		// Converts a world point to a screen point for the pointer.
		Engine.SetPointer(Camera.main.WorldToScreenPoint(new Vector3(x, y, 0)), down);
	}

	[Fact]
	public void AWheelHeldPastADigitKeepsItsDigits()
	{
		using (AppRun app = new AppRun(new ControllerStandIn(joined: true))) {
			app.Wait(3);
			// Wheel 1 held a third of a digit down: its digits stay the same objects while held.
			Press(0.25f, 3, true);
			app.Driver.Frame();
			for (int i = 1; i <= 6; i++) {
				// Six steps of 0.04 move the pointer 0.24 down, less than one 0.6 digit.
				Press(0.25f, 3 - 0.04f * i, true);
				app.Driver.Frame();
			}
			GameObject[] held = Digits(0.25f);
			app.Driver.Frame();
			app.Driver.Frame();
			// The same objects in the same order two frames later show the digits were not rebuilt
			// while held.
			Assert.Equal(held, Digits(0.25f));
			Press(0.25f, 2.76f, false);
			app.Driver.Frame();
			app.Wait(1);
			app.Tap("Checkmark(Clone)");
			// After letting go the tens wheel reads 1, which gives 10 lights.
			Assert.True(app.WaitUntil(() => app.Controller.NumberOfLights == 10));
			AssertNoException();
		}
	}
}
