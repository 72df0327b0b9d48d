// Stand-in for the Unity engine: Object, GameObject, Component and Behaviour, as the game's scripts and the host use them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	[AttributeUsage (AttributeTargets.Field | AttributeTargets.Class | AttributeTargets.Enum)]
	public class HideInInspector : Attribute { }

	/// <summary>A static method that runs once a start of the program, after the first scene's Awake.</summary>
	[AttributeUsage (AttributeTargets.Method)]
	public class RuntimeInitializeOnLoadMethodAttribute : Attribute { }

	public class Object
	{
		internal bool destroyed;
		string objectName = "";

		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool IsNull (Object o) { return ReferenceEquals (o, null) || o.destroyed; }

		public static implicit operator bool (Object o) { return !IsNull (o); }
		public static bool operator == (Object a, Object b)
		{
			if (IsNull (a) || IsNull (b)) return IsNull (a) && IsNull (b);
			return ReferenceEquals (a, b);
		}
		public static bool operator != (Object a, Object b) { return !(a == b); }
		public override bool Equals (object other) { return other is Object o ? this == o : other == null && IsNull (this); }
		public override int GetHashCode () { return base.GetHashCode (); }
		public override string ToString () { return name; }

		/// <summary>Destroyed at the end of the frame.</summary>
		public static void Destroy (Object obj)
		{
			if (!IsNull (obj)) Engine.destroyQueue.Add (obj);
		}

		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is Component c ? c.gameObject : (GameObject)original;
			GameObject clone = Engine.Clone (source, position, rotation);
			return original is Component comp ? clone.GetComponent (comp.GetType ()) : clone;
		}

		public static Object FindObjectOfType (Type type)
		{
			foreach (GameObject go in Engine.objects)
				if (go.activeInHierarchy)
					foreach (Component c in go.components)
						if (type.IsInstanceOfType (c) && !c.destroyed) return c;
			return null;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component> ();
		internal bool prefab;
		bool active = true;
		public string tag = "Untagged";

		public Transform transform { get; internal set; }

		public GameObject (string name) : this (name, new Type[0]) { }

		public GameObject (string name, params Type[] components)
		{
			this.name = name;
			transform = components.Contains (typeof (RectTransform)) ? new RectTransform () : new Transform ();
			transform.owner = this;
			this.components.Add (transform);
			Engine.objects.Add (this);
			Engine.roots.Add (this);
			foreach (Type t in components)
				if (!typeof (Transform).IsAssignableFrom (t)) AddComponent (t);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get
			{
				if (destroyed || !active) return false;
				Transform p = transform.parent;
				return p == null ? !prefab : p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive (bool value)
		{
			if (active == value) return;
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy) Engine.Activated (this);
			if (was && !activeInHierarchy) Engine.Deactivated (this);
		}

		public T GetComponent<T> ()
		{
			foreach (Component c in components)
				if (c is T t && !c.destroyed) return t;
			return default (T);
		}

		public Component GetComponent (Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType (c) && !c.destroyed) return c;
			return null;
		}

		/// <summary>Host: every component of the object.</summary>
		public Component[] GetComponents () { return components.Where (c => !c.destroyed).ToArray (); }

		public T AddComponent<T> () where T : Component { return (T)AddComponent (typeof (T)); }

		public Component AddComponent (Type type)
		{
			if (type == typeof (RectTransform) && !(transform is RectTransform)) {
				RectTransform rect = new RectTransform ();
				transform.CopyTo (rect);
				rect.owner = this;
				components[components.IndexOf (transform)] = rect;
				transform = rect;
				return rect;
			}
			Component c = (Component)Activator.CreateInstance (type, true);
			c.owner = this;
			components.Add (c);
			Engine.Added (c);
			return c;
		}

		/// <summary>An active object by name, or by its path from a root.</summary>
		public static GameObject Find (string name)
		{
			if (name.Contains ("/")) {
				string[] parts = name.TrimStart ('/').Split (new[] { '/' }, 2);
				foreach (GameObject root in Engine.roots.ToList ())
					if (root.name == parts[0] && root.activeInHierarchy) {
						Transform t = root.transform.Find (parts[1]);
						if (t != null && t.gameObject.activeInHierarchy) return t.gameObject;
					}
				return null;
			}
			foreach (GameObject go in Engine.objects)
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public void SendMessage (string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component c in components.ToList ())
				if (c is MonoBehaviour mb && !c.destroyed)
					received |= Engine.Send (mb, methodName);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError ("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }

		public T GetComponent<T> () { return owner.GetComponent<T> (); }
		public Component GetComponent (Type type) { return owner.GetComponent (type); }

		public void SendMessage (string methodName, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			owner.SendMessage (methodName, options);
		}

		internal Component CloneRaw ()
		{
			Component copy = (Component)MemberwiseClone ();
			copy.Cloned ();
			return copy;
		}

		/// <summary>A clone gets its own copies of what it must not share.</summary>
		internal virtual void Cloned () { }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Here enabled is a plain field, so setting it calls nothing, unlike Unity, where enabled
		/// is a property and switching it on or off runs OnEnable or OnDisable.
		/// </summary>
		public bool enabled = true;
	}
}
