// Stands in for the Unity engine's GameObject: a named, tagged node with components and an active flag.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		[ThreadStatic] internal static GameObject adding;

		internal readonly List<Component> components = new List<Component>();
		internal Transform transformRef;
		internal bool asset, dontDestroy, activeFlag = true;

		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, new Type[0]) { }

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			components = components ?? new Type[0];
			bool rect = Array.IndexOf(components, typeof(RectTransform)) >= 0;
			Attach(rect ? typeof(RectTransform) : typeof(Transform));
			Engine.Register(this);
			foreach (Type t in components)
				if (!typeof(Transform).IsAssignableFrom(t)) Attach(t);
			Engine.AwakeReady();
		}

		public Transform transform { get { return transformRef; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeFlag; } }

		public bool activeInHierarchy
		{
			get { return activeFlag && (transformRef.parentRef == null || transformRef.parentRef.gameObject.activeInHierarchy); }
		}

		internal bool IsAsset { get { return transformRef.root.gameObject.asset; } }

		/// <summary>
		/// Activation only sends Awake to scripts that have not had it, and deactivation only stops
		/// coroutines; no OnEnable or OnDisable is sent, unlike Unity.
		/// </summary>
		public void SetActive(bool value)
		{
			if (activeFlag == value) return;
			activeFlag = value;
			if (value) Engine.AwakeReady();
			else Engine.StopInactiveCoroutines();
		}

		public bool CompareTag(string tag) { return this.tag == tag; }

		internal Component Attach(Type type)
		{
			GameObject saved = adding;
			adding = this;
			try
			{
				Component c = (Component)Activator.CreateInstance(type, true);
				if (c is Transform t) transformRef = t;
				components.Add(c);
				if (c is MonoBehaviour mb) Engine.Track(mb);
				return c;
			}
			finally { adding = saved; }
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }

		public Component AddComponent(Type type)
		{
			if (type == typeof(RectTransform) && !(transformRef is RectTransform))
			{
				Transform old = transformRef;
				components.Remove(old);
				Transform rt = (Transform)Attach(type);
				components.Remove(rt);
				components.Insert(0, rt);
				rt.TakeOver(old);
				return rt;
			}
			if (typeof(Transform).IsAssignableFrom(type)) return transformRef;
			Component c = Attach(type);
			Engine.AwakeReady();
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in components)
				if (type.IsInstanceOfType(c)) return c;
			return null;
		}

		public T GetComponent<T>()
		{
			foreach (Component c in components)
				if (c is T t) return t;
			return default(T);
		}

		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in components)
				if (c is T t) list.Add(t);
			return list.ToArray();
		}

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }

		public T GetComponentInChildren<T>(bool includeInactive)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}

		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }

		public T[] GetComponentsInChildren<T>(bool includeInactive)
		{
			List<T> list = new List<T>();
			if (includeInactive || activeInHierarchy) Collect(this, list, includeInactive);
			return list.ToArray();
		}

		// Self first, then each parent up to the root; an inactive object finds nothing.
		public T GetComponentInParent<T>()
		{
			if (!activeInHierarchy) return default(T);
			for (Transform t = transformRef; t != null; t = t.parentRef)
			{
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}

		static void Collect<T>(GameObject go, List<T> list, bool includeInactive)
		{
			foreach (Component c in go.components)
				if (c is T t) list.Add(t);
			foreach (Transform child in go.transformRef.children)
				if (includeInactive || child.gameObject.activeFlag) Collect(child.gameObject, list, includeInactive);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in Engine.SceneObjects())
				if (go.name == name && go.activeInHierarchy) return go;
			return null;
		}

		public static GameObject FindWithTag(string tag) { return FindGameObjectWithTag(tag); }

		public static GameObject FindGameObjectWithTag(string tag)
		{
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		/// <summary>
		/// A tag that is not defined gives an empty array here, while Unity throws for it.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in Engine.SceneObjects())
				if (go.tag == tag && go.activeInHierarchy) list.Add(go);
			return list.ToArray();
		}
	}
}
