// Stands in for the Unity engine's Object base class, its static helpers, and the plain asset types.
using System;

namespace UnityEngine
{
	internal interface ICloneableStandIn
	{
		object CloneFor(Func<Object, Object> remap);
	}

	public class Object
	{
		internal bool destroyed, doomed;
		string objectName = "";

		public string name
		{
			get { Component c = this as Component; return c != null ? c.gameObject.name : objectName; }
			set { Component c = this as Component; if (c != null) c.gameObject.name = value; else objectName = value; }
		}

		static bool IsNull(Object o) { return (object)o == null || o.destroyed; }

		public static bool operator ==(Object a, Object b)
		{
			bool an = IsNull(a), bn = IsNull(b);
			if (an || bn) return an && bn;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public static implicit operator bool(Object o) { return !IsNull(o); }

		public override bool Equals(object other)
		{
			if (other != null && !(other is Object)) return false;
			return this == (Object)other;
		}

		public override int GetHashCode() { return base.GetHashCode(); }

		public override string ToString() { return name + " (" + GetType().Name + ")"; }

		public static void Destroy(Object obj) { Engine.Destroy(obj); }

		public static void DontDestroyOnLoad(Object target)
		{
			GameObject go = target as GameObject ?? (target as Component)?.gameObject;
			if (go != null) go.transform.root.gameObject.dontDestroy = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Engine.Clone(original); }

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object copy = Engine.Clone(original);
			Transform t = (copy as GameObject)?.transform ?? (copy as Component)?.transform;
			if (t != null) { t.position = position; t.rotation = rotation; }
			return copy;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in Engine.SceneObjects())
			{
				if (!go.activeInHierarchy) continue;
				Component c = go.GetComponent(type);
				if (c != null) return c;
			}
			return null;
		}

		internal Object ShallowCopy() { return (Object)MemberwiseClone(); }
	}

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public class Sprite : Object { }

	public class AudioClip : Object { }

	public class Mesh : Object { }

	public class MeshFilter : Component { }

	public class Material : Object
	{
		public Vector2 mainTextureOffset;

		public Material() { }

		public Material(Material source)
		{
			name = source.name;
			mainTextureOffset = source.mainTextureOffset;
		}
	}
}
