// "Connected Scene": the schedules and the countdown timer. Layout (world units): the scheduler's
// title at y 4.59, its banners from y 3.38 down 1.5 apart (switch at x 2.42, delete at 1.7), its big
// "+" at the centre or a small one at (1.68, 4.59); the add-timer screen's start time at y 2.52 and
// duration at y 0.74 (arrows 0.55 above and below each digit; hour tens x -1.6, hour ones -0.95,
// minute tens -0.05, minute ones 0.6, AM/PM 1.6), the day tiles at y -0.55 (Sun x -2.4 .. Sat 2.4,
// 0.8 apart), then choose pattern, save and cancel at x 0; the countdown's wheels at y 0.88 (hour
// tens x -1.5 .. minute ones 1.5) and its Set, Cancel or Reset button at (1.83, -3.5).
using System;
using UnityEngine;

public static partial class Scenes
{
	static readonly string[] TimerDigitFields = { "zero", "one", "two", "three", "four", "five", "six", "seven", "eight", "nine" };

	static partial void BuildTimerScreens(GameObject screens)
	{
		BuildScheduler(screens);
		BuildAddTimerScreen(screens);
		BuildCountdownTimer(screens);
	}

	/// <summary>The scheduler: title, "+" and one banner per schedule.</summary>
	static void BuildScheduler(GameObject screens)
	{
		GameObject plus = SpritePrefab("Add Timer Button", 2, 2, typeof(CustomLEDController), typeof(ChoosePatternButtonTouchHandler));
		Label("Plus", 0, 0, -0.01f, "+", plus.transform);
		Obj("Point Light", 0, 0, -0.5f, plus.transform, typeof(Light));

		GameObject banner = Prefab("Schedule Banner", typeof(SpriteRenderer), typeof(CustomLEDController), typeof(TimerBannerIdentification));
		Label("StartTime Endtime", -0.6f, 0.35f, -0.01f, "", banner.transform);
		Label("Pattern Name", -0.6f, 0, -0.01f, "", banner.transform);
		Label("Repeated Days", -0.6f, -0.35f, -0.01f, "", banner.transform);
		Label("Delete", 0, 0, -0.01f, "x", Sprite("Delete Button", 1.7f, 0, -0.1f, 0.45f, 0.45f, banner.transform, typeof(TimerDeleteButtonHandler)).transform);
		// The nub rests at x 2.565 (on) or 2.28 (off); the background turns green or red.
		GameObject toggle = Sprite("Toggle Switch", 2.42f, 0, -0.1f, 0.6f, 0.4f, banner.transform, typeof(ToggleSwitchTouchHandler));
		Obj("Background", 0, 0, -0.01f, toggle.transform, typeof(SpriteRenderer));
		Obj("Nub", 0.145f, 0, -0.02f, toggle.transform, typeof(SpriteRenderer), typeof(CustomLEDController));

		Set(screens.GetComponent<SchedulerScreenHandler>(),
			"timerText", Engine.Prefab(Label("Scheduler Text", 0, 0, 0, "timers", null, typeof(CustomLEDController))),
			"plusSign", plus,
			"timerBanner", banner);
	}

	/// <summary>The add-timer screen: start time, duration, day tiles, choose pattern, save and cancel.</summary>
	static void BuildAddTimerScreen(GameObject screens)
	{
		GameObject[] digits = new GameObject[10];
		for (int i = 0; i < 10; i++) {
			digits[i] = Prefab("Speed Numbers " + i, typeof(SpriteRenderer), typeof(NumberFloater));
		}
		GameObject am = Prefab("AM", typeof(SpriteRenderer), typeof(NumberFloater));
		GameObject pm = Prefab("PM", typeof(SpriteRenderer), typeof(NumberFloater));

		// The day tiles' names are the ones RepeatDayTouchHandler knows, in the order its mapping gives.
		GameObject days = Prefab("Days Of The Week", typeof(CustomLEDController));
		string[] tiles = { "LED Background (5)", "LED Background (6)", "LED Background (4)", "LED Background (1)", "LED Background", "LED Background (2)", "LED Background (3)" };
		string[] dayNames = { "Sun", "Mon", "Tue", "Wed", "Thu", "Fri", "Sat" };
		GameObject checkmark = Prefab("Day Checkmark", typeof(SpriteRenderer));
		for (int i = 0; i < 7; i++) {
			// The screen places this at x -1.308, y 0.88.
			GameObject tile = Sprite(tiles[i], -2.4f + 0.8f * i + 1.308f, -1.43f, 0, 0.7f, 0.6f, days.transform, typeof(RepeatDayTouchHandler));
			Set(tile.GetComponent<RepeatDayTouchHandler>(), "checkmark", checkmark);
			Label("Day", 0, 0, -0.01f, dayNames[i], tile.transform);
		}

		Set(screens.GetComponent<AddNewTimerScreenHandler>(),
			"setTimeTimer", TimeSetter("Start Time Setter", "start time", 1.11f, new[] { 1, 2, 0, 0 }, digits, am, pm),
			"endTimeTimer", TimeSetter("End Time Setter", "duration", 0.905f, new[] { 0, 1, 0, 0 }, digits, null, null),
			"daysOfTheWeek", days,
			"choosePatternButton", TimerButton("Choose Pattern Button", "choose pattern", 3, typeof(ChoosePatternButtonTouchHandler)),
			// TCPSender finds "Save Button(Clone)" when the controller acknowledges the timer.
			"saveTimerButton", TimerButton("Save Button", "save", 3, typeof(SaveTimerButtonHandler)),
			"cancelTimerButton", TimerButton("Cancel Button", "cancel", 3, typeof(CancelNewTimerButtonTouchHandler)));
	}

