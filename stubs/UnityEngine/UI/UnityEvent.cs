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
			public object[] args;
		}

		List<PersistentCall> persistentCalls = new List<PersistentCall>();
		protected List<Delegate> listeners = new List<Delegate>();

		// A binding made in the scene (the inspector's list): kept by RemoveAllListeners, copied by Instantiate.
		public void AddPersistent(Object target, string methodName, params object[] args)
		{
			persistentCalls.Add(new PersistentCall { target = target, methodName = methodName, args = args ?? new object[0] });
		}

		public void RemoveAllListeners()
		{
			listeners.Clear();
		}

		// Persistent calls run first; the caller then runs this snapshot of the runtime listeners.
		protected Delegate[] RunPersistent(bool hasArg, object arg)
		{
			foreach (PersistentCall call in persistentCalls.ToArray())
			{
				if (call.target == null) continue;
				object[] args = call.args;
				MethodInfo method = FindMethod(call.target.GetType(), call.methodName, args.Length);
				if (method == null && hasArg && args.Length == 0)
				{
					method = FindMethod(call.target.GetType(), call.methodName, 1);
					args = new object[] { arg };
				}
				if (method == null)
					throw new MissingMethodException(call.target.GetType().Name, call.methodName);
				method.Invoke(call.target, BindingFlags.DoNotWrapExceptions, null, args, null);
			}
			return listeners.ToArray();
		}

		static MethodInfo FindMethod(Type type, string name, int parameterCount)
		{
			for (; type != null; type = type.BaseType)
			{
				foreach (MethodInfo m in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == parameterCount) return m;
			}
			return null;
		}

		object ICloneableStandIn.CloneFor(Func<Object, Object> remap)
		{
			UnityEventBase copy = (UnityEventBase)Activator.CreateInstance(GetType());
			foreach (PersistentCall call in persistentCalls)
			{
				object[] args = (object[])call.args.Clone();
				for (int i = 0; i < args.Length; i++)
					if (args[i] is Object o) args[i] = remap(o);
				copy.persistentCalls.Add(new PersistentCall { target = remap(call.target), methodName = call.methodName, args = args });
			}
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
