// Stand-in for the Unity engine: the player loop that loads scenes and calls the scripts' messages every frame.
// The host drives it (Reset, LoadScene, Frame); the game's scripts never call it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Invocation
		{
			public MonoBehaviour owner;
			public string method;
			public float at, repeat;
		}

		internal static readonly List<GameObject> objects = new List<GameObject> ();
		internal static readonly List<GameObject> roots = new List<GameObject> ();
		internal static readonly List<Object> destroyQueue = new List<Object> ();
		internal static readonly List<Invocation> invokes = new List<Invocation> ();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine> ();
		internal static string pendingScene;
		static bool loading, programStarted;

		/// <summary>Builds a scene by name; set by the host.</summary>
		public static Action<string> sceneBuilder;
		public const float frameTime = 1f / 60f;

		/// <summary>Every object made so far that is not destroyed, in the order made (prefabs too).</summary>
		public static IEnumerable<GameObject> AllObjects { get { return objects.Where (o => !o.destroyed); } }

		public static void Reset ()
		{
			foreach (GameObject go in objects) {
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear (); roots.Clear (); destroyQueue.Clear (); invokes.Clear (); coroutines.Clear ();
			pendingScene = null;
			programStarted = false;
			Time.Reset ();
			Input.Clear ();
			Application.loadedLevelName = "";
			Application.quitCalled = false;
			Debug.messages.Clear ();
			AndroidActivity.Clear ();
			TouchScreenKeyboard.last = null;
		}

		public static IEnumerable<GameObject> Roots { get { return roots.Where (o => !o.destroyed); } }

		/// <summary>Calls a message on the running scripts of one object, as the player does for contacts.</summary>
		public static void Deliver (GameObject go, string message, object arg)
		{
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour> ().ToList ())
				if (Runs (mb)) Send (mb, message, arg);
		}

		/// <summary>Keeps an object out of the scene: Find does not see it and it gets no messages.</summary>
		public static void MakePrefab (GameObject go)
		{
			go.prefab = true;
			roots.Remove (go);
		}

		public static void LoadScene (string name)
		{
			pendingScene = null;
			foreach (GameObject root in roots.ToList ()) DestroyNow (root);
			Application.loadedLevelName = name;
			loading = true;
			try {
				sceneBuilder (name);
			} finally {
				loading = false;
			}
			foreach (GameObject go in objects.ToList ())
				if (go.activeInHierarchy) AwakeObject (go);
			if (!programStarted) {
				programStarted = true;
				// Every method marked RuntimeInitializeOnLoadMethod runs once here, after the
				// first scene's Awake calls, whatever load type the attribute names. Unity runs
				// BeforeSceneLoad methods before the first scene loads.
				foreach (MethodInfo m in AppDomain.CurrentDomain.GetAssemblies ().Where (a => a.GetReferencedAssemblies ().Any (r => r.Name == "UnityEngine"))
					.SelectMany (a => a.GetTypes ()).SelectMany (t => t.GetMethods (BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
					if (m.IsDefined (typeof (RuntimeInitializeOnLoadMethodAttribute))) m.Invoke (null, null);
			}
		}

		public static void Frame ()
		{
			Time.Advance ();
			foreach (MonoBehaviour mb in Live ().ToList ())
				if (Runs (mb) && !mb.started) {
					mb.started = true;
					if (Method (mb.GetType (), "Start", 0) != null && Call (mb, "Start") is IEnumerator routine) Start (mb, routine, null);
				}
			// FixedUpdate is sent exactly once per frame, just before Update. Unity runs it on its
			// own fixed timestep, so zero or several times in a frame.
			foreach (MonoBehaviour mb in Live ().ToList ())
				if (Runs (mb) && mb.started) Send (mb, "FixedUpdate");
			foreach (MonoBehaviour mb in Live ().ToList ())
				if (Runs (mb) && mb.started) Send (mb, "Update");
			foreach (Invocation i in invokes.OrderBy (i => i.at).ToList ())
				if (i.at <= Time.time + 1e-5f && invokes.Contains (i)) {
					if (i.repeat < 0) invokes.Remove (i);
					else i.at += i.repeat;
					if (!i.owner.destroyed) Call (i.owner, i.method);
				}
			foreach (Coroutine c in coroutines.ToList ())
				if (!c.endOfFrame && c.frame < Time.frameCount && Time.time + 1e-5f >= c.resumeAt)
					Step (c);
			foreach (Coroutine c in coroutines.ToList ())
				if (c.endOfFrame) Step (c);
			coroutines.RemoveAll (c => c.done);
			Input.Clear ();
			foreach (Object o in destroyQueue.ToList ()) DestroyNow (o);
			destroyQueue.Clear ();
			if (pendingScene != null) LoadScene (pendingScene);
		}

		/// <summary>Calls a message on every running script of the scene, as the player does for OnApplicationPause.</summary>
		public static void Broadcast (string message, params object[] args)
		{
			foreach (MonoBehaviour mb in Live ().ToList ())
				if (Runs (mb)) Send (mb, message, args);
		}

		static IEnumerable<MonoBehaviour> Live ()
		{
			return objects.Where (o => !o.destroyed).SelectMany (o => o.components).OfType<MonoBehaviour> ();
		}

		static bool Runs (MonoBehaviour mb)
		{
			return !mb.destroyed && mb.awoken && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		internal static MethodInfo Method (Type type, string name, int args)
		{
			for (Type t = type; t != null && t != typeof (MonoBehaviour); t = t.BaseType) {
				MethodInfo m = t.GetMethods (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault (x => x.Name == name && x.GetParameters ().Length == args);
				if (m != null) return m;
			}
			return null;
		}

		/// <summary>Calls a method of a script by name, private ones too; false when it has none.</summary>
		public static bool Send (MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo m = Method (mb.GetType (), name, args.Length);
			if (m == null) return false;
			Invoke (mb, m, args);
			return true;
		}

		internal static object Call (MonoBehaviour mb, string name)
		{
			MethodInfo m = Method (mb.GetType (), name, 0);
			if (m == null) throw new MissingMethodException (mb.GetType ().Name, name);
			return Invoke (mb, m, new object[0]);
		}

		static object Invoke (MonoBehaviour mb, MethodInfo m, object[] args)
		{
			try {
				return m.Invoke (mb, args);
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture (e.InnerException).Throw ();
				throw;
			}
		}

		internal static Coroutine Start (MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine, name = name };
			coroutines.Add (c);
			Step (c);
			return c;
		}

		static void Step (Coroutine c)
		{
			if (c.done || c.owner.destroyed) { c.done = true; return; }
			c.endOfFrame = false;
			if (!c.routine.MoveNext ()) { c.done = true; return; }
			object y = c.routine.Current;
			c.frame = Time.frameCount;
			c.resumeAt = y is WaitForSeconds w ? Time.time + w.seconds : 0;
			c.endOfFrame = y is WaitForEndOfFrame;
		}

		internal static void Added (Component c)
		{
			if (!loading && c is MonoBehaviour mb && c.gameObject.activeInHierarchy) AwakeBehaviour (mb);
		}

		internal static void Activated (GameObject go)
		{
			if (!loading) AwakeObject (go);
		}

		internal static void Deactivated (GameObject go)
		{
			foreach (Coroutine c in coroutines)
				if (!c.owner.gameObject.activeInHierarchy) c.done = true;
		}

		static void AwakeObject (GameObject go)
		{
			if (!go.activeInHierarchy) return;
			foreach (MonoBehaviour mb in go.components.OfType<MonoBehaviour> ().ToList ()) AwakeBehaviour (mb);
			foreach (Transform child in go.transform.children.ToList ()) AwakeObject (child.gameObject);
		}

		static void AwakeBehaviour (MonoBehaviour mb)
		{
			if (mb.awoken || mb.destroyed) return;
			mb.awoken = true;
			Send (mb, "Awake");
		}

		static void DestroyNow (Object o)
		{
			if (o.destroyed) return;
			if (o is GameObject go) {
				foreach (Transform child in go.transform.children.ToList ()) DestroyNow (child.gameObject);
				if (go.transform.parent != null) go.transform.parent.children.Remove (go.transform);
				roots.Remove (go);
				objects.Remove (go);
				foreach (Component c in go.components) c.destroyed = true;
				go.destroyed = true;
			} else if (o is Component c) {
				c.destroyed = true;
				c.gameObject.components.Remove (c);
			}
			invokes.RemoveAll (i => i.owner.destroyed);
			foreach (Coroutine c in coroutines)
				if (c.owner.destroyed) c.done = true;
		}

		internal static GameObject Clone (GameObject source, Vector3 position, Quaternion rotation)
		{
			Dictionary<Object, Object> map = new Dictionary<Object, Object> (ReferenceEqualityComparer.Instance);
			bool was = loading;
			loading = true;
			GameObject clone = CloneTree (source, map);
			loading = was;
			clone.name = source.name + "(Clone)";
			foreach (Object copy in map.Values)
				if (copy is Component c && !(c is Transform))
					for (Type t = c.GetType (); t != null && t != typeof (Component); t = t.BaseType)
						foreach (FieldInfo f in t.GetFields (BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
							if (typeof (Object).IsAssignableFrom (f.FieldType) && f.GetValue (c) is Object v && map.TryGetValue (v, out Object mapped))
								f.SetValue (c, mapped);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			if (!loading) AwakeObject (clone);
			return clone;
		}

		static GameObject CloneTree (GameObject source, Dictionary<Object, Object> map)
		{
			GameObject clone = new GameObject (source.name, source.transform is RectTransform ? new[] { typeof (RectTransform) } : new Type[0]);
			clone.tag = source.tag;
			map[source] = clone;
			map[source.transform] = clone.transform;
			Transform t = source.transform;
			clone.transform.localPosition = t.localPosition;
			clone.transform.localRotation = t.localRotation;
			clone.transform.localScale = t.localScale;
			if (t is RectTransform r) {
				((RectTransform)clone.transform).anchoredPosition = r.anchoredPosition;
				((RectTransform)clone.transform).sizeDelta = r.sizeDelta;
			}
			foreach (Component c in source.components)
				if (!(c is Transform) && !c.destroyed) {
					Component copy = c.CloneRaw ();
					copy.owner = clone;
					if (copy is MonoBehaviour mb) mb.awoken = mb.started = false;
					clone.components.Add (copy);
					map[c] = copy;
				}
			if (!source.activeSelf) clone.SetActive (false);
			foreach (Transform child in t.children) {
				GameObject childClone = CloneTree (child.gameObject, map);
				childClone.transform.SetParent (clone.transform, false);
			}
			return clone;
		}
	}
}
