// Stand-in for the Unity engine: PlayerPrefs kept in memory; Save writes them to a file that the next start reads.
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	/// <summary>
	/// Keeps values in memory and marks which keys were set as ints; unlike Unity, which stores
	/// prefs in platform storage, Save writes a tab-separated file sorted by key, and writes
	/// nothing when Open was given null.
	/// </summary>
	public static class PlayerPrefs
	{
		static readonly Dictionary<string, string> values = new Dictionary<string, string> ();
		static readonly HashSet<string> ints = new HashSet<string> ();
		static string file;

		/// <summary>Host: forget all values, then read those saved in the file (none when null).</summary>
		public static void Open (string path)
		{
			values.Clear ();
			ints.Clear ();
			file = path;
			if (path == null || !File.Exists (path)) return;
			foreach (string line in File.ReadAllLines (path)) {
				string[] parts = line.Split ('\t');
				if (parts.Length != 3) continue;
				values[Unescape (parts[1])] = Unescape (parts[2]);
				if (parts[0] == "i") ints.Add (Unescape (parts[1]));
			}
		}

		public static bool HasKey (string key) { return values.ContainsKey (key); }

		public static int GetInt (string key, int defaultValue = 0)
		{
			return ints.Contains (key) && int.TryParse (values[key], out int v) ? v : defaultValue;
		}

		public static void SetInt (string key, int value)
		{
			values[key] = value.ToString ();
			ints.Add (key);
		}

		public static string GetString (string key, string defaultValue = "")
		{
			return values.ContainsKey (key) && !ints.Contains (key) ? values[key] : defaultValue;
		}

		public static void SetString (string key, string value)
		{
			values[key] = value;
			ints.Remove (key);
		}

		public static void Save ()
		{
			if (file != null)
				File.WriteAllLines (file, values.OrderBy (p => p.Key).Select (p => (ints.Contains (p.Key) ? "i" : "s") + "\t" + Escape (p.Key) + "\t" + Escape (p.Value)));
		}

		/// <summary>Host: every key with its value, one a line.</summary>
		public static string Dump ()
		{
			return string.Join ("\n", values.OrderBy (p => p.Key).Select (p => p.Key + " = " + p.Value));
		}

		static string Escape (string s) { return s.Replace ("\\", "\\\\").Replace ("\t", "\\t").Replace ("\n", "\\n"); }

		static string Unescape (string s)
		{
			var sb = new System.Text.StringBuilder ();
			for (int i = 0; i < s.Length; i++) {
				if (s[i] == '\\' && i + 1 < s.Length) {
					char n = s[++i];
					sb.Append (n == 't' ? '\t' : n == 'n' ? '\n' : n);
				} else sb.Append (s[i]);
			}
			return sb.ToString ();
		}
	}
}
