// Saving the pattern on screen and the saved-pattern list, through the real Connected Scene: the
// Save button, its dialog and the list opened from the settings menu.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SavedPatternTests
{
	/// <summary>Starts the app on a joined controller with these patterns saved: the home screen, the controller found.</summary>
	static AppRun Home(params (string name, string type, int speed, int gap, Color[] leds, bool active)[] patterns)
	{
		List<object> prefs = new List<object> { "Light Number", 50, "savedPatternNumber", patterns.Length };
		for (int i = 0; i < patterns.Length; i++) {
			string key = "savedPattern" + i;
			prefs.AddRange(new object[] { key + "Name", patterns[i].name, key + "Active", patterns[i].active ? "true" : "false", key + "Type", patterns[i].type,
				key + "Speed", patterns[i].speed, key + "Gap", patterns[i].gap, key + "Length", patterns[i].leds.Length });
			for (int j = 0; j < patterns[i].leds.Length; j++) {
				Color c = patterns[i].leds[j];
				prefs.AddRange(new object[] { key + "LED" + j + "Red", c.r, key + "LED" + j + "Green", c.g, key + "LED" + j + "Blue", c.b });
			}
		}
		AppRun s = new AppRun(new ControllerStandIn(joined: true), prefs.ToArray());
		Assert.True(s.WaitUntil(() => PlayerPrefs.GetString("IPAddress") == "127.0.0.1"));
		s.Wait(1.5f);
		return s;
	}

	static (string, string, int, int, Color[], bool) Pattern(string name, string type, params Color[] leds)
	{
		return (name, type, 0, 0, leds, true);
	}

	/// <summary>A tap on the X of the row whose name text is named row (the X is the text's grandchild).</summary>
	static void TapX(AppRun s, string row)
	{
		Vector3 p = s.Find(row).transform.GetChild(0).GetChild(0).position;
		s.Driver.Tap(p.x, p.y);
	}

	/// <summary>Save, a tap in the name field, the typed text, then the dialog's Save.</summary>
	static void Save(AppRun s, string typed)
	{
		s.Tap("Save Button");
		s.Wait(1.5f);
		s.Driver.Tap(0, 1.25f);
		s.Driver.Type(typed);
		s.Tap("Save Pattern Button");
	}

	static void OpenList(AppRun s)
	{
		s.Tap("Settings Button(Clone)");
		s.Wait(1.5f);
		s.Tap("Saved Patterns Banner(Clone)");
		s.Wait(1.5f);
	}

	static float Y(AppRun s, string name) { return s.Find(name).transform.position.y; }

	/// <summary>The colours of a row's LED dots, left to right (their alpha follows the scrolling).</summary>
	static string[] Dots(AppRun s, string row)
	{
		float y = Y(s, row) - 0.58f;
		return Engine.Objects().Where(g => g.name == "Saved Pattern LED(Clone)" && Math.Abs(g.transform.position.y - y) < 0.05f)
			.OrderBy(g => g.transform.position.x).Select(g => g.GetComponent<SpriteRenderer>().color)
			.Select(c => new Color(c.r, c.g, c.b).ToString()).ToArray();
	}

	static void NoExceptions()
	{
		Assert.DoesNotContain(Engine.Log.ToList(), line => line.StartsWith("Exception:"));
	}

	[Fact]
	public void SaveFromHomeScreenAndPatternEditor()
	{
		using (AppRun s = Home()) {
			Color light = s.Find("Point Light").GetComponent<Light>().color;
			Save(s, " Porch");
			s.Wait(0.5f);
			Assert.True(s.Shows("Pattern Saved Banner(Clone)"));
			Assert.Equal("Saved Pattern 1 Porch", PlayerPrefs.GetString("savedPattern0Name"));
			Assert.Equal("true", PlayerPrefs.GetString("savedPattern0Active"));
			Assert.Equal("Home", PlayerPrefs.GetString("savedPattern0Type"));
			Assert.Equal(1, PlayerPrefs.GetInt("savedPattern0Length"));
			Assert.Equal(light, new Color(PlayerPrefs.GetFloat("savedPattern0LED0Red"), PlayerPrefs.GetFloat("savedPattern0LED0Green"), PlayerPrefs.GetFloat("savedPattern0LED0Blue")));
			Assert.True(PlayerPrefs.HasKey("savedPattern0Speed") && PlayerPrefs.HasKey("savedPattern0Gap"));
			Assert.Equal(1, PlayerPrefs.GetInt("savedPatternNumber"));
			s.Wait(4);
			Assert.False(s.Shows("Pattern Saved Banner(Clone)"));
			Assert.False(s.Shows("Save Pattern Dialog(Clone)"));
			Assert.False(s.Shows("Shade(Clone)"));

			// A streak of two LEDs at speed 3 with a gap of 2, from the slide menu's entry.
			s.Tap("Slide Menu Icon(Clone)");
			s.Wait(1);
			s.Tap("Streak Entry");
			s.Wait(2);
			s.Tap("Plus Sign Button");
			s.Wait(1.5f);
			s.Driver.Tap(-1, 0.1f);
			s.Tap("Speed Arrows Up(Clone)");
			s.Tap("Speed Arrows Up(Clone)");
			s.Tap("Gap Up Arrow");
			s.Wait(1.5f);
			Color one = s.Find("LED 1").GetComponentInChildren<Light>().color, two = s.Find("LED 2").GetComponentInChildren<Light>().color;
			s.Tap("Set Pattern Button(Clone)");
			Assert.True(s.WaitUntil(() => s.Received.Any(m => m.StartsWith("march&"))));
			string streak = s.Received.Last(m => m.StartsWith("march&"));
			Save(s, " Comet");
			s.Wait(4);
			Assert.Equal("Saved Pattern 2 Comet", PlayerPrefs.GetString("savedPattern1Name"));
			Assert.Equal("Streak", PlayerPrefs.GetString("savedPattern1Type"));
			Assert.Equal(3, PlayerPrefs.GetInt("savedPattern1Speed"));
			Assert.Equal(2, PlayerPrefs.GetInt("savedPattern1Gap"));
			Assert.Equal(2, PlayerPrefs.GetInt("savedPattern1Length"));
			Assert.Equal(one, new Color(PlayerPrefs.GetFloat("savedPattern1LED0Red"), PlayerPrefs.GetFloat("savedPattern1LED0Green"), PlayerPrefs.GetFloat("savedPattern1LED0Blue")));
			Assert.Equal(two, new Color(PlayerPrefs.GetFloat("savedPattern1LED1Red"), PlayerPrefs.GetFloat("savedPattern1LED1Green"), PlayerPrefs.GetFloat("savedPattern1LED1Blue")));
			Assert.NotEqual(one, two);
			Assert.False(s.Shows("Pattern Saved Banner(Clone)"));

			// From the list, the saved streak sends what the editor sent, its tail faded.
			OpenList(s);
			s.Tap("1");
			Assert.True(s.WaitUntil(() => s.Received.Count(m => m == streak) == 2));
			NoExceptions();
		}
	}

	[Fact]
	public void NameHeldByAnActivePatternIsRefusedCancelStoresNothingDeletedNameIsFree()
	{
		// Deleted "Saved Pattern 1" and active "Saved Pattern 2": one active, so the suggested name
		// is "Saved Pattern 2".
		using (AppRun s = Home(("Saved Pattern 1", "Home", 0, 0, new[] { Color.red }, false), Pattern("Saved Pattern 2", "Home", Color.blue))) {
			Save(s, "");
			s.Wait(0.5f);
			Assert.True(s.Shows("Pattern Name Exists Dialog(Clone)"));
			Assert.True(s.Shows("Save Pattern Dialog(Clone)"));
			Assert.Equal(2, PlayerPrefs.GetInt("savedPatternNumber"));
			s.Wait(4);
			Assert.False(s.Shows("Pattern Name Exists Dialog(Clone)"));
			s.Tap("Cancel Pattern Button");
			s.Wait(2);
			Assert.False(s.Shows("Save Pattern Dialog(Clone)"));
			Assert.False(s.Shows("Shade(Clone)"));
			Assert.Equal(2, PlayerPrefs.GetInt("savedPatternNumber"));
			Assert.False(PlayerPrefs.HasKey("savedPattern2Name"));

			// With "Saved Pattern 2" deleted too, the suggestion is the deleted "Saved Pattern 1".
			OpenList(s);
			TapX(s, "1");
			s.Wait(1);
			Assert.Equal("false", PlayerPrefs.GetString("savedPattern1Active"));
			s.Restart();
			s.Wait(1.5f);
			Save(s, "");
			s.Wait(0.5f);
			Assert.True(s.Shows("Pattern Saved Banner(Clone)"));
			Assert.Equal("Saved Pattern 1", PlayerPrefs.GetString("savedPattern2Name"));
			Assert.Equal(3, PlayerPrefs.GetInt("savedPatternNumber"));
			NoExceptions();
		}
	}

	[Fact]
	public void SavedPatternList()
	{
		Color orange = new Color(1, 0.5f, 0);
		var patterns = new[] {
			Pattern("Porch", "Home", orange),
			("Parade", "March", 8, 0, new[] { Color.red, Color.blue }, true),
		}.Concat(Enumerable.Range(2, 8).Select(i => Pattern("Extra " + i, "Home", Color.green))).ToArray();
		using (AppRun s = Home(patterns)) {
			OpenList(s);
			Assert.Equal("Porch", s.Find("0").GetComponent<TextMesh>().text);
			Assert.Equal(new[] { orange.ToString() }, Dots(s, "0"));
			Assert.Equal("Parade", s.Find("1").GetComponent<TextMesh>().text);
			Assert.Equal(new[] { Color.red.ToString(), Color.blue.ToString() }, Dots(s, "1"));
			Assert.Equal("Extra 9", s.Find("9").GetComponent<TextMesh>().text);

			// A tap on a home pattern sends its colour over UDP, on a march pattern the TCP command;
			// the tapped row is at full strength again as the finger lifts.
			s.Tap("0");
			Assert.True(s.WaitUntil(() => s.Controller.ReceivedOn(ControllerStandIn.ColorPort).Contains("255&127&0")));
			s.Tap("1");
			Assert.Equal(1f, s.Find("1").GetComponent<TextMesh>().color.a);
			Assert.Equal(1f, s.Find("1").transform.GetChild(0).GetComponent<SpriteRenderer>().color.a);
			Assert.True(s.WaitUntil(() => s.Controller.Pattern == "march&2&200&255&0&0&0&0&255"));

			// The X deletes "Parade": the rows below move up one row.
			float below = Y(s, "2");
			TapX(s, "1");
			s.Wait(2);
			Assert.False(s.Shows("1"));
			Assert.Equal(Y(s, "0") - 1.2f, Y(s, "2"), 2);
			Assert.Equal(below + 1.2f, Y(s, "2"), 2);
			Assert.Equal(new[] { Color.green.ToString() }, Dots(s, "2"));

			// A drag scrolls the list up, as far as the last row at -3.5.
			int sent = s.Received.Count;
			s.Driver.Drag(0, -2, 0, 0);
			s.Wait(3);
			Assert.Equal(-3.5f, Y(s, "9"), 1);
			Assert.True(Y(s, "0") > 5);
			Assert.Equal(sent, s.Received.Count);

			s.Restart();
			s.Wait(1.5f);
			OpenList(s);
			Assert.False(s.Shows("1"));
			Assert.Equal("Extra 2", s.Find("2").GetComponent<TextMesh>().text);
			Assert.Equal(Y(s, "0") - 1.2f, Y(s, "2"), 2);
			NoExceptions();
		}
	}

	[Fact]
	public void EachPatternTypeSendsItsCommand()
	{
		using (AppRun s = Home(
				Pattern("Party", "Custom", Color.red, new Color(0, 0, 1)),
				("Comet", "Streak", 6, 2, new[] { Color.white }, true),
				("Chaser", "Chase", 7, 0, new[] { Color.red, Color.green }, true))) {
			OpenList(s);
			string[] commands = { "custom&2&255&0&0&0&0&255", "march&3&100&255&255&255&0&0&0&0&0&0", "chase&75&2&255&0&0&0&255&0" };
			for (int i = 0; i < commands.Length; i++) {
				s.Tap("" + i);
				Assert.True(s.WaitUntil(() => s.Controller.Pattern == commands[i]), commands[i]);
			}
			NoExceptions();
		}
	}

	[Fact]
	public void DeletingARowKeepsTheListInItsBounds()
	{
		// Nine rows scrolled to the end: without the bottom row, the row above it comes down to the end.
		using (AppRun s = Home(Enumerable.Range(0, 9).Select(i => Pattern("Row " + i, "Home", Color.green)).ToArray())) {
			OpenList(s);
			s.Driver.Drag(0, -2, 0, 0);
			s.Wait(3);
			Assert.Equal(-3.5f, Y(s, "8"), 1);
			TapX(s, "8");
			s.Wait(2);
			Assert.Equal(-3.5f, Y(s, "7"), 1);
			NoExceptions();
		}
		// Three rows: without the middle one, the top row stays at the top while the last moves up.
		using (AppRun s = Home(Pattern("A", "Home", Color.red), Pattern("B", "Home", Color.green), Pattern("C", "Home", Color.blue))) {
			OpenList(s);
			float top = Y(s, "0"), lowest = top;
			TapX(s, "1");
			for (int i = 0; i < 120; i++) {
				s.Driver.Frame();
				lowest = Math.Min(lowest, Y(s, "0"));
			}
			Assert.Equal(top, lowest, 2);
			Assert.Equal(top - 1.2f, Y(s, "2"), 2);
			NoExceptions();
		}
	}
}
