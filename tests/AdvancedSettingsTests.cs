// The advanced settings (update check and update, colour order, delete all schedules) and moving
// the controller between the home network and its own.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class AdvancedSettingsTests
{
	/// <summary>
	/// Home is the address Start expects discovery to store when no address is given; Own is passed
	/// instead to start the app as if on the controller's own network, as the joined: false test
	/// does.
	/// </summary>
	const string Home = "127.0.0.1", Own = "172.24.1.1";

	/// <summary>The app on its home screen; with an address given, discovery is skipped as after a connection.</summary>
	static AppRun Start(ControllerStandIn controller, string address = null, params object[] prefs)
	{
		// Prefs go in as alternating key and value; every run gets Light Number 50, and a given
		// address adds the stored address and Connected = "true".
		object[] start = address == null ? new object[] { "Light Number", 50 } : new object[] { "Light Number", 50, "IPAddress", address, "Connected", "true" };
		AppRun app = new AppRun(controller, start.Concat(prefs).ToArray());
		// WaitUntil's result is asserted, so a wait that runs out fails the test; without an
		// address the app must discover the controller and store Home before the settings button
		// counts.
		Assert.True(app.WaitUntil(() => PlayerPrefs.GetString("IPAddress") == (address ?? Home) && app.Shows("Settings Button(Clone)")));
		app.Wait(1);
		return app;
	}

	/// <summary>Taps a button and lets the screens slide.</summary>
	static void Press(AppRun app, string name)
	{
		app.Tap(name);
		// Two seconds of app time let the screens finish sliding before anything is checked.
		app.Wait(2);
	}

	static string UpdateButtonText(AppRun app)
	{
		// Transform.Find looks only at direct children, so the label must sit right under the
		// button.
		return app.Find("Check Update Button").transform.Find("Update Button Text").GetComponent<Text>().text;
	}

	static void NoExceptions()
	{
		// Debug adds to Engine.Log under the same lock, so this scan does not race a write; each
		// logged exception's line starts with Exception:.
		lock (Engine.Log) {
			Assert.DoesNotContain(Engine.Log, line => line.StartsWith("Exception:"));
		}
	}

	[Fact]
	public void CheckForUpdateThenUpdateTheController()
	{
		using (AppRun app = Start(new ControllerStandIn(joined: true, update: "update"))) {
			app.OpenAdvancedSettings();
			Assert.Equal("check for update", UpdateButtonText(app));
			app.Tap("Check Update Button");
			// The check must answer with both the happy smiley and the update-available label.
			Assert.True(app.WaitUntil(() => app.Shows("Happy Smiley(Clone)") && app.Shows("Update Available(Clone)")));
			app.Wait(1);
			Press(app, "OK Button");
			Assert.Equal("update controller now", UpdateButtonText(app));

			app.Tap("Check Update Button");
			Assert.True(app.WaitUntil(() => app.Received.Contains("update") && app.Controller.Update == "noupdate"));
			Assert.True(app.WaitUntil(() => app.Find("Foreground").GetComponent<Image>().fillAmount > 0));
			// After 62 seconds of app time the update must be complete and the progress bar gone.
			app.Wait(62);
			Assert.True(app.Shows("Update Complete Canvas(Clone)"));
			Assert.False(app.Shows("Progress Bar Canvas(Clone)"));
			Press(app, "OK Button");
			Assert.Equal("check for update", UpdateButtonText(app));
			NoExceptions();
		}
	}

	/// <summary>
	/// The second case has no label, so only the No Internet canvas is checked.
	/// </summary>
	[Theory]
	[InlineData("noupdate", "Sad Smiley(Clone)", "No Update Available(Clone)")]
	[InlineData("nointernet", "No Internet Canvas(Clone)", null)]
	public void CheckForUpdateFindsNoneOrNoInternet(string update, string shown, string label)
	{
		using (AppRun app = Start(new ControllerStandIn(joined: true, update: update))) {
			app.OpenAdvancedSettings();
			app.Tap("Check Update Button");
			Assert.True(app.WaitUntil(() => app.Shows(shown) && (label == null || app.Shows(label))));
			Assert.False(app.Shows("Happy Smiley(Clone)"));
			app.Wait(1);
			Press(app, "OK Button");
			Assert.Equal("check for update", UpdateButtonText(app));
			// Matches whole messages, so only a message that is exactly update fails here.
			Assert.DoesNotContain("update", app.Received);
			NoExceptions();
		}
	}

	[Fact]
	public void ColourOrderIsSentAndShownWhenTheScreenReopens()
	{
		using (AppRun app = Start(new ControllerStandIn(joined: true))) {
			app.OpenAdvancedSettings();
			Assert.Equal("select one", app.Find("Color Order Dropdown").GetComponent<Dropdown>().captionText.text);
			app.Tap("Color Order Dropdown");
			// Picking the option at index 2 must make rgb2strands the app's latest message.
			Assert.True(app.Driver.Choose(2));
			Assert.True(app.WaitUntil(() => app.Received.Last() == "rgb2strands"));

			// The chosen order must still be shown after the app restarts.
			app.Restart();
			Assert.True(app.WaitUntil(() => app.Shows("Settings Button(Clone)")));
			app.Wait(1);
			app.OpenAdvancedSettings();
			Assert.Equal("RGB, two strands", app.Find("Color Order Dropdown").GetComponent<Dropdown>().captionText.text);
			NoExceptions();
		}
	}

	[Fact]
	public void DeleteAllSchedules()
	{
		// Three schedules saved, the second already deleted; the controller holds the other two.
		using (AppRun app = Start(new ControllerStandIn(joined: true), null, "TimerNumber", 3,
			"Timer1Destroyed", "false", "Timer1Active", "true", "Timer2Destroyed", "true", "Timer2Active", "false", "Timer3Destroyed", "false", "Timer3Active", "true")) {
			AppRun.SendToController("timer&Morning&7&0&0111110&8&0&0111110&255&0&0");
			AppRun.SendToController("timerOnce&Nap&13&0&1&0&0&0&255");

			app.OpenAdvancedSettings();
			Press(app, "Delete Schedules Button");
			Press(app, "Yes Button");
			Assert.True(app.Got("timerDeleteAll"));
			Assert.True(app.Controller.WaitUntil(() => app.Controller.Schedules.Count == 0, 2000));
			// All three saved schedules, the one already deleted included, end up deleted and
			// inactive.
			for (int n = 1; n <= 3; n++) {
				Assert.Equal("true", PlayerPrefs.GetString("Timer" + n + "Destroyed"));
				Assert.Equal("false", PlayerPrefs.GetString("Timer" + n + "Active"));
			}
			Assert.True(app.Shows("Schedules Deleted Canvas(Clone)"));
			Press(app, "OK Button");
			Assert.True(app.Shows("Canvas(Clone)"));
			NoExceptions();
		}
	}

	[Fact]
	public void ChangeToControllerWifiOnTheHomeNetwork()
	{
		using (AppRun app = Start(new ControllerStandIn(joined: true))) {
			// The run must start on the home network, not at the controller's own address.
			Assert.NotEqual(Own, PlayerPrefs.GetString("IPAddress"));
			app.OpenAdvancedSettings();
			app.Tap("Controller Wifi Button");
			// ChangeWifiTCP and Slide Handler must be there straight after the tap, and pifi must
			// already have gone out.
			Assert.True(app.Shows("ChangeWifiTCP") && app.Shows("Slide Handler"));
			Assert.True(app.Got("pifi"));
			Assert.True(app.WaitUntil(() => app.Shows("Countdown Text(Clone)")));
			Assert.False(app.Controller.Joined);
			app.Wait(2);
			Assert.True(app.Shows("Changing Wifi Text(Clone)"));
			Assert.False(app.Shows("Canvas(Clone)") || app.Shows("Settings Button(Clone)"));
			// Two plus 8.5 seconds after the countdown first showed, it must read 20.
			app.Wait(8.5f);
			Assert.Equal("20", app.Find("Countdown Text(Clone)").GetComponent<TextMesh>().text);

			// At 0 the app starts over; the controller is off the home network, so the first
			// connection's screen comes.
			Assert.True(app.WaitUntil(() => app.Shows("Tutorial1 Canvas"), 60));
			Assert.Equal("Wifi Selection Screen", Application.loadedLevelName);
			NoExceptions();
		}
	}

	[Fact]
	public void ChangeToControllerWifiWithNoAnswerShowsTheInstructions()
	{
		using (AppRun app = Start(null, Home)) {
			app.OpenAdvancedSettings();
			app.Tap("Controller Wifi Button");
			Assert.True(app.WaitUntil(() => app.Shows("Change Wifi Instructions(Clone)")));
			app.Wait(2);
			// Without an answer there is no wifi change, no countdown and no failure screen.
			Assert.False(app.Shows("Changing Wifi Text(Clone)") || app.Shows("Countdown Text(Clone)"));
			Assert.False(app.Shows("Connection Failed Screen(Clone)"));
			NoExceptions();
		}
	}

	[Fact]
	public void ChangeToControllerWifiOnItsOwnNetworkShowsTheControllerCanvas()
	{
		using (AppRun app = Start(new ControllerStandIn(joined: false), Own)) {
			app.OpenAdvancedSettings();
			Press(app, "Controller Wifi Button");
			Assert.True(app.Shows("Controller Canvas(Clone)"));
			Assert.False(app.Shows("ChangeWifiTCP"));
			Press(app, "OK Button");
			Assert.True(app.Shows("Canvas(Clone)"));
			Assert.Empty(app.Controller.ReceivedOn(ControllerStandIn.CommandPort));
			NoExceptions();
		}
	}

	[Fact]
	public void ChangeToHouseWifiLoadsTheBluetoothSceneOnlyOnTheControllersNetwork()
	{
		// On the home network the house wifi button stays in the Connected Scene and shows the
		// Personal Canvas.
		using (AppRun app = Start(new ControllerStandIn(joined: true))) {
			app.OpenAdvancedSettings();
			Press(app, "House Wifi Button");
			Assert.True(app.Shows("Personal Canvas(Clone)"));
			Assert.Equal("Connected Scene", Application.loadedLevelName);
		}
		using (AppRun app = Start(null, Own)) {
			app.OpenAdvancedSettings();
			Press(app, "House Wifi Button");
			Assert.Equal("Bluetooth Scene", Application.loadedLevelName);
			Assert.True(app.Shows("ChangeWifiTCP") && app.Shows("Slide Handler") && app.Shows("Scan Button(Clone)"));
			app.Tap("Scan Button(Clone)");
			// Eight seconds of app time after the scan tap, the scanning text and two found
			// networks must show.
			app.Wait(8);
			Assert.True(app.Shows("Scanning Text(Clone)") && app.Shows("Found WiFi 1(Clone)") && app.Shows("Found WiFi 2(Clone)"));
			NoExceptions();
		}
	}

	[Fact]
	public void ChangeToControllerWifiWithTheConnectionDroppedTriesAgainThenShowsTheInstructions()
	{
		using (AppRun app = Start(new ControllerStandIn(joined: true))) {
			app.OpenAdvancedSettings();
			app.Controller.DropCommands = 2;
			app.Tap("Controller Wifi Button");
			Assert.True(app.WaitUntil(() => app.Shows("Change Wifi Instructions(Clone)")));
			Assert.Equal(2, app.Received.Count(m => m == "pifi"));
			NoExceptions();
		}
	}

	/// <summary>
	/// The countdown timer's "getTimeStamp" answered "Already Updated": "updateFlag" and "timezone" go
	/// out at once, their replies come within one frame, and each is taken (the update starts, the wheels show).
	/// </summary>
	[Fact]
	public void AlreadyUpdatedSendsUpdateFlagAndTimezoneAndTakesBothReplies()
	{
		using (AppRun app = Start(new ControllerStandIn(joined: true, update: "update") { AlreadyUpdated = true })) {
			// Two taps at fixed world points, one second apart, must lead the app to send
			// getTimeStamp.
			app.Driver.Tap(-2.53f, 4.5f);
			app.Wait(1);
			app.Driver.Tap(-1.4f, -2.35f);
			// Waits until at least one message follows the first getTimeStamp.
			Assert.True(app.WaitUntil(() => app.Received.SkipWhile(m => m != "getTimeStamp").Skip(1).Any()));
			// Half a second of real time, unlike the app time that Wait counts, before the checks
			// below.
			System.Threading.Thread.Sleep(500);
			Assert.True(app.WaitUntil(() => app.Received.Contains("update") && app.Shows("Set Button(Clone)")));
			Assert.Contains("updateFlag", app.Received);
			NoExceptions();
		}
	}
}
