// The start: builds the scenes, loads "Connected Scene" and runs frames in real time while it reads
// one command a line from standard input (tap, drag, type, choose, wait, screen, prefs, quit).
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Threading;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		BlockingCollection<string> commands = new BlockingCollection<string>();
		// Console.ReadLine blocks, so a background thread queues the lines and frames keep running
		// meanwhile; end of input queues "quit", so the prefs are still saved on exit.
		new Thread(() => {
			string line;
			while ((line = Console.ReadLine()) != null) {
				commands.Add(line);
			}
			commands.Add("quit");
		}) { IsBackground = true }.Start();

		Driver driver = new Driver(true);
		driver.Start();
		while (true) {
			string command;
			if (!commands.TryTake(out command)) {
				driver.Frame();
				continue;
			}
			string[] w = command.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			if (w.Length == 0) {
				continue;
			}
			string rest = w.Length > 1 ? w[1] : "";
			float[] n = Numbers(rest);
			// Too few numbers for a command throw IndexOutOfRangeException from n[i], which is
			// caught below.
			try {
				switch (w[0]) {
					case "tap": driver.Tap(n[0], n[1]); break;
					case "drag": driver.Drag(n[0], n[1], n[2], n[3], n.Length > 4 ? n[4] : 0); break;
					case "type": driver.Type(rest); break;
					case "choose": if (!driver.Choose((int)n[0])) Console.WriteLine("no dropdown has the focus, or no such option"); break;
					case "wait": driver.Wait(n[0]); break;
					case "screen": Console.Write(Driver.Screen()); break;
					case "prefs": Console.Write(Driver.Prefs()); break;
					case "quit": Engine.Quit(); return;
					default: Console.WriteLine("commands: tap X Y, drag X1 Y1 X2 Y2 [HOLD], type TEXT, choose N, wait S, screen, prefs, quit"); break;
				}
			}
			catch (IndexOutOfRangeException) {
				Console.WriteLine("missing numbers: " + command);
			}
			Console.Out.Flush();
		}
	}

	static float[] Numbers(string text)
	{
		string[] parts = text.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		float[] numbers = new float[parts.Length];
		for (int i = 0; i < parts.Length; i++) {
			// A word that does not parse becomes 0. The invariant culture makes "1.5" read the
			// same on every machine.
			float.TryParse(parts[i], NumberStyles.Float, CultureInfo.InvariantCulture, out numbers[i]);
		}
		return numbers;
	}
}
