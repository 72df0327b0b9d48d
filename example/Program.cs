// Reads one command a line from standard input and hands it to the host (see README.md for the commands).
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;

public static class Program
{
	public static void Main (string[] args)
	{
		// The prefs path is the first argument if given, else PET_PREFS, else player.prefs beside
		// the executable.
		string prefs = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable ("PET_PREFS") ?? Path.Combine (AppContext.BaseDirectory, "player.prefs");
		Host host = new Host (prefs);
		string line;
		while ((line = Console.ReadLine ()) != null) {
			line = line.Trim ();
			// Blank lines and lines starting with '#' are skipped without running anything.
			if (line.Length == 0 || line.StartsWith ("#")) continue;
			// The scene name is taken before the command so a command that loads a scene is
			// reported, even when it threw.
			string scene = Application.loadedLevelName;
			try {
				Run (host, line);
			} catch (Exception e) {
				// A failing command prints its message and the loop goes on to the next line.
				Console.WriteLine ("error: " + e.Message);
			}
			if (Application.loadedLevelName != scene) Console.WriteLine (Application.loadedLevelName + " loaded");
		}
	}

	static void Run (Host host, string line)
	{
		string[] words = line.Split (new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
		string rest = line.Substring (words[0].Length).Trim ();
		switch (words[0]) {
		case "load": host.Load (rest); break;
		case "call":
			// The path may hold spaces, so the first COMPONENT.METHOD word after it ends it: "call
			// A B Foo.Bar 3" gives path "A B", Foo, Bar and argument "3".
			int at = Array.FindIndex (words, 2, w => Regex.IsMatch (w, @"^\w+\.\w+$"));
			if (at < 0) throw new ArgumentException ("usage: call PATH COMPONENT.METHOD [ARG]");
			string[] member = words[at].Split ('.');
			string arg = at + 1 < words.Length ? string.Join (" ", words.Skip (at + 1)) : null;
			object result = host.Call (string.Join (" ", words.Skip (1).Take (at - 1)), member[0], member[1], arg);
			// Coroutine results are not printed.
			if (result != null && !(result is System.Collections.IEnumerator)) Console.WriteLine (result);
			break;
		case "press": host.Press (); break;
		case "release": host.Release (); break;
		case "tap": host.Tap (); break;
		case "key": host.Key ((KeyCode)Enum.Parse (typeof (KeyCode), rest)); break;
		case "wait": host.Wait (Number (rest)); break;
		case "hit": Pair (words, (a, b) => host.Hit (a, b)); break;
		case "enter": Pair (words, (a, b) => host.Enter (a, b)); break;
		// The last two words are the numbers and everything between the command and them is the
		// path.
		case "move": host.Move (string.Join (" ", words.Skip (1).Take (words.Length - 3)), Number (words[words.Length - 2]), Number (words[words.Length - 1])); break;
		case "type": host.Type (rest); break;
		case "pause": host.Pause (); break;
		case "resume": host.Resume (); break;
		case "show": Console.WriteLine (host.Show (rest)); break;
		case "prefs": Console.WriteLine (host.Prefs ()); break;
		default: throw new ArgumentException ("unknown command " + words[0]);
		}
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same under any locale.
	/// </summary>
	static float Number (string s) { return float.Parse (s, CultureInfo.InvariantCulture); }

	/// <summary>Two paths that may hold spaces: the first split at which both name an object.</summary>
	static void Pair (string[] words, Action<string, string> action)
	{
		// Splits are tried from the left: "hit A B C" tries "A" with "B C", then "A B" with "C".
		for (int i = 2; i < words.Length; i++) {
			string a = string.Join (" ", words.Skip (1).Take (i - 1)), b = string.Join (" ", words.Skip (i));
			if (Host.Find (a) != null && Host.Find (b) != null) {
				action (a, b);
				return;
			}
		}
		throw new ArgumentException ("usage: " + words[0] + " PATH OTHER");
	}
}
