// Stand-in for the Unity engine's Android bridge and on-screen keyboard. The "currentActivity" here stands in for the
// game's Android activity: it keeps the pending reminders and logs each call; the host sets the keyboard's text.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		public void Call (string methodName, params object[] args)
		{
			AndroidActivity.Call (methodName, args);
		}

		public void Dispose () { }
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass (string className) { }

		public T GetStatic<T> (string fieldName) where T : AndroidJavaObject, new()
		{
			return new T ();
		}
	}

	/// <summary>What the activity stand-in keeps: the pending reminders by id, and every call made to it.</summary>
	public static class AndroidActivity
	{
		public static readonly Dictionary<int, string> reminders = new Dictionary<int, string> ();
		public static readonly List<string> calls = new List<string> ();

		internal static void Clear () { reminders.Clear (); calls.Clear (); }

		internal static void Call (string methodName, object[] args)
		{
			string call = methodName + "(" + string.Join (", ", args) + ")";
			calls.Add (call);
			Debug.Log ("Android activity: " + call);
			if (methodName == "SendNotification") reminders[(int)args[2]] = (string)args[1];
			else if (methodName == "CancelNotification") reminders.Remove ((int)args[0]);
		}
	}

	public enum TouchScreenKeyboardType { Default, NamePhonePad }

	public class TouchScreenKeyboard
	{
		public string text;
		public bool done;
		/// <summary>The keyboard opened last; the host finishes it.</summary>
		public static TouchScreenKeyboard last;

		public static TouchScreenKeyboard Open (string text, TouchScreenKeyboardType keyboardType, bool autocorrection, bool multiline, bool secure, bool alert, string textPlaceholder)
		{
			last = new TouchScreenKeyboard { text = text };
			return last;
		}
	}
}
