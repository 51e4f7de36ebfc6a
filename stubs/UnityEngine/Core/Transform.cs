// Stands in for the Unity engine's Transform and RectTransform: the object tree and positions (no rotation math).
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentRef;
		internal List<Transform> children = new List<Transform>();
		Vector3 localPos;
		Vector3 scale = Vector3.one;
		Quaternion localRot = Quaternion.identity;

		public Vector3 localPosition { get { return localPos; } set { localPos = value; } }
		public Vector3 localScale { get { return scale; } set { scale = value; } }
		public Quaternion localRotation { get { return localRot; } set { localRot = value; } }

		public Vector3 position
		{
			get { return parentRef == null ? localPos : parentRef.position + Vector3.Scale(parentRef.lossyScale, localPos); }
			set { localPos = parentRef == null ? value : Divide(value - parentRef.position, parentRef.lossyScale); }
		}

		public Quaternion rotation
		{
			get { return parentRef == null ? localRot : parentRef.rotation * localRot; }
			set { localRot = parentRef == null ? value : Quaternion.Inverse(parentRef.rotation) * value; }
		}

		public Vector3 lossyScale
		{
			get { return parentRef == null ? scale : Vector3.Scale(parentRef.lossyScale, scale); }
		}

		static Vector3 Divide(Vector3 a, Vector3 b)
		{
			return new Vector3(b.x == 0 ? 0 : a.x / b.x, b.y == 0 ? 0 : a.y / b.y, b.z == 0 ? 0 : a.z / b.z);
		}

		public Transform parent { get { return parentRef; } set { SetParent(value, true); } }

		public Transform root { get { return parentRef == null ? this : parentRef.root; } }

		public int childCount { get { return children.Count; } }

		public Transform GetChild(int index) { return children[index]; }

		public void SetParent(Transform p, bool worldPositionStays)
		{
			for (Transform t = p; t != null; t = t.parentRef)
				if (ReferenceEquals(t, this)) return;
			Vector3 pos = position, lossy = lossyScale;
			Quaternion rot = rotation;
			if (parentRef != null) parentRef.children.Remove(this);
			parentRef = p;
			if (p != null) p.children.Add(this);
			if (worldPositionStays)
			{
				position = pos;
				rotation = rot;
				scale = p == null ? lossy : Divide(lossy, p.lossyScale);
			}
			if (gameObject.activeInHierarchy) Engine.AwakeReady();
			else Engine.StopInactiveCoroutines();
		}

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/'))
			{
				Transform next = null;
				foreach (Transform c in t.children)
					if (c.name == part) { next = c; break; }
				if (next == null) return null;
				t = next;
			}
			return t;
		}

		public Transform FindChild(string path) { return Find(path); }

		public IEnumerator GetEnumerator() { return children.ToArray().GetEnumerator(); }

		// Makes this transform (a RectTransform just added) take the place of the object's old one.
		internal void TakeOver(Transform old)
		{
			localPos = old.localPos;
			scale = old.scale;
			localRot = old.localRot;
			parentRef = old.parentRef;
			if (parentRef != null) parentRef.children[parentRef.children.IndexOf(old)] = this;
			children = old.children;
			foreach (Transform c in children) c.parentRef = this;
			old.children = new List<Transform>();
			old.parentRef = null;
			old.destroyed = true;
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;

		public Vector2 anchoredPosition
		{
			get { return localPosition; }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
	}
}
