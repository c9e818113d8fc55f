// The player's input and frame driver: runs frames (in real time for the player, as fast as
// possible for the tests) and turns taps, drags and typing in world units into the engine's input.
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using UnityEngine;

public class Driver
{
	public const float FrameTime = 1f / 60f;

	readonly bool realTime;
	readonly Stopwatch clock = Stopwatch.StartNew();
	double nextFrame;

	public Driver(bool realTime)
	{
		this.realTime = realTime;
	}

	/// <summary>Registers the scenes and loads "Connected Scene", the scene the app starts in.</summary>
	public void Start()
	{
		Scenes.Register();
		Engine.LoadScene("Connected Scene");
		Frame();
		Engine.Focus(true);
	}

	/// <summary>One frame; in real time it waits for the frame's turn.</summary>
	public void Frame()
	{
		if (realTime) {
			double wait = nextFrame - clock.Elapsed.TotalSeconds;
			if (wait > 0) {
				System.Threading.Thread.Sleep(TimeSpan.FromSeconds(wait));
			}
			nextFrame = Math.Max(nextFrame + FrameTime, clock.Elapsed.TotalSeconds);
		}
		Engine.Step(FrameTime);
	}

	/// <summary>Lets the given seconds pass: game time, and in real time wall time too.</summary>
	public void Wait(float seconds)
	{
		for (int i = 0; i < Math.Round(seconds / FrameTime); i++) {
			Frame();
		}
	}

	static Vector3 Pixels(float x, float y)
	{
		Camera camera = Camera.main;
		return camera != null ? camera.WorldToScreenPoint(new Vector3(x, y, 0)) : new Vector3((x / 5.625f + 0.5f) * UnityEngine.Screen.width, (y / 10 + 0.5f) * UnityEngine.Screen.height, 0);
	}

	/// <summary>Press at (x, y), release two frames later.</summary>
	public void Tap(float x, float y)
	{
		Vector3 p = Pixels(x, y);
		Engine.SetPointer(p, true);
		Frame();
		Frame();
		Engine.SetPointer(p, false);
		Frame();
	}

	/// <summary>Press at the first point, move to the second over several frames, rest there hold seconds (no fling), release.</summary>
	public void Drag(float x1, float y1, float x2, float y2, float hold = 0)
	{
		const int steps = 12;
		Engine.SetPointer(Pixels(x1, y1), true);
		Frame();
		for (int i = 1; i <= steps; i++) {
			Engine.SetPointer(Pixels(x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps), true);
			Frame();
		}
		Wait(hold);
		Engine.SetPointer(Pixels(x2, y2), false);
		Frame();
	}

	public void Type(string text)
	{
		Engine.Type(text);
		Frame();
	}

	public bool Choose(int n)
	{
		bool chosen = Engine.Choose(n);
		Frame();
		return chosen;
	}

	/// <summary>Every active object: name, position, and where it has them its text, sprite colour, light colour; then the focused field.</summary>
	public static string Screen()
	{
		StringBuilder s = new StringBuilder();
		foreach (GameObject g in Engine.Objects().Where(g => g.activeInHierarchy)) {
			Vector3 p = g.transform.position;
			s.Append(g.name).Append(" at ").Append(p);
			TextMesh mesh = g.GetComponent<TextMesh>();
			UnityEngine.UI.Text text = g.GetComponent<UnityEngine.UI.Text>();
			SpriteRenderer sprite = g.GetComponent<SpriteRenderer>();
			Light light = g.GetComponent<Light>();
			if (mesh != null) s.Append(" text \"").Append(mesh.text).Append('"');
			if (text != null) s.Append(" text \"").Append(text.text).Append('"');
			if (sprite != null) s.Append(" sprite ").Append(sprite.color);
			if (light != null) s.Append(" light ").Append(light.color);
			s.Append('\n');
		}
		s.Append("focused: ").Append(Engine.FocusedField ?? "none").Append('\n');
		return s.ToString();
	}

	public static string Prefs()
	{
		return string.Concat(PlayerPrefs.All().Select(p => p.Key + " = " + p.Value + "\n"));
	}
}
