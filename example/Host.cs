// The host: does the Unity player's part for the game's scripts. It builds scenes by name, runs frames of 1/60 s, and
// hands the scripts input, clicks and physics contacts.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

public class Host
{
	/// <summary>A fresh player: no scene, time at 0, PlayerPrefs read from the file (in memory only when null).</summary>
	public Host (string prefsFile = null)
	{
		Engine.Reset ();
		Engine.sceneBuilder = Build;
		PlayerPrefs.Open (prefsFile);
		ZenvirixCMS.Instance.videoAvailable = false;
	}

	static void Build (string scene)
	{
		Type type = typeof (Host).Assembly.GetType ("Scenes." + scene);
		if (type == null) throw new ArgumentException ("No scene named " + scene);
		type.GetMethod ("Build").Invoke (null, null);
	}

	/// <summary>Loads a scene as Application.LoadLevel does, and runs its first frame.</summary>
	public void Load (string scene)
	{
		Engine.LoadScene (scene);
		Frame ();
	}

	public void Frame () { Engine.Frame (); }

	public void Wait (float seconds)
	{
		for (int i = Math.Max (1, (int)Math.Round (seconds * 60)); i > 0; i--) Frame ();
	}

	public void Press () { Input.Press (); Frame (); }
	public void Release () { Input.Release (); Frame (); }
	public void Tap () { Press (); Release (); }
	public void Key (KeyCode key) { Input.KeyUp (key); Frame (); }

	/// <summary>Calls a method of a component, as a button's OnClick or an animation event does.</summary>
	public object Call (string path, string component, string method, string arg = null)
	{
		GameObject go = Need (path);
		Component c = go.GetComponents ().FirstOrDefault (x => x.GetType ().Name == component);
		if (c == null) throw new ArgumentException (path + " has no " + component);
		int count = arg == null ? 0 : 1;
		MethodInfo m = c.GetType ().GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
			.FirstOrDefault (x => x.Name == method && x.GetParameters ().Length == count);
		if (m == null) throw new ArgumentException (component + " has no " + method + " taking " + count + " argument(s)");
		object[] args = count == 0 ? new object[0] : new[] { Convert.ChangeType (arg, m.GetParameters ()[0].ParameterType, CultureInfo.InvariantCulture) };
		try {
			return m.Invoke (c, args);
		} catch (TargetInvocationException e) {
			System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
			throw;
		}
	}

	/// <summary>The path's scripts get OnCollisionEnter2D with the other object, touching at the path's position.</summary>
	public void Hit (string path, string other)
	{
		GameObject go = Need (path);
		Collider2D collider = Need (other).GetComponent<Collider2D> ();
		if (Touch (go, collider))
			Engine.Deliver (go, "OnCollisionEnter2D", new Collision2D { collider = collider, contacts = new[] { new ContactPoint2D { point = go.transform.position } } });
	}

	/// <summary>The path's scripts get OnTriggerEnter2D with the other object's collider.</summary>
	public void Enter (string path, string other)
	{
		GameObject go = Need (path);
		Collider2D collider = Need (other).GetComponent<Collider2D> ();
		if (Touch (go, collider)) Engine.Deliver (go, "OnTriggerEnter2D", collider);
	}

	/// <summary>Contacts only come between active objects whose colliders are enabled.</summary>
	static bool Touch (GameObject go, Collider2D other)
	{
		Collider2D own = go.GetComponent<Collider2D> ();
		return other != null && other.enabled && other.gameObject.activeInHierarchy && go.activeInHierarchy && (own == null || own.enabled);
	}

	public void Move (string path, float x, float y)
	{
		Transform t = Need (path).transform;
		t.position = new Vector3 (x, y, t.position.z);
	}

	/// <summary>The on-screen keyboard is done with this text.</summary>
	public void Type (string text)
	{
		if (TouchScreenKeyboard.last == null) throw new InvalidOperationException ("No keyboard is open");
		TouchScreenKeyboard.last.text = text;
		TouchScreenKeyboard.last.done = true;
		Frame ();
	}

	public void Pause () { Engine.Broadcast ("OnApplicationPause", true); }
	public void Resume () { Engine.Broadcast ("OnApplicationPause", false); }

	public string Show (string path)
	{
		GameObject go = Need (path);
		Transform t = go.transform;
		StringBuilder sb = new StringBuilder (Path (go) + ": active " + go.activeSelf + (go.activeInHierarchy ? "" : " (hidden)"));
		sb.Append (", position " + t.position + ", rotation " + t.rotation.eulerAngles.z.ToString ("0.0", CultureInfo.InvariantCulture));
		if (go.GetComponent<Text> () != null) sb.Append (", text \"" + go.GetComponent<Text> ().text + "\"");
		Image image = go.GetComponent<Image> ();
		if (image != null) sb.Append (", image " + (image.enabled ? "on" : "off") + " " + (image.sprite != null ? image.sprite.name : "none") + " fill " + image.fillAmount.ToString ("0.00", CultureInfo.InvariantCulture));
		if (go.GetComponent<Animator> () != null) sb.Append (", animator " + go.GetComponent<Animator> ().state);
		return sb.ToString ();
	}

	public string Prefs () { return PlayerPrefs.Dump (); }

	/// <summary>An object by its path from its root (or a tail of it), inactive ones too; the one made last.</summary>
	public static GameObject Find (string path)
	{
		return Engine.AllObjects.Reverse ().Where (InScene).FirstOrDefault (go => {
			string full = Path (go);
			return full == path || full.EndsWith ("/" + path);
		});
	}

	public static T Get<T> (string path) { return Need (path).GetComponent<T> (); }

	static GameObject Need (string path)
	{
		GameObject go = Find (path);
		if (go == null) throw new ArgumentException ("No object " + path);
		return go;
	}

	static bool InScene (GameObject go)
	{
		Transform t = go.transform;
		while (t.parent != null) t = t.parent;
		return Engine.Roots.Contains (t.gameObject);
	}

	static string Path (GameObject go)
	{
		string path = go.name;
		for (Transform t = go.transform.parent; t != null; t = t.parent) path = t.name + "/" + path;
		return path;
	}
}
