// Stand-in for the Unity engine: Transform (local values under a parent, world values derived) and RectTransform.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		/// <summary>
		/// Here localPosition, localRotation and localScale are public fields, so assigning to one
		/// of their members, such as localPosition.x, changes the transform in place, unlike Unity,
		/// where they are properties and such an assignment does not compile.
		/// </summary>
		public Vector3 localPosition = Vector3.zero;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform> ();

		public Transform parent
		{
			get { return parentTransform; }
			set { SetParent (value, true); }
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint (localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint (value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? localRotation : parentTransform.rotation * localRotation; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse (parentTransform.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScale : Vector3.Scale (parentTransform.lossyScale, localScale); }
		}

		public Vector3 TransformPoint (Vector3 point)
		{
			return position + rotation * Vector3.Scale (lossyScale, point);
		}

		public Vector3 InverseTransformPoint (Vector3 point)
		{
			Vector3 s = lossyScale;
			Vector3 p = Quaternion.Inverse (rotation) * (point - position);
			return new Vector3 (s.x == 0 ? 0 : p.x / s.x, s.y == 0 ? 0 : p.y / s.y, s.z == 0 ? 0 : p.z / s.z);
		}

		public void SetParent (Transform newParent, bool worldPositionStays = true)
		{
			Vector3 worldPosition = position, worldScale = lossyScale;
			Quaternion worldRotation = rotation;
			bool wasActive = gameObject.activeInHierarchy;
			if (parentTransform != null) parentTransform.children.Remove (this);
			else Engine.roots.Remove (gameObject);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add (this);
			else if (!gameObject.prefab) Engine.roots.Add (gameObject);
			if (worldPositionStays) {
				position = worldPosition;
				rotation = worldRotation;
				Vector3 ps = newParent == null ? Vector3.one : newParent.lossyScale;
				localScale = new Vector3 (ps.x == 0 ? 0 : worldScale.x / ps.x, ps.y == 0 ? 0 : worldScale.y / ps.y, ps.z == 0 ? 0 : worldScale.z / ps.z);
			}
			if (!wasActive && gameObject.activeInHierarchy) Engine.Activated (gameObject);
			if (wasActive && !gameObject.activeInHierarchy) Engine.Deactivated (gameObject);
		}

		/// <summary>A descendant by path of names, inactive ones too.</summary>
		public Transform Find (string path)
		{
			Transform current = this;
			foreach (string part in path.Split ('/')) {
				Transform next = null;
				foreach (Transform child in current.children)
					if (child.name == part && !child.destroyed) { next = child; break; }
				if (next == null) return null;
				current = next;
			}
			return current;
		}

		public Transform GetChild (int index) { return children[index]; }
		public int childCount { get { return children.Count; } }
		public IEnumerator GetEnumerator () { return new List<Transform> (children).GetEnumerator (); }

		public void Rotate (Vector3 eulers)
		{
			localRotation = localRotation * Quaternion.Euler (eulers);
		}

		public void RotateAround (Vector3 point, Vector3 axis, float angle)
		{
			Quaternion q = Quaternion.AngleAxis (angle, axis);
			position = point + q * (position - point);
			rotation = q * rotation;
		}

		internal void CopyTo (Transform other)
		{
			other.localPosition = localPosition;
			other.localRotation = localRotation;
			other.localScale = localScale;
			other.parentTransform = parentTransform;
			other.children.AddRange (children);
			if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf (this)] = other;
			foreach (Transform child in children) child.parentTransform = other;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition;
		public Vector2 sizeDelta;
	}
}
