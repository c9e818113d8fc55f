// Schedules and the countdown timer, through the Connected Scene as the player builds it.
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class TimerTests
{
	/// <summary>The app on its home screen (lights set) with two saved patterns: "Evening" (home, one colour) and "Party" (custom, red and blue).</summary>
	static AppRun Start(params object[] prefs)
	{
		AppRun s = new AppRun(new ControllerStandIn(joined: true), new object[] { "Light Number", 50, "savedPatternNumber", 2 }
			.Concat(SavedPattern(0, "Evening", "Home", 1f, 0.5f, 0f)).Concat(SavedPattern(1, "Party", "Custom", 1f, 0f, 0f, 0f, 0f, 1f)).Concat(prefs).ToArray());
		Assert.True(s.WaitUntil(() => PlayerPrefs.GetString("IPAddress") == "127.0.0.1"));
		s.Wait(1);
		return s;
	}

	static object[] SavedPattern(int slot, string name, string type, params float[] rgb)
	{
		string key = "savedPattern" + slot;
		return new object[] { key + "Name", name, key + "Active", "true", key + "Type", type, key + "Length", rgb.Length / 3 }
			.Concat(rgb.SelectMany((c, i) => new object[] { key + "LED" + i / 3 + new[] { "Red", "Green", "Blue" }[i % 3], c })).ToArray();
	}

	/// <summary>Settings, then its Timer banner: the schedules.</summary>
	static void OpenSchedules(AppRun s)
	{
		s.Driver.Tap(2.53f, 4.6f);
		s.Wait(1);
		s.Driver.Tap(1.97f, 3.45f);
		s.Wait(1.5f);
	}

	/// <summary>A tap on a "+" or the choose-pattern button, then on a saved pattern's row: the add-timer screen.</summary>
	static void ChoosePattern(AppRun s, float x, float y, float rowY)
	{
		s.Driver.Tap(x, y);
		s.Wait(1.5f);
		Assert.Contains(Engine.Objects(), g => g.GetComponent<SavedPatternTouchHandler>() != null);
		s.Driver.Tap(0, rowY);
		s.Wait(2);
		Assert.True(s.Shows("Save Button(Clone)"));
	}

	static void Taps(AppRun s, float x, float y, int times)
	{
		for (int i = 0; i < times; i++) {
			s.Driver.Tap(x, y);
		}
	}

	/// <summary>The digit shown at (x, y) in a time setter, once the old ones have floated away.</summary>
	static string Digit(float x, float y)
	{
		return Engine.Objects().Where(g => g.activeInHierarchy && g.name.StartsWith("Speed Numbers ")
			&& Mathf.Abs(g.transform.position.x - x) < 0.05f && Mathf.Abs(g.transform.position.y - y) < 0.05f).Single().name.Substring(14, 1);
	}

	static string Text(string name)
	{
		return GameObject.Find(name).GetComponent<TextMesh>().text;
	}

	[Fact]
	public void AddSwitchAndDeleteASchedule()
	{
		using (AppRun s = Start()) {
			OpenSchedules(s);
			Assert.True(s.Shows("Scheduler Text(Clone)"));
			ChoosePattern(s, 0, 0, 2.84f);

			Taps(s, -0.95f, 1.97f, 5);      // start hour 12 -> 11, 10, 09, 08, 07
			Taps(s, -0.05f, 3.07f, 3);      // start minutes :30
			s.Driver.Tap(1.6f, 3.07f);      // PM
			s.Driver.Tap(-0.05f, 1.29f);    // duration 1:10
			Taps(s, 0.6f, 1.29f, 5);        // duration 1:15
			s.Driver.Tap(-1.6f, -0.55f);    // Monday
			s.Driver.Tap(1.6f, -0.55f);     // Friday
			s.Driver.Tap(0, -3.394f);       // save

			Assert.True(s.Got("timer&"));
			string name = PlayerPrefs.GetString("Timer1Name");
			Assert.Equal("timer&" + name + "&19&30&1,5&20&45&1,5&custom&2&255&0&0&0&0&255", s.Received.Single(m => m.StartsWith("timer&")));
			Assert.True(s.WaitUntil(() => s.Shows("Schedule Banner(Clone)")));
			Assert.Equal(1, PlayerPrefs.GetInt("TimerNumber"));
			Assert.Equal(new[] { "1930", "2045", "1,5", "Party", "true", "false" },
				new[] { "StartTime", "EndTime", "RepeatDays", "PatternName", "Active", "Destroyed" }.Select(k => PlayerPrefs.GetString("Timer1" + k)));
			s.Wait(1.5f);
			Assert.Equal("7:30pm - 8:45pm", Text("StartTime Endtime"));
			Assert.Equal("Pattern: Party", Text("Pattern Name"));
			Assert.Equal("Repeat: Mon, Fri", Text("Repeated Days"));

			s.Driver.Tap(2.42f, 3.38f);
			Assert.True(s.Got("timerOff&" + name));
			Assert.Equal("false", PlayerPrefs.GetString("Timer1Active"));
			s.Driver.Tap(2.42f, 3.38f);
			Assert.True(s.Got("timerOn&" + name));
			Assert.Equal("true", PlayerPrefs.GetString("Timer1Active"));
			Assert.True(s.Controller.Schedules.Single(t => t.Name == name).On);

			s.Driver.Tap(1.7f, 3.38f);
			Assert.True(s.Got("timerDelete&" + name));
			Assert.True(s.WaitUntil(() => !s.Shows("Schedule Banner(Clone)")));
			Assert.Equal("true", PlayerPrefs.GetString("Timer1Destroyed"));
			Assert.Empty(s.Controller.Schedules);
			s.Wait(1);
			Assert.Equal(Vector3.zero, GameObject.Find("Add Timer Button(Clone)").transform.position);

			// "+" opens the list to choose a pattern; from its banner it sends the tapped one again.
			s.Driver.Tap(0, 0);
			s.Wait(1.5f);
			s.Driver.Tap(2.53f, 4.6f);
			s.Wait(1);
			s.Driver.Tap(1.97f, 2.9f);
			s.Wait(1.5f);
			s.Driver.Tap(0, 4.04f);
			Assert.True(s.Got("255&127&0"));
			Assert.False(s.Shows("Save Button(Clone)"));
			Assert.DoesNotContain(Engine.Log.ToList(), l => l.Contains("Exception:"));
		}
	}

	/// <summary>
	/// No day: sent once, with the pattern chosen again through the add-timer screen's own button
	/// and the time set before that kept. Cancel: back to the schedules, nothing sent or stored.
	/// </summary>
	[Fact]
	public void ScheduleWithNoDayIsSentOnceAndACancelledOneIsNot()
	{
		using (AppRun s = Start()) {
			OpenSchedules(s);
			ChoosePattern(s, 0, 0, 2.84f);
			s.Driver.Tap(-0.95f, 3.07f);    // start hour 12 up: 01
			ChoosePattern(s, 0, -2.62f, 4.04f);
			s.Driver.Tap(0, -3.394f);

			Assert.True(s.Got("timerOnce&"));
			Assert.Equal("timerOnce&" + PlayerPrefs.GetString("Timer1Name") + "&1&0&1&0&255&127&0", s.Received.Single(m => m.StartsWith("timer")));
			Assert.True(s.WaitUntil(() => s.Shows("Schedule Banner(Clone)")));
			s.Wait(1.5f);
			Assert.Equal("Pattern: Evening", Text("Pattern Name"));
			Assert.Equal("Repeat: Never", Text("Repeated Days"));

			ChoosePattern(s, 1.68f, 4.59f, 2.84f);
			s.Driver.Tap(0, -4.157f);
			s.Wait(2);
			Assert.True(s.Shows("Scheduler Text(Clone)"));
			Assert.False(s.Shows("Save Button(Clone)"));
			Assert.Single(Engine.Objects(), g => g.name == "Schedule Banner(Clone)");
			Assert.Single(s.Received, m => m.StartsWith("timer"));
			Assert.Equal(1, PlayerPrefs.GetInt("TimerNumber"));
		}
	}

	/// <summary>The duration's hour keeps within 24:00 by its own rules, not the start time's 12-hour ones.</summary>
	[Fact]
	public void DurationHourFollowsTheDurationRules()
	{
		using (AppRun s = Start()) {
			OpenSchedules(s);
			ChoosePattern(s, 0, 0, 2.84f);
			Taps(s, -1.6f, 1.29f, 2);       // 01 -> 11 -> 21
			Taps(s, -0.95f, 0.19f, 2);      // 20, then 19 (not 29)
			s.Wait(1.5f);
			Assert.Equal("19", Digit(-1.6f, 0.74f) + Digit(-0.95f, 0.74f));

			s.Driver.Tap(-1.6f, 1.29f);     // 29 is no hour: 09
			Taps(s, -0.95f, 1.29f, 4);      // 00 .. 03
			s.Driver.Tap(-1.6f, 1.29f);     // 13
			s.Driver.Tap(-1.6f, 1.29f);     // 23
			s.Driver.Tap(-0.05f, 1.29f);    // 23:10
			s.Driver.Tap(-0.95f, 1.29f);    // 24:10 is over a day: 14:10
			s.Wait(1.5f);
			Assert.Equal("14", Digit(-1.6f, 0.74f) + Digit(-0.95f, 0.74f));
			Assert.Equal("Speed Numbers 4(Clone)", PlayerPrefs.GetString("EndTime2"));
		}
	}

	/// <summary>The countdown as shown: hours, minutes and seconds digits, "hh:mm:ss".</summary>
	static string Countdown()
	{
		float[] x = { -1.52f, -0.8f, 0.75f, 1.47f, 2.02f, 2.23f };
		string[] digits = x.Select(dx => Engine.Objects().Where(g => g.activeInHierarchy
			&& (g.name.StartsWith("Timer Number ") || g.name.StartsWith("Seconds Number ")) && Mathf.Abs(g.transform.position.x - dx) < 0.01f)
			.Select(g => g.name.Substring(g.name.Length - 8, 1)).SingleOrDefault() ?? "?").ToArray();
		return digits[0] + digits[1] + ":" + digits[2] + digits[3] + ":" + digits[4] + digits[5];
	}

	/// <summary>The digit in the middle of the wheel at x (hours x -1.5 and -0.75, minutes 0.75 and 1.5).</summary>
	static string Wheel(float x)
	{
		GameObject wheel = Engine.Objects().Single(g => g.GetComponent<NumberWheel>() != null && Mathf.Abs(g.transform.position.x - x) < 0.01f);
		return Engine.Hierarchy(wheel).Single(g => g.activeInHierarchy && Mathf.Abs(g.transform.position.y - wheel.transform.position.y) < 0.01f
			&& g != wheel).name.Substring(13, 1);
	}

	/// <summary>The slide menu (its icon at the top left), then its Timer entry: the countdown timer, once it shows its button.</summary>
	static void OpenCountdown(AppRun s, string button = "Set Button(Clone)")
	{
		s.Driver.Tap(-2.53f, 4.5f);
		s.Wait(1);
		s.Driver.Tap(-1.4f, -2.35f);
		Assert.True(s.WaitUntil(() => s.Shows(button)));
		s.Wait(1.5f);
	}

	/// <summary>The slide menu's Home entry.</summary>
	static void GoHome(AppRun s)
	{
		s.Driver.Tap(-2.53f, 4.5f);
		s.Wait(1);
		s.Driver.Tap(-1.4f, 3.6f);
		s.Wait(1);
	}

	static void WaitForWheels(AppRun s)
	{
		s.Wait(1.5f);
		Assert.Equal(4, Engine.Objects().Count(g => g.name.StartsWith("Number Wheel ") && g.GetComponent<NumberWheel>() != null));
		Assert.Equal("00:00", Wheel(-1.5f) + Wheel(-0.75f) + ":" + Wheel(0.75f) + Wheel(1.5f));
	}

	[Fact]
	public void CountdownTimer()
	{
		using (AppRun s = Start()) {
			OpenCountdown(s);
			Assert.True(s.Got("timezone&"));
			WaitForWheels(s);
			Assert.True(s.Shows("Hours Text(Clone)") && s.Shows("Min Text(Clone)"));

			// Digits are 0.6 apart, and each wheel wraps round (the minutes' tens after 5); resting
			// before letting go, the wheel does not glide on. Let go while moving, it glides on past
			// the next digit. Set reads the digit in the middle of each.
			s.Driver.Drag(-1.5f, 0.88f, -1.5f, 1.48f, 0.2f);
			s.Driver.Drag(-0.75f, 0.88f, -0.75f, 0.28f, 0.2f);
			s.Driver.Drag(0.75f, 0.88f, 0.75f, 1.48f, 0.2f);
			s.Driver.Drag(1.5f, 0.88f, 1.5f, 0.28f);
			s.Wait(1.5f);
			Assert.Equal("91:52", Wheel(-1.5f) + Wheel(-0.75f) + ":" + Wheel(0.75f) + Wheel(1.5f));
			s.Driver.Tap(1.83f, -3.5f);     // Set
			s.Wait(0.9f);
			Assert.Equal("91:51:59", Countdown());
			s.Wait(1);
			Assert.Equal("91:51:58", Countdown());
			s.Wait(1);
			Assert.Equal("91:51:57", Countdown());
			Assert.True(s.Got("set timer&91&52&" + PlayerPrefs.GetString("Timer Started Time")));

			// Home and back: the controller still holds the countdown, and the timer's shade went.
			GoHome(s);
			Assert.False(s.Shows("Timer Shade(Clone)"));
			OpenCountdown(s, "Cancel Timer Button(Clone)");
			Assert.True(s.WaitUntil(() => Countdown().StartsWith("91:51:5")));

			s.Driver.Drag(0, -4.6f, 1.83f, -3.5f);     // a swipe that ends on Cancel is no tap
			Assert.True(PlayerPrefs.HasKey("Timer Set"));
			s.Driver.Tap(1.83f, -3.5f);     // Cancel
			Assert.True(s.Got("cancel timer"));
			Assert.False(PlayerPrefs.HasKey("Timer Set"));
			WaitForWheels(s);

			s.Driver.Drag(1.5f, 0.88f, 1.5f, 0.58f);
			s.Wait(1.5f);
			s.Driver.Tap(1.83f, -3.5f);     // Set 0 h 01 min
			s.Wait(1.5f);
			Assert.Equal("00:00:58", Countdown());
			s.Wait(61);
			Assert.Equal("00:00:00", Countdown());
			Assert.True(s.Shows("Reset Button(Clone)"));
			Assert.False(s.Shows("Cancel Timer Button(Clone)"));

			s.Driver.Drag(0, -4.6f, 1.83f, -3.5f);     // nor one that ends on Reset
			Assert.True(PlayerPrefs.HasKey("Timer Set"));
			s.Driver.Tap(1.83f, -3.5f);     // Reset
			Assert.True(s.WaitUntil(() => s.Received.Count(m => m == "cancel timer") == 2));
			WaitForWheels(s);
			Assert.True(s.Shows("Set Button(Clone)"));
			Assert.DoesNotContain(Engine.Log.ToList(), l => l.Contains("Exception:"));
		}
	}

	/// <summary>
	/// A countdown the phone still keeps but the controller does not (it restarted): the wheels, and Set starts anew.
	/// Then one the controller holds but the phone does not (its data was cleared): the countdown, and Cancel.
	/// </summary>
	[Fact]
	public void PhoneAndControllerAgreeOnTheCountdown()
	{
		using (AppRun s = Start("Timer Set", "true", "Timer Started Time", "" + DateTime.UtcNow.ToBinary(), "minutes", 9)) {
			OpenCountdown(s);
			WaitForWheels(s);
			Assert.False(PlayerPrefs.HasKey("Timer Set"));
			s.Driver.Drag(1.5f, 0.88f, 1.5f, 0.58f);
			s.Wait(1.5f);
			s.Driver.Tap(1.83f, -3.5f);
			Assert.True(s.Got("set timer&0&1&"));
			s.Wait(1.5f);
			Assert.True(s.Shows("Cancel Timer Button(Clone)"));

			PlayerPrefs.DeleteKey("Timer Set");
			GoHome(s);
			OpenCountdown(s, "Cancel Timer Button(Clone)");
			Assert.True(s.WaitUntil(() => Countdown().StartsWith("00:00:5")));
			s.Driver.Tap(1.83f, -3.5f);
			Assert.True(s.WaitUntil(() => s.Received.Count(m => m == "cancel timer") == 1));
			WaitForWheels(s);
			Assert.DoesNotContain(Engine.Log.ToList(), l => l.Contains("Exception:"));
		}
	}

	/// <summary>
	/// A countdown of 30 h 10 min set a day and an hour ago: 5 h 9 min left, on opening and when the app
	/// comes back to the front. Back to the front after Cancel: the wheels, nothing read from the cleared keys.
	/// </summary>
	[Fact]
	public void CountdownSetOverADayAgoAndTheAppBackInFront()
	{
		using (AppRun s = Start()) {
			AppRun.SendToController("set timer&30&10&" + DateTime.UtcNow.AddHours(-25).ToBinary());     // as another phone would
			OpenCountdown(s, "Cancel Timer Button(Clone)");
			Assert.True(s.WaitUntil(() => Countdown().StartsWith("05:09:")));
			Engine.Focus(false);
			Engine.Focus(true);
			s.Wait(1);
			Assert.StartsWith("05:09:", Countdown());

			s.Driver.Tap(1.83f, -3.5f);     // Cancel
			WaitForWheels(s);
			Engine.Focus(false);
			Engine.Focus(true);
			s.Wait(1);
			Assert.True(s.Shows("Set Button(Clone)"));
			Assert.DoesNotContain(Engine.Log.ToList(), l => l.Contains("Exception:"));
		}
	}
}
