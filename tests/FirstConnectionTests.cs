// No controller answers at start, the first connection through "Wifi Selection Screen"
// (tutorial pages, name and password, change-wifi canvas, the controller's hello, the reset
// sequence), its failure slides, and the hidden debug mode behind the logo.
using System.Linq;
using UnityEngine;
using Xunit;

public class FirstConnectionTests
{
	// Where the Wifi Selection Screen puts its buttons and fields (world units).
	const float PageButtonY = -2.5f, NameFieldY = 0.9f, PasswordFieldY = -0.6f, LogoY = 4;

	static bool OnWifiSelectionScreen(AppRun s) { return s.Shows("Tutorial1 Canvas"); }

	static float X(AppRun s, string name) { return s.Find(name).transform.position.x; }

	static void NoExceptions()
	{
		Assert.DoesNotContain(Engine.Log.ToList(), l => l.StartsWith("Exception: "));
	}

	/// <summary>From the start with no controller answering: the tutorial's first page, then the second.</summary>
	static void ToSecondPage(AppRun s)
	{
		Assert.True(s.WaitUntil(() => OnWifiSelectionScreen(s)));
		s.Driver.Tap(0, PageButtonY);
		s.Wait(1);
	}

	/// <summary>Types the home network's name and password on the second page and taps Connect.</summary>
	static void Connect(AppRun s, string name, string password)
	{
		s.Driver.Tap(0, NameFieldY);
		s.Driver.Type(name);
		s.Driver.Tap(0, PasswordFieldY);
		s.Driver.Type(password);
		s.Driver.Tap(0, PageButtonY);
	}

	/// <summary>Connect, the controller's "OK", the change-wifi canvas, then OK on it.</summary>
	static void ConnectAndTapOK(AppRun s, string name, string password)
	{
		ToSecondPage(s);
		Connect(s, name, password);
		Assert.True(s.Got("wifi&" + name + "&" + password));
		Assert.True(s.WaitUntil(() => s.Shows("Change Wifi Canvas(Clone)")));
		s.Wait(1);
		Assert.Equal(0, X(s, "Change Wifi Canvas(Clone)"), 2);
		s.Driver.Tap(0, PageButtonY);
	}

	[Fact]
	public void NoAnswerAtStartOpensWifiSelectionScreen()
	{
		using (AppRun s = new AppRun(new ControllerStandIn(), "IPAddress", "192.0.2.7")) {
			s.Wait(2.5f);
			Assert.True(s.Shows("Screen Instantiator"));
			Assert.False(OnWifiSelectionScreen(s));

			Assert.True(s.WaitUntil(() => OnWifiSelectionScreen(s)));
			Assert.False(PlayerPrefs.HasKey("IPAddress"));
			// Then the first connection's address: the controller's own.
			s.Wait(0.1f);
			Assert.Equal("172.24.1.1", PlayerPrefs.GetString("IPAddress"));
			Assert.False(s.Shows("Screen Instantiator"));
			NoExceptions();
		}
	}

	[Fact]
	public void FirstConnectionJoinsHomeNetworkThenResetsController()
	{
		using (AppRun s = new AppRun(new ControllerStandIn())) {
			ConnectAndTapOK(s, "home", "secret");
			s.Wait(1.5f);
			Assert.Equal(-2.27f, X(s, "Connecting Text 1"), 1);
			Assert.Equal(2.43f, X(s, "Connecting Text 13"), 1);

			// The controller joins and says hello; "connected" goes to where the hello came from.
			Assert.True(s.WaitUntil(() => s.Shows("Initialization Title(Clone)")));
			Assert.True(s.Controller.Joined);
			Assert.Contains("connected", s.Received);
			Assert.Equal("127.0.0.1", PlayerPrefs.GetString("IPAddress"));
			Assert.Equal("true", PlayerPrefs.GetString("ResetSequence"));
			s.Wait(1);
			Assert.Equal(10, X(s, "Color Wheel"), 2);
			Assert.True(s.Shows("Initialization Text(Clone)"));
			// "Connected" was set: this start did not look for the controller.
			Assert.DoesNotContain("Bright Harbor Labs", s.Received);

			// About 56 s of wall-clock time: the colour controls return, then the number of lights.
			Assert.False(s.WaitUntil(() => X(s, "Color Wheel") < 5, 50));
			Assert.True(s.WaitUntil(() => X(s, "Color Wheel") < 0.01f && s.Shows("Checkmark(Clone)"), 15));
			Assert.False(PlayerPrefs.HasKey("ResetSequence"));
			NoExceptions();

			// The next start finds the controller on the home network by broadcast.
			s.Restart();
			Assert.True(s.Got("Bright Harbor Labs"));
			s.Wait(4);
			Assert.False(OnWifiSelectionScreen(s));
			Assert.Equal("127.0.0.1", PlayerPrefs.GetString("IPAddress"));
		}
	}

