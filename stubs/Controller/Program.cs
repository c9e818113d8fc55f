// Stand-in for the LED controller: the console program that runs ControllerStandIn (the box that
// drives the LED strip on the local network) until standard input closes or it is killed. Run it
// inside stubs/netns, next to the app.
using System;
using System.Threading;

/// <summary>
/// Parses the flags into a ControllerStandIn, starts it, blocks until standard input ends (or
/// forever with --no-stdin), then stops it and returns 0. An unknown flag or a bad or missing value
/// prints the usage and returns 2, and --network alone sets an empty password.
/// </summary>
public static class ControllerProgram {

	const string Usage = "usage: Controller [--joined] [--update update|noupdate|nointernet] [--lights N]\n"
		+ "                  [--network NAME --password PW] [--drop N] [--already-updated] [--no-stdin]\n"
		+ "  --joined     start on the home network (default: fresh, on its own network)\n"
		+ "  --update     what an update check finds (default: noupdate)\n"
		+ "  --lights     number of lights until the app sets it (default: 50)\n"
		+ "  --network, --password  the only home network it can join (default: any)\n"
		+ "  --drop       reset the first N command connections unanswered (default: 0)\n"
		+ "  --already-updated  answer the first \"getTimeStamp\" with \"Already Updated\"\n"
		+ "  --no-stdin   run until killed (default: until standard input closes)";

	public static int Main(string[] args) {
		bool joined = false;
		string update = "noupdate";
		int lights = 50;
		int drop = 0;
		bool alreadyUpdated = false;
		string network = null;
		string password = null;
		bool untilStdinCloses = true;
		for(int i = 0; i < args.Length; i++) {
			string value = i + 1 < args.Length ? args[i + 1] : null;
			if(args[i] == "--joined") {
				joined = true;
			} else if(args[i] == "--already-updated") {
				alreadyUpdated = true;
			} else if(args[i] == "--no-stdin") {
				untilStdinCloses = false;
			} else if(args[i] == "--update" && (value == "update" || value == "noupdate" || value == "nointernet")) {
				update = value;
				i++;
			} else if(args[i] == "--lights" && value != null && int.TryParse(value, out lights) && lights >= 0) {
				i++;
			} else if(args[i] == "--drop" && value != null && int.TryParse(value, out drop) && drop >= 0) {
				i++;
			} else if(args[i] == "--network" && value != null) {
				network = value;
				i++;
			} else if(args[i] == "--password" && value != null) {
				password = value;
				i++;
			} else {
				Console.Error.WriteLine(Usage);
				return 2;
			}
		}
		if(network != null && password == null) {
			password = "";
		}

		ControllerStandIn controller = new ControllerStandIn(joined, update, lights);
		controller.HomeNetwork = network;
		controller.HomePassword = password;
		controller.DropCommands = drop;
		controller.AlreadyUpdated = alreadyUpdated;
		controller.Start();
		if(untilStdinCloses) {
			while(Console.In.ReadLine() != null) {
			}
		} else {
			Thread.Sleep(Timeout.Infinite);
		}
		controller.Stop();
		return 0;
	}
}