	/// <summary>
	/// A time setter (the screen places it at x setterX): four digits, each with an up and a down
	/// arrow (the arrows' grandparent is the setter, whose name tells start from end), and for the
	/// start time an AM/PM label with its two arrows. The digits in the setter bear their clone names,
	/// as the arrows and the save button read them.
	/// </summary>
	static GameObject TimeSetter(string name, string title, float setterX, int[] start, GameObject[] digits, GameObject am, GameObject pm)
	{
		GameObject setter = Prefab(name, typeof(CustomLEDController));
		Transform numbers = Obj("Numbers", 0, 0, 0, setter.transform).transform;
		Transform arrows = Obj("Arrows", 0, 0, 0, setter.transform).transform;
		Label("Title", -2.2f - setterX, 0.95f, 0, title, setter.transform);
		Label("Colon", -0.5f - setterX, 0, 0, ":", numbers);
		float[] x = { -1.6f, -0.95f, -0.05f, 0.6f };
		Type[] handlers = { typeof(TenthDigitHourArrowTouchHandler), typeof(SingleDigitArrowTouchHandler), typeof(TenthSecondArrowTouchHandler), typeof(SingleSecondArrowTouchHandler) };
		GameObject[] number = new GameObject[4];
		Component[] up = new Component[4], down = new Component[4];
		for (int i = 0; i < 4; i++) {
			number[i] = Obj("Speed Numbers " + start[i] + "(Clone)", x[i] - setterX, 0, 0, numbers, typeof(SpriteRenderer), typeof(NumberFloater));
			up[i] = Sprite("Speed Arrows Up", x[i] - setterX, 0.55f, 0, 0.5f, 0.35f, arrows, handlers[i]).GetComponent(handlers[i]);
			down[i] = Sprite("Speed Arrows Down", x[i] - setterX, -0.55f, 0, 0.5f, 0.35f, arrows, handlers[i]).GetComponent(handlers[i]);
		}
		for (int a = 0; a < 2; a++) {
			Component self = a == 0 ? up[0] : down[0], sister = a == 0 ? down[0] : up[0];
			Set(self, "currentNumber", number[0], "sisterArrow", sister.gameObject, "childArrow1", up[1].gameObject, "childArrow2", down[1].gameObject,
				"childNumber", number[1], "singleHourArrow", up[1].gameObject, "tenthMinuteArrow", up[2].gameObject, "singleMinuteArrow", up[3].gameObject);
			self = a == 0 ? up[1] : down[1];
			sister = a == 0 ? down[1] : up[1];
			Set(self, "currentNumber", number[1], "sisterArrow", sister.gameObject, "hourNumber", number[0], "hourArrow", up[0].gameObject,
				"hourArrow2", down[0].gameObject, "tenthMinArrow", up[2].gameObject, "singleMinArrow", up[3].gameObject);
			self = a == 0 ? up[2] : down[2];
			sister = a == 0 ? down[2] : up[2];
			Set(self, "currentNumber", number[2], "sisterArrow", sister.gameObject, "singleDigitHourArrow", up[1].gameObject, "tenthHourArrow", up[0].gameObject);
			self = a == 0 ? up[3] : down[3];
			sister = a == 0 ? down[3] : up[3];
			Set(self, "currentNumber", number[3], "sisterArrow", sister.gameObject, "singleDigitHourArrow", up[1].gameObject, "tenthHourArrow", up[0].gameObject);
			// The hour tens take 0 to 2, the minute tens 0 to 5, the others 0 to 9.
			for (int d = 0; d < 10; d++) {
				for (int i = 0; i < 4; i++) {
					if (d < (i == 0 ? 3 : i == 2 ? 6 : 10)) {
						Set(a == 0 ? up[i] : down[i], TimerDigitFields[d], digits[d]);
					}
				}
			}
		}
		if (am != null) {
			GameObject label = Obj("AM", 1.6f - setterX, 0, 0, numbers, typeof(SpriteRenderer), typeof(NumberFloater));
			AmPmArrowTouchHandler amUp = Sprite("Speed Arrows Up", 1.6f - setterX, 0.55f, 0, 0.5f, 0.35f, arrows, typeof(AmPmArrowTouchHandler)).GetComponent<AmPmArrowTouchHandler>();
			AmPmArrowTouchHandler amDown = Sprite("Speed Arrows Down", 1.6f - setterX, -0.55f, 0, 0.5f, 0.35f, arrows, typeof(AmPmArrowTouchHandler)).GetComponent<AmPmArrowTouchHandler>();
			Set(amUp, "am", am, "pm", pm, "amOrPm", label, "sisterArrow", amDown.gameObject);
			Set(amDown, "am", am, "pm", pm, "amOrPm", label, "sisterArrow", amUp.gameObject);
		}
		return setter;
	}

