// Stand-in for the LED controller: the box on the local network that drives the LED strip. Written
// from what the app sends (UDPSender, TCPSender, ChangeWifiTCP, WifiConnector and their callers) and
// what the app does with each reply. It listens on all addresses: UDP 41970 (live colours), TCP 41971
// (one command a connection, one reply; "checkupdate" gets two), UDP 41972 (discovery, held only
// on the home network once the app has said "connected" or from a joined start, because the app
// listens there while it waits for the hello). It keeps the strip's state and prints each message,
// its reply and the state that follows, one line each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public class ControllerStandIn {

	public const int ColorPort = 41970;
	public const int CommandPort = 41971;
	public const int DiscoveryPort = 41972;
	public const int AppPort = 41973;

	/// <summary>
	/// One schedule as the app sent it: "timer&name&..." (repeating) or "timerOnce&name&...".
	/// </summary>
	public class Schedule {
		public string Name;
		public bool Once;
		public bool On;
		public string Pattern;
		public string Message;
	}

	// Settings; change them before Start.
	/// <summary>Time it takes to join the home network after "wifi&name&pw".</summary>
	public int JoinDelayMs = 2000;
	/// <summary>The hello is broadcast this often, at most HelloCount times, until "connected".</summary>
	public int HelloIntervalMs = 1000;
	public int HelloCount = 30;
	/// <summary>Time between the two replies to "checkupdate".</summary>
	public int UpdateCheckMs = 1000;
	/// <summary>The home network that exists; null: any name and password given can be joined.</summary>
	public string HomeNetwork;
	public string HomePassword;
	/// <summary>The next this many command connections are reset unanswered, the command not applied.</summary>
	public int DropCommands;
	/// <summary>The next "getTimeStamp" is answered "Already Updated", as by a controller that updated itself.</summary>
	public bool AlreadyUpdated;
	/// <summary>Where the lines go (null: nowhere); they are also kept in Lines.</summary>
	public TextWriter Output = Console.Out;

	readonly object gate = new object();
	readonly ManualResetEvent stopped = new ManualResetEvent(false);
	bool running;
	// Every join, leave and Stop counts this up, so the threads of an older network end.
	int generation;

	bool joined;
	bool connectedSeen;
	string network;
	bool lightsOn;
	string[] colors;
	string pattern = "none";
	string colorOrder = "rgb";
	readonly List<Schedule> schedules = new List<Schedule>();
	string update;
	string timeZone;
	// The countdown timer as "hours&minutes&start" (start: UTC DateTime.ToBinary), or null.
	string countdown;

	readonly List<string> received = new List<string>();
	readonly List<int> receivedPorts = new List<int>();
	readonly List<string> lines = new List<string>();

	UdpClient colorSocket;
	TcpListener commandListener;
	UdpClient discoverySocket;
	readonly List<TcpClient> clients = new List<TcpClient>();

	/// <param name="joined">Start already on the home network (else on its own network, as fresh).</param>
	/// <param name="update">What an update check finds: "update", "noupdate" or "nointernet".</param>
	/// <param name="lights">Number of lights on the strip until the app sets it.</param>
	public ControllerStandIn(bool joined = false, string update = "noupdate", int lights = 50) {
		if(update != "update" && update != "noupdate" && update != "nointernet") {
			throw new ArgumentException("update must be update, noupdate or nointernet");
		}
		this.joined = joined;
		if(joined) {
			network = "home";
			// Joined with the app before: discovery is held from the start.
			connectedSeen = true;
		}
		this.update = update;
		colors = new string[Math.Max(0, lights)];
		for(int i = 0; i < colors.Length; i++) {
			colors[i] = "0&0&0";
		}
	}

	#region Public state (copies, safe from any thread)

	public bool Joined { get { lock(gate) { return joined; } } }
	public string Network { get { lock(gate) { return network; } } }
	public bool LightsOn { get { lock(gate) { return lightsOn; } } }
	public int NumberOfLights { get { lock(gate) { return colors.Length; } } }
	/// <summary>Each LED's colour as "r&g&b", LED 0 first.</summary>
	public string[] Colors { get { lock(gate) { return (string[])colors.Clone(); } } }
	/// <summary>The last message that changed what the strip shows, as the app sent it.</summary>
	public string Pattern { get { lock(gate) { return pattern; } } }
	public string ColorOrder { get { lock(gate) { return colorOrder; } } }
	/// <summary>What an update check finds now ("update" turns into "noupdate" once installed).</summary>
	public string Update { get { lock(gate) { return update; } } }
	public string TimeZone { get { lock(gate) { return timeZone; } } }

	public List<Schedule> Schedules {
		get {
			lock(gate) {
				List<Schedule> copy = new List<Schedule>();
				foreach(Schedule s in schedules) {
					copy.Add(new Schedule { Name = s.Name, Once = s.Once, On = s.On, Pattern = s.Pattern, Message = s.Message });
				}
				return copy;
			}
		}
	}

	/// <summary>Every message received, in order, as sent (all ports).</summary>
	public List<string> Received { get { lock(gate) { return new List<string>(received); } } }

	/// <summary>The messages received on one port (41970, 41971 or 41972).</summary>
	public List<string> ReceivedOn(int port) {
		lock(gate) {
			List<string> list = new List<string>();
			for(int i = 0; i < received.Count; i++) {
				if(receivedPorts[i] == port) {
					list.Add(received[i]);
				}
			}
			return list;
		}
	}

	/// <summary>Every line printed so far.</summary>
	public List<string> Lines { get { lock(lines) { return new List<string>(lines); } } }

	/// <summary>Polls the condition until it holds or the time is up; tells which.</summary>
	public bool WaitUntil(Func<bool> condition, int timeoutMs) {
		DateTime end = DateTime.UtcNow.AddMilliseconds(timeoutMs);
		while(!condition()) {
			if(DateTime.UtcNow >= end) {
				return false;
			}
			Thread.Sleep(20);
		}
		return true;
	}

	#endregion

	#region Start and Stop

	public void Start() {
		lock(gate) {
			if(running) {
				return;
			}
			try {
				colorSocket = new UdpClient();
				colorSocket.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
				colorSocket.Client.Bind(new IPEndPoint(IPAddress.Any, ColorPort));
				commandListener = new TcpListener(IPAddress.Any, CommandPort);
				commandListener.Server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
				commandListener.Start();
			} catch(SocketException) {
				if(colorSocket != null) {
					colorSocket.Close();
				}
				if(commandListener != null) {
					commandListener.Stop();
				}
				throw;
			}
			running = true;
			stopped.Reset();
			generation++;
		}
		UdpClient udp = colorSocket;
		TcpListener listener = commandListener;
		Run(() => ColorLoop(udp));
		Run(() => CommandLoop(listener));
		Print("controller stand-in: udp " + ColorPort + " colours, tcp " + CommandPort + " commands, udp " + DiscoveryPort
			+ " discovery while on the home network; an update check finds " + update);
		lock(gate) {
			PrintState();
			if(joined) {
				int gen = generation;
				Run(() => DiscoveryLoop(gen));
			}
		}
	}

	/// <summary>Closes every socket, so a fresh stand-in can start on the same ports.</summary>
	public void Stop() {
		List<TcpClient> open;
		lock(gate) {
			if(!running) {
				return;
			}
			running = false;
			generation++;
			stopped.Set();
			colorSocket.Close();
			commandListener.Stop();
			if(discoverySocket != null) {
				discoverySocket.Close();
				discoverySocket = null;
			}
			open = new List<TcpClient>(clients);
			clients.Clear();
		}
		foreach(TcpClient client in open) {
			client.Close();
		}
		Print("controller stand-in stopped");
	}

	#endregion

	#region UDP 41970: live colours

	void ColorLoop(UdpClient socket) {
		IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
		while(true) {
			byte[] bytes;
			try {
				bytes = socket.Receive(ref from);
			} catch(Exception) {
				return; // closed by Stop
			}
			string message = Encoding.UTF8.GetString(bytes);
			lock(gate) {
				Record(message, ColorPort);
				Print("udp " + ColorPort + " <- " + message);
				string problem = joined ? LiveColor(message) : "not on the home network";
				if(problem != null) {
					Print("ignored: " + problem);
				} else {
					PrintState();
				}
			}
		}
	}

	/// <summary>
	/// "r&g&b" whole strip, "1&n&r&g&b" LED n (from 0), "2&r1&g1&b1&r2&g2&b2" chase preview,
	/// "n&N" number of lights. Returns why it was not shown, or null.
	/// </summary>
	string LiveColor(string message) {
		string[] f = message.Split('&');
		int[] v;
		if(f.Length == 3 && Ints(f, 0, f.Length, out v)) {
			Fill(new string[] { Rgb(v, 0) });
		} else if(f.Length == 5 && f[0] == "1" && Ints(f, 1, f.Length, out v)) {
			if(v[0] < 0 || v[0] >= colors.Length) {
				return "no LED " + v[0] + " on a strip of " + colors.Length;
			}
			colors[v[0]] = Rgb(v, 1);
		} else if(f.Length == 7 && f[0] == "2" && Ints(f, 1, f.Length, out v)) {
			Fill(new string[] { Rgb(v, 0), Rgb(v, 3) });
		} else if(f.Length == 2 && f[0] == "n" && Ints(f, 1, 2, out v) && v[0] >= 0) {
			Resize(v[0]);
			return null;
		} else {
			return "not a colour message";
		}
		pattern = message;
		lightsOn = true;
		return null;
	}

	#endregion

	#region TCP 41971: commands

	void CommandLoop(TcpListener listener) {
		while(true) {
			TcpClient client;
			try {
				client = listener.AcceptTcpClient();
			} catch(Exception) {
				return; // closed by Stop
			}
			lock(gate) {
				if(!running) {
					client.Close();
					return;
				}
				// set before Stop can close it
				client.NoDelay = true;
				client.ReceiveTimeout = 5000;
				clients.Add(client);
			}
			Run(() => Serve(client));
		}
	}

	/// <summary>Reads one command (one read, plus whatever else is already there) and writes its replies.</summary>
	void Serve(TcpClient client) {
		string message = null;
		try {
			NetworkStream stream = client.GetStream();
			byte[] buffer = new byte[65536];
			int count = stream.Read(buffer, 0, buffer.Length);
			if(count <= 0) {
				return;
			}
			StringBuilder text = new StringBuilder(Encoding.UTF8.GetString(buffer, 0, count));
			while(stream.DataAvailable) {
				count = stream.Read(buffer, 0, buffer.Length);
				if(count <= 0) {
					break;
				}
				text.Append(Encoding.UTF8.GetString(buffer, 0, count));
			}
			message = text.ToString().TrimEnd('\r', '\n');

			lock(gate) {
				if(DropCommands > 0) {
					DropCommands--;
					Record(message, CommandPort);
					Print("tcp " + CommandPort + " <- " + message + " -> (connection reset, not applied)");
					client.Client.Close(0);
					return;
				}
			}
			string[] replies;
			lock(gate) {
				Record(message, CommandPort);
				Print("tcp " + CommandPort + " <- " + message);
				string note;
				replies = Command(message, out note);
				if(note != null) {
					Print(note);
				}
				if(replies.Length == 0) {
					Print("tcp " + CommandPort + " -> (no reply)");
				}
			}
			for(int i = 0; i < replies.Length; i++) {
				if(i > 0 && stopped.WaitOne(UpdateCheckMs)) {
					return;
				}
				byte[] data = Encoding.ASCII.GetBytes(replies[i]);
				stream.Write(data, 0, data.Length);
				Print("tcp " + CommandPort + " -> " + replies[i]);
			}
			lock(gate) {
				PrintState();
			}
		} catch(Exception e) {
			if(e is IOException || e is SocketException || e is ObjectDisposedException) {
				Print("tcp " + CommandPort + ": connection ended " + (message == null ? "before a command" : "after " + message));
			} else {
				throw;
			}
		} finally {
			client.Close();
			lock(gate) {
				clients.Remove(client);
			}
		}
	}

	/// <summary>
	/// Applies one command and returns its replies (none: the connection closes unanswered). Called
	/// with the lock held.
	/// </summary>
	string[] Command(string message, out string note) {
		note = null;
		string[] f = message.Split('&');
		string word = f[0];
		string rest = message.IndexOf('&') < 0 ? "" : message.Substring(message.IndexOf('&') + 1);
		int[] v;

		// The first-connection command: the home network's name and password.
		if(word == "wifi" && f.Length >= 3) {
			string name = f[1];
			string password = rest.Substring(name.Length + 1);
			if(joined) {
				note = "leaving the home network " + network;
			}
			Leave();
			int gen = generation;
			Run(() => Join(gen, name, password));
			return Reply("OK");
		}
		if(!joined) {
			if(message == "pifi") {
				return Reply("already in");
			}
			note = "not on the home network: answers only wifi&name&password";
			return Reply();
		}

		switch(word) {
			case "connected":
				if(!connectedSeen) {
					int gen = generation;
					Run(() => DiscoveryLoop(gen));
				}
				connectedSeen = true;
				return Reply("Connection Good");
			case "pifi":
				note = "leaving the home network " + network + ": back on its own network";
				Leave();
				return Reply("Command Received");
			case "n":
				if(f.Length == 2 && Ints(f, 1, 2, out v) && v[0] >= 0) {
					Resize(v[0]);
					return Reply("Command Received");
				}
				break;
			case "custom":
				// custom&count&r&g&b...
				if(f.Length >= 2 && Ints(f, 1, 2, out v) && f.Length == 2 + 3 * v[0] && ShowPattern(message, f, 2)) {
					return Reply("Command Received");
				}
				break;
			case "march":
				// march&count&wait&r&g&b... (streaks come as a march with the gap as dark LEDs)
				if(f.Length >= 3 && Ints(f, 1, 2, out v) && f.Length == 3 + 3 * v[0] && ShowPattern(message, f, 3)) {
					return Reply("Command Received");
				}
				break;
			case "chase":
				// chase&wait&count&r&g&b... or chase&wait&r1&g1&b1&r2&g2&b2
				if(f.Length >= 3 && Ints(f, 2, 3, out v) && f.Length == 3 + 3 * v[0] && ShowPattern(message, f, 3)) {
					return Reply("Command Received");
				}
				if(f.Length == 8 && ShowPattern(message, f, 2)) {
					return Reply("Command Received");
				}
				break;
			case "lightsOff":
			case "boxOff":
				lightsOn = false;
				return Reply("Command Received");
			case "rgb":
			case "grb":
			case "rgb2strands":
			case "grb2strands":
				colorOrder = word;
				return Reply("Command Received");
			case "timer":
				// timer&name&startHour&startMinute&days&endHour&endMinute&endDays&pattern...
				if(f.Length >= 8 && f[1] != "") {
					AddSchedule(f[1], false, Tail(f, 8), message);
					return Reply("Command Received");
				}
				break;
			case "timerOnce":
				// timerOnce&name&startHour&startMinute&hours&minutes&pattern...
				if(f.Length >= 6 && f[1] != "") {
					AddSchedule(f[1], true, Tail(f, 6), message);
					return Reply("Command Received");
				}
				break;
			case "timerOn":
			case "timerOff":
				Schedule found = FindSchedule(rest);
				if(found != null) {
					found.On = word == "timerOn";
				} else {
					note = "no schedule named " + rest;
				}
				return Reply("Command Received");
			case "timerDelete":
				if(FindSchedule(rest) != null) {
					schedules.Remove(FindSchedule(rest));
				} else {
					note = "no schedule named " + rest;
				}
				return Reply("Command Received");
			case "timerDeleteAll":
				schedules.Clear();
				return Reply("Command Received");
			case "set timer":
				// set timer&hours&minutes&start: held until cancelled or the time is up.
				long start;
				if(f.Length == 4 && Ints(f, 1, 3, out v) && long.TryParse(f[3], out start)) {
					string held = countdown = rest;
					DateTime end = DateTime.FromBinary(start).AddHours(v[0]).AddMinutes(v[1]);
					Run(() => CountDown(held, end));
					return Reply("Command Received");
				}
				break;
			case "cancel timer":
				countdown = null;
				return Reply("Command Received");
			case "getTimeStamp":
				// The controller's clock (UTC DateTime.ToBinary). The app darkens its shade on any reply
				// but "Already Updated" (which it answers with "updateFlag"), then sends "timezone".
				if(AlreadyUpdated) {
					AlreadyUpdated = false;
					return Reply("Already Updated");
				}
				return Reply("" + DateTime.UtcNow.ToBinary());
			case "timezone":
				// timezone&zone&local time: the countdown held ("timestamp&hours&minutes&start"), or
				// "none", and the app shows its wheels.
				timeZone = rest;
				return Reply(countdown == null ? "none" : "timestamp&" + countdown);
			case "updateFlag":
				return Reply(update == "update" ? "True" : "False");
			case "checkupdate":
				// Two replies: the acknowledgement, then what the check found.
				return Reply("Command Received", update == "update" ? "yes" : update == "noupdate" ? "no" : "no internet");
			case "update":
				if(update == "update") {
					update = "noupdate";
					note = "update installed";
				} else {
					note = "nothing to install";
				}
				return Reply("Command Received");
		}
		note = "unknown or malformed command";
		return Reply();
	}

	static string[] Reply(params string[] replies) {
		return replies;
	}

	/// <summary>When the countdown's time is up, unless it was cancelled or set again: the strip goes off.</summary>
	void CountDown(string held, DateTime end) {
		TimeSpan left = end - DateTime.UtcNow;
		if(left > TimeSpan.Zero && stopped.WaitOne(left)) {
			return;
		}
		lock(gate) {
			if(!running || countdown != held) {
				return;
			}
			countdown = null;
			lightsOn = false;
			Print("countdown timer " + held + " is up: lights off");
			PrintState();
		}
	}

	#endregion

	#region UDP 41972: joining the home network, hello and discovery

	/// <summary>Off the home network: the discovery port is let go. Called with the lock held.</summary>
	void Leave() {
		generation++;
		joined = false;
		network = null;
		connectedSeen = false;
		if(discoverySocket != null) {
			discoverySocket.Close();
			discoverySocket = null;
		}
	}

	/// <summary>After the join delay: on the home network, broadcast the hello until "connected".</summary>
	void Join(int gen, string name, string password) {
		if(!Pause(JoinDelayMs, gen)) {
			return;
		}
		lock(gate) {
			if(!Current(gen)) {
				return;
			}
			if(HomeNetwork != null && (name != HomeNetwork || password != HomePassword)) {
				Print("could not join " + name + ": wrong name or password; stays on its own network");
				PrintState();
				return;
			}
			joined = true;
			network = name;
			connectedSeen = false;
			Print("joined the home network " + name);
			PrintState();
		}
		UdpClient hello = new UdpClient();
		hello.EnableBroadcast = true;
		byte[] bytes = Encoding.ASCII.GetBytes("Sample Controller Hello");
		IPEndPoint to = new IPEndPoint(IPAddress.Broadcast, DiscoveryPort);
		try {
			for(int i = 0; i < HelloCount; i++) {
				lock(gate) {
					if(!Current(gen) || connectedSeen) {
						break;
					}
				}
				try {
					hello.Send(bytes, bytes.Length, to);
					Print("udp broadcast " + DiscoveryPort + " -> Sample Controller Hello");
				} catch(SocketException e) {
					Print("hello not sent: " + e.Message);
				}
				if(!Pause(HelloIntervalMs, gen)) {
					break;
				}
			}
		} finally {
			hello.Close();
		}
	}

	/// <summary>
	/// Holds UDP 41972 while on the home network and answers "Bright Harbor Labs" with "Alice and
	/// Bob" to the sender's port 41973. While the app holds the port, it waits for it.
	/// </summary>
	void DiscoveryLoop(int gen) {
		bool waiting = false;
		while(Current(gen)) {
			UdpClient socket;
			try {
				socket = new UdpClient(new IPEndPoint(IPAddress.Any, DiscoveryPort));
			} catch(SocketException) {
				if(!waiting) {
					Print("udp " + DiscoveryPort + " is in use (the app listens there); waiting for it");
					waiting = true;
				}
				if(!Pause(500, gen)) {
					return;
				}
				continue;
			}
			lock(gate) {
				if(!Current(gen)) {
					socket.Close();
					return;
				}
				discoverySocket = socket;
			}
			waiting = false;
			Print("udp " + DiscoveryPort + ": listening for discovery");
			IPEndPoint from = new IPEndPoint(IPAddress.Any, 0);
			try {
				while(true) {
					byte[] bytes = socket.Receive(ref from);
					string message = Encoding.UTF8.GetString(bytes);
					bool answer;
					lock(gate) {
						Record(message, DiscoveryPort);
						Print("udp " + DiscoveryPort + " <- " + message + " (from " + from.Address + ")");
						answer = message == "Bright Harbor Labs" && joined;
						if(!answer) {
							Print("ignored: not a discovery message");
						}
					}
					if(answer) {
						byte[] reply = Encoding.ASCII.GetBytes("Alice and Bob");
						socket.Send(reply, reply.Length, new IPEndPoint(from.Address, AppPort));
						Print("udp " + from.Address + ":" + AppPort + " -> Alice and Bob");
					}
				}
			} catch(Exception) {
				// closed on leaving the home network or by Stop; otherwise bind again
			} finally {
				socket.Close();
				lock(gate) {
					if(discoverySocket == socket) {
						discoverySocket = null;
					}
				}
			}
		}
	}

	#endregion

	#region Helpers

	void Run(ThreadStart work) {
		Thread thread = new Thread(work);
		thread.IsBackground = true;
		thread.Start();
	}

	bool Current(int gen) {
		lock(gate) {
			return running && generation == gen;
		}
	}

	/// <summary>Waits; false if stopped or the network changed meanwhile.</summary>
	bool Pause(int ms, int gen) {
		return !stopped.WaitOne(ms) && Current(gen);
	}

	void Record(string message, int port) {
		received.Add(message);
		receivedPorts.Add(port);
	}

	void Print(string line) {
		lock(lines) {
			lines.Add(line);
			if(Output != null) {
				Output.WriteLine(line);
				Output.Flush();
			}
		}
	}

	static bool Ints(string[] f, int from, int to, out int[] values) {
		values = new int[Math.Max(0, to - from)];
		for(int i = from; i < to; i++) {
			if(!int.TryParse(f[i], NumberStyles.Integer, CultureInfo.InvariantCulture, out values[i - from])) {
				return false;
			}
		}
		return true;
	}

	static string Rgb(int[] v, int at) {
		return v[at] + "&" + v[at + 1] + "&" + v[at + 2];
	}

	static string Tail(string[] f, int from) {
		return from >= f.Length ? "" : string.Join("&", f, from, f.Length - from);
	}

	/// <summary>The colours from field `from` on, repeated along the strip; lights on.</summary>
	bool ShowPattern(string message, string[] f, int from) {
		int[] v;
		if(!Ints(f, from, f.Length, out v)) {
			return false;
		}
		string[] unit = new string[v.Length / 3];
		for(int i = 0; i < unit.Length; i++) {
			unit[i] = Rgb(v, 3 * i);
		}
		Fill(unit);
		pattern = message;
		lightsOn = true;
		return true;
	}

	void Fill(string[] unit) {
		for(int i = 0; i < colors.Length; i++) {
			colors[i] = unit.Length == 0 ? "0&0&0" : unit[i % unit.Length];
		}
	}

	void Resize(int count) {
		string[] resized = new string[count];
		for(int i = 0; i < count; i++) {
			resized[i] = i < colors.Length ? colors[i] : "0&0&0";
		}
		colors = resized;
	}

	void AddSchedule(string name, bool once, string schedulePattern, string message) {
		Schedule old = FindSchedule(name);
		if(old != null) {
			schedules.Remove(old);
		}
		schedules.Add(new Schedule { Name = name, Once = once, On = true, Pattern = schedulePattern, Message = message });
	}

	Schedule FindSchedule(string name) {
		foreach(Schedule s in schedules) {
			if(s.Name == name) {
				return s;
			}
		}
		return null;
	}

	/// <summary>One line: network, lights, strip colours (runs of equal colours), pattern, settings.</summary>
	void PrintState() {
		StringBuilder strip = new StringBuilder();
		for(int i = 0; i < colors.Length; ) {
			int j = i;
			while(j < colors.Length && colors[j] == colors[i]) {
				j++;
			}
			strip.Append(strip.Length == 0 ? "" : " ").Append(colors[i]).Append(" x").Append(j - i);
			i = j;
		}
		StringBuilder timers = new StringBuilder();
		foreach(Schedule s in schedules) {
			timers.Append(timers.Length == 0 ? "" : " ").Append(s.Name).Append(s.On ? " on" : " off");
		}
		Print("state: " + (joined ? "on home network " + network : "on its own network")
			+ " | lights " + (lightsOn ? "on" : "off")
			+ " | " + colors.Length + " lights [" + strip + "]"
			+ " | pattern " + pattern
			+ " | order " + colorOrder
			+ " | schedules [" + timers + "]"
			+ " | countdown " + (countdown ?? "none")
			+ " | update " + update);
	}

	#endregion
}
