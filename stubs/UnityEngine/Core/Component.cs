// Stands in for the Unity engine's Component, Behaviour and MonoBehaviour (coroutines, Invoke).
using System.Collections;
using System.Reflection;

namespace UnityEngine
{
	public class Component : Object
	{
		internal readonly GameObject owner;

		public Component() { owner = GameObject.adding; }

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }

		/// <summary>
		/// An undefined tag just compares unequal here, while Unity logs an error for it.
		/// </summary>
		public bool CompareTag(string tag) { return owner.tag == tag; }

		public T GetComponent<T>() { return owner.GetComponent<T>(); }
		public T[] GetComponents<T>() { return owner.GetComponents<T>(); }
		public T GetComponentInChildren<T>() { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() { return owner.GetComponentsInChildren<T>(); }
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Changing enabled sends no OnEnable or OnDisable here, unlike Unity.
		/// </summary>
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.activeInHierarchy)
			{
				Engine.Output("[Error] Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return Engine.StartCoroutine(this, routine, null);
		}

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine(methodName, null); }

		public Coroutine StartCoroutine(string methodName, object value)
		{
			MethodInfo m = Engine.FindMethod(GetType(), methodName, value == null ? 0 : 1)
				?? Engine.FindMethod(GetType(), methodName, value == null ? 1 : 0);
			if (m == null || !typeof(IEnumerator).IsAssignableFrom(m.ReturnType))
			{
				Engine.Output("[Error] Coroutine '" + methodName + "' couldn't be started!");
				return null;
			}
			IEnumerator e = (IEnumerator)Engine.Call(this, m, value);
			return StartCoroutine(e);
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine != null && ReferenceEquals(routine.owner, this)) Engine.Stop(routine);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, due = Time.time + time });
		}
	}
}