	/// <summary>A w x 0.55 button prefab with its label, sliding in and out, tapped through its own touch handler.</summary>
	static GameObject TimerButton(string name, string text, float w, Type handler)
	{
		GameObject button = SpritePrefab(name, w, 0.55f, typeof(CustomLEDController), handler);
		Label("Text", 0, 0, -0.01f, text, button.transform);
		return button;
	}

	/// <summary>The countdown timer: number wheels, labels, Set, Cancel and Reset, and the counting digits.</summary>
	static void BuildCountdownTimer(GameObject screens)
	{
		GameObject wheel = Prefab("Timer Number Wheel", typeof(NumberWheel), typeof(CustomLEDController));
		for (int i = 0; i < 10; i++) {
			Set(wheel.GetComponent<NumberWheel>(), TimerDigitFields[i], SpritePrefab("Wheel Number " + i, 0.6f, 0.55f, typeof(TimerNumberTouchHandler)));
		}
		TimerScreenHandler timer = Set(screens.GetComponent<TimerScreenHandler>(),
			"numberWheel", wheel,
			"timerText", Engine.Prefab(Label("Countdown Text", 0, 0, 0, "timer", null, typeof(CustomLEDController))),
			"hoursText", Engine.Prefab(Label("Hours Text", 0, 0, 0, "hours", null, typeof(CustomLEDController))),
			"minText", Engine.Prefab(Label("Min Text", 0, 0, 0, "min", null, typeof(CustomLEDController))),
			"setButton", TimerButton("Set Button", "set", 1.2f, typeof(SetTimerButtonTouchHandler)),
			"cancelButton", TimerButton("Cancel Timer Button", "cancel", 1.2f, typeof(CancelTimerButtonTouchHandler)),
			"resetButton", TimerButton("Reset Button", "reset", 1.2f, typeof(ResetTimerTouchHandler)));
		string[] digitFields = { "Zero", "One", "Two", "Three", "Four", "Five", "Six", "Seven", "Eight", "Nine" };
		for (int i = 0; i < 10; i++) {
			Set(timer, "timerNumber" + digitFields[i], Prefab("Timer Number " + i, typeof(SpriteRenderer), typeof(CustomLEDController)),
				"secondsNumber" + digitFields[i], Prefab("Seconds Number " + i, typeof(SpriteRenderer), typeof(CustomLEDController)));
		}

		// The shade the HTTP Request Handler darkens behind the timer when the controller answers
		// "getTimeStamp"; it takes no touches.
		TCPSender sender = GameObject.Find("HTTP Request Handler").GetComponent<TCPSender>();
		GameObject shade = Prefab("Timer Shade", typeof(SpriteRenderer), typeof(DarkenShadeController));
		shade.transform.position = new Vector3(0, 0, 4);
		shade.GetComponent<SpriteRenderer>().color = new Color(0, 0, 0, 0);
		Set(sender, "shade", shade);
	}
}
