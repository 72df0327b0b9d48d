// Stand-in for the Unity engine: Time, Input, Debug, Application, Screen and Camera, fed by the host.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; private set; }
		public static float fixedDeltaTime { get { return Engine.frameTime; } }
		public static float time { get; private set; }
		public static float timeScale = 1;
		internal static int frameCount;

		internal static void Reset () { deltaTime = 0; time = 0; timeScale = 1; frameCount = 0; }

		internal static void Advance ()
		{
			frameCount++;
			deltaTime = Engine.frameTime * timeScale;
			time += deltaTime;
		}
	}

	public enum KeyCode { None, Escape }

	public static class Input
	{
		static bool held, down, up;
		static readonly HashSet<KeyCode> keysUp = new HashSet<KeyCode> ();

		public static bool GetMouseButtonDown (int button) { return button == 0 && down; }
		public static bool GetMouseButton (int button) { return button == 0 && held; }
		public static bool GetMouseButtonUp (int button) { return button == 0 && up; }
		public static bool GetKeyUp (KeyCode key) { return keysUp.Contains (key); }

		/// <summary>Host: mouse button 0 goes down this frame.</summary>
		public static void Press () { held = true; down = true; }
		/// <summary>Host: mouse button 0 goes up this frame.</summary>
		public static void Release () { held = false; up = true; }
		/// <summary>Host: a key is released this frame.</summary>
		public static void KeyUp (KeyCode key) { keysUp.Add (key); }

		internal static void Clear () { down = false; up = false; keysUp.Clear (); }
	}

	public static class Debug
	{
		/// <summary>Every line logged since the host's last reset.</summary>
		public static readonly List<string> messages = new List<string> ();

		public static void Log (object message)
		{
			messages.Add (message + "");
			Console.WriteLine (message);
		}

		public static void LogError (object message) { Log (message); }
	}

	public static class Application
	{
		public static string loadedLevelName = "";
		/// <summary>Set by Quit; the player here keeps running for the host.</summary>
		public static bool quitCalled;

		/// <summary>At the frame end the scene's objects go and the host builds the named scene.</summary>
		public static void LoadLevel (string name) { Engine.pendingScene = name; }

		public static void Quit ()
		{
			quitCalled = true;
			Debug.Log ("Application.Quit");
		}
	}

	public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }

	public static class Screen
	{
		public static ScreenOrientation orientation = ScreenOrientation.Portrait;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public float aspect = 9f / 16f;

		/// <summary>The first active camera tagged MainCamera.</summary>
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.objects)
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera> () != null)
						return go.GetComponent<Camera> ();
				return null;
			}
		}
	}
}