	[Fact]
	public void TwentyLogoTapsOpenDebugModeAndSendNothing()
	{
		using (AppRun s = new AppRun(new ControllerStandIn())) {
			Assert.True(s.WaitUntil(() => OnWifiSelectionScreen(s)));
			for (int i = 0; i < 19; i++) {
				s.Driver.Tap(0, LogoY);
			}
			// Only taps pressed and released on the logo count.
			s.Driver.Drag(0, LogoY, 0, 0);
			s.Wait(0.5f);
			Assert.True(OnWifiSelectionScreen(s));
			s.Driver.Tap(0, LogoY);
			s.Wait(0.1f);
			Assert.False(OnWifiSelectionScreen(s));
			Assert.True(s.Find("Debug Checker").GetComponent<DebugChecker>().DebugMode);

			// The number of lights screen and the home screen's colour wheel work.
			Assert.True(s.WaitUntil(() => s.Shows("Checkmark(Clone)")));
			s.Wait(2);
			GameObject checkmark = s.Find("Checkmark(Clone)");
			s.Driver.Tap(checkmark.transform.position.x, checkmark.transform.position.y);
			s.Wait(2);
			Assert.Equal(1, PlayerPrefs.GetInt("Light Number"));
			Assert.False(s.Shows("Checkmark(Clone)"));
			Vector3 wheel = s.Find("Color Wheel").transform.position;
			s.Driver.Drag(wheel.x, wheel.y, wheel.x + 1, wheel.y + 0.5f);
			Assert.Equal(wheel.x + 1, X(s, "Selector Circle"), 1);

			// No command and no discovery reach the controller (live colours still go, as UDPSender
			// does in debug mode, to the controller's own address).
			System.Threading.Thread.Sleep(500);
			Assert.Empty(s.Controller.ReceivedOn(ControllerStandIn.CommandPort));
			Assert.Empty(s.Controller.ReceivedOn(ControllerStandIn.DiscoveryPort));
			NoExceptions();
		}
	}

	[Fact]
	public void NoAnswerToConnectShowsConnectionFailedSlideAfterTwoSeconds()
	{
		using (AppRun s = new AppRun(null)) {
			ToSecondPage(s);
			Connect(s, "home", "secret");
			s.Wait(1.8f);
			Assert.False(s.Shows("Connection Failed Slide(Clone)"));
			s.Wait(1);
			Assert.Equal(0, X(s, "Connection Failed Slide(Clone)"), 2);
			Assert.False(s.Shows("Change Wifi Canvas(Clone)"));
		}
	}

	/// <summary>OK tapped after the controller's hellos: the port it listens on is free, and no hello comes.</summary>
	[Fact]
	public void LateOKShowsWrongWifiSlide()
	{
		ControllerStandIn controller = new ControllerStandIn { HelloCount = 1, HelloIntervalMs = 100 };
		using (AppRun s = new AppRun(controller)) {
			ToSecondPage(s);
			Connect(s, "home", "secret");
			Assert.True(s.WaitUntil(() => s.Shows("Change Wifi Canvas(Clone)")));
			Assert.True(controller.WaitUntil(() => controller.Joined, 5000));
			System.Threading.Thread.Sleep(500);
			s.Wait(1);
			s.Driver.Tap(0, PageButtonY);
			s.Wait(62);
			Assert.Equal(0, X(s, "Wrong Wifi Slide(Clone)"), 2);
			NoExceptions();
		}
	}

	[Fact]
	public void NoHelloInSixtySecondsShowsWrongWifiSlide()
	{
		ControllerStandIn controller = new ControllerStandIn { HomeNetwork = "home", HomePassword = "right" };
		using (AppRun s = new AppRun(controller)) {
			ConnectAndTapOK(s, "home", "wrong");
			s.Wait(58);
			Assert.Equal(-2.27f, X(s, "Connecting Text 1"), 1);
			Assert.False(s.Shows("Wrong Wifi Slide(Clone)"));

			s.Wait(4);
			Assert.False(controller.Joined);
			Assert.Equal(0, X(s, "Wrong Wifi Slide(Clone)"), 2);
			// The letters went off to the right and wait off screen on the left.
			for (int i = 1; i < 14; i++) {
				Assert.Equal(-10, X(s, "Connecting Text " + i), 2);
			}

			Transform retry = s.Find("Wrong Wifi Slide(Clone)").transform.Find("Retry Button");
			s.Driver.Tap(retry.position.x, retry.position.y);
			s.Wait(0.1f);
			Assert.True(OnWifiSelectionScreen(s));
			Assert.False(s.Shows("Wrong Wifi Slide(Clone)"));
		}
	}

	/// <summary>The controller drops the first connection: it is tried again, and the hello still gives the address.</summary>
	[Fact]
	public void DroppedConnectionIsTriedAgainAndTheHelloGivesTheAddress()
	{
		using (AppRun s = new AppRun(new ControllerStandIn { DropCommands = 1 })) {
			ConnectAndTapOK(s, "home", "secret");
			Assert.True(s.WaitUntil(() => s.Shows("Initialization Title(Clone)")));
			Assert.Equal("127.0.0.1", PlayerPrefs.GetString("IPAddress"));
			Assert.Single(s.Received, "connected");
			NoExceptions();
		}
	}
}
