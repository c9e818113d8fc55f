// One run of the app for a test: fresh PlayerPrefs in a temporary file, the controller stand-in on
// its real ports, the real scenes built by the player's builders, frames run faster than real time.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class AppRun : IDisposable
{
	public readonly ControllerStandIn Controller;
	public readonly Driver Driver = new Driver(false);
	readonly string prefsPath = Path.Combine(Path.GetTempPath(), "prefs-" + Guid.NewGuid().ToString("N") + ".txt");

	/// <summary>Starts the app; prefs (key, value: string, int or float) are set before it starts; controller null for none at all.</summary>
	public AppRun(ControllerStandIn controller, params object[] prefs)
	{
		Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefsPath);
		Engine.Reset();
		for (int i = 0; i + 1 < prefs.Length; i += 2) {
			if (prefs[i + 1] is int) {
				PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
			}
			else if (prefs[i + 1] is float) {
				PlayerPrefs.SetFloat((string)prefs[i], (float)prefs[i + 1]);
			}
			else {
				PlayerPrefs.SetString((string)prefs[i], (string)prefs[i + 1]);
			}
		}
		Controller = controller;
		if (Controller != null) {
			Controller.Output = TextWriter.Null;
			Controller.Start();
		}
		Driver.Start();
	}

	/// <summary>The same prefs file, a new start of the app (the controller stays).</summary>
	public void Restart()
	{
		Engine.Quit();
		Engine.Reset();
		Driver.Start();
	}

	/// <summary>Runs frames until the condition holds; network replies arrive in real time, so frames are paced a little.</summary>
	public bool WaitUntil(Func<bool> condition, float timeoutSeconds = 10)
	{
		DateTime end = DateTime.UtcNow.AddSeconds(timeoutSeconds);
		while (DateTime.UtcNow < end) {
			if (condition()) {
				return true;
			}
			Driver.Frame();
			Thread.Sleep(2);
		}
		return condition();
	}

	/// <summary>Runs game time forward (faster than real time).</summary>
	public void Wait(float seconds) { Driver.Wait(seconds); }

	public GameObject Find(string name) { return GameObject.Find(name); }

	public bool Shows(string name) { return GameObject.Find(name) != null; }

	/// <summary>A tap on the named object where it stands.</summary>
	public void Tap(string name)
	{
		GameObject g = Find(name);
		Assert.True(g != null, name + " is not on screen");
		Driver.Tap(g.transform.position.x, g.transform.position.y);
	}

	/// <summary>Settings button, then the Advanced Settings banner (a screen that hides the colour wheel).</summary>
	public void OpenAdvancedSettings()
	{
		Tap("Settings Button(Clone)");
		Wait(1.5f);
		Tap("Advanced Settings Banner(Clone)");
		Wait(2);
	}

	/// <summary>Messages the controller got, oldest first.</summary>
	public List<string> Received { get { return Controller.Received; } }

	/// <summary>Sends the controller stand-in one command as another phone on the home network would, and takes its reply.</summary>
	public static void SendToController(string message)
	{
		using (TcpClient client = new TcpClient("127.0.0.1", ControllerStandIn.CommandPort)) {
			byte[] data = Encoding.ASCII.GetBytes(message);
			client.GetStream().Write(data, 0, data.Length);
			client.GetStream().Read(new byte[64], 0, 64);
		}
	}

	public bool Got(string message, float timeoutSeconds = 5)
	{
		return WaitUntil(() => Controller.Received.Any(m => m.Contains(message)), timeoutSeconds);
	}

	public void Dispose()
	{
		if (Controller != null) {
			Controller.Stop();
		}
		Engine.Reset();
		File.Delete(prefsPath);
	}
}
