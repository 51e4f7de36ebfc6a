// Stand-in for Unity's UnityEvent (UnityEngine.Events): inspector-made (persistent) calls plus runtime listeners.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	public abstract class UnityEventBase : ICloneableStandIn
	{
		class PersistentCall
		{
			public Object target;
			public string methodName;
		}

		List<PersistentCall> persistentCalls = new List<PersistentCall>();
		protected List<Delegate> listeners = new List<Delegate>();

		// A binding made in the scene (the inspector's list): kept by RemoveAllListeners, copied by Instantiate.
		public void AddPersistent(Object target, string methodName)
		{
			persistentCalls.Add(new PersistentCall { target = target, methodName = methodName });
		}

		public void RemoveAllListeners()
		{
			listeners.Clear();
		}

		// Persistent calls run first (a method with one parameter gets the event's argument); the caller then runs
		// this snapshot of the runtime listeners.
		protected Delegate[] RunPersistent(bool hasArg, object arg)
		{
			foreach (PersistentCall call in persistentCalls.ToArray())
			{
				if (call.target == null) continue;
				MethodInfo method = Engine.FindMethod(call.target.GetType(), call.methodName, 0);
				if (method == null && hasArg) method = Engine.FindMethod(call.target.GetType(), call.methodName, 1);
				if (method == null)
					throw new MissingMethodException(call.target.GetType().Name, call.methodName);
				Engine.Call(call.target, method, arg);
			}
			return listeners.ToArray();
		}

		object ICloneableStandIn.CloneFor(Func<Object, Object> remap)
		{
			UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType());
			foreach (PersistentCall call in persistentCalls)
				copy.persistentCalls.Add(new PersistentCall { target = remap(call.target), methodName = call.methodName });
			return copy;
		}
	}

	public class UnityEvent : UnityEventBase
	{
		public void AddListener(UnityAction call) { listeners.Add(call); }
		public void Invoke()
		{
			foreach (UnityAction a in RunPersistent(false, null)) a();
		}
	}

	public abstract class UnityEvent<T0> : UnityEventBase
	{
		public void Invoke(T0 arg0)
		{
			foreach (UnityAction<T0> a in RunPersistent(true, arg0)) a(arg0);
		}
	}
}
