// Stands in for the Unity engine's player loop: scenes, lifecycle messages, coroutines, Invoke, deferred Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.ExceptionServices;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Each frame advances time by exactly this step, whatever the wall clock does, while
		/// Unity's deltaTime follows real frame time.
		/// </summary>
		public const float FrameSeconds = 1f / 60f;
		public static Action<string> Output = Console.WriteLine;
		public static bool QuitRequested { get; internal set; }
		// Exceptions that game code threw in a message or coroutine; as in Unity, each is logged and the frame goes on.
		public static int Exceptions;

		internal static Dictionary<string, int> Layers = new Dictionary<string, int>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();

		internal class Invocation { public MonoBehaviour target; public string method; public float due; }

		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<MonoBehaviour> sleeping = new List<MonoBehaviour>();
		static readonly List<KeyValuePair<string, LoadSceneMode>> loads = new List<KeyValuePair<string, LoadSceneMode>>();
		static readonly List<Object> doomed = new List<Object>();
		static List<Action> nextFrame = new List<Action>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();
		static int building, phase;
		static bool inFrame;
		static double fixedDue;

		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parentRef == null && !go.asset) DestroyNow(go);
			loads.Clear();
			doomed.Clear();
			nextFrame.Clear();
			coroutines.Clear();
			invokes.Clear();
			Input.pendingKeys.Clear();
			Input.pendingTouch = false;
			Input.EndFrame();
			Input.mousePosition = Vector3.zero;
			Time.time = Time.deltaTime = Time.unscaledTime = 0;
			Time.timeScale = 1;
			Time.frameCount = 0;
			// A fixed seed makes every run after Reset repeat the same random numbers, while Unity
			// does not start from a fixed seed.
			Random.source = new System.Random(1);
			fixedDue = 0;
			building = phase = 0;
			inFrame = false;
			QuitRequested = false;
			Exceptions = 0;
		}

		public static void RegisterScene(string name, Action build) { scenes[name] = build; }
		public static void RegisterResource(string path, Object asset) { Resources.assets[path] = asset; }
		public static void RegisterResources(string path, Object[] assets) { Resources.sets[path] = assets; }
		public static void RegisterLayer(string name, int index) { Layers[name] = index; }

		public static GameObject NewPrefab(string name, params Type[] components)
		{
			GameObject go = new GameObject(name);
			go.asset = true;
			foreach (Type t in components) go.AddComponent(t);
			return go;
		}

		public static IEnumerable<GameObject> SceneObjects()
		{
			List<GameObject> list = new List<GameObject>();
			foreach (GameObject go in objects)
				if (go.transform.parentRef == null && !go.asset) AddTree(go.transform, list);
			return list;
		}

		static void AddTree(Transform t, List<GameObject> list)
		{
			list.Add(t.gameObject);
			foreach (Transform c in t.children) AddTree(c, list);
		}

		public static void PressKey(KeyCode key) { Input.pendingKeys.Add(key); }

		public static void Touch(Vector3 screenPos)
		{
			Input.pendingTouch = true;
			Input.pendingPosition = screenPos;
		}

		internal static void NextFrame(Action a) { nextFrame.Add(a); }

		public static void Run(float seconds)
		{
			int frames = (int)Math.Ceiling(seconds / FrameSeconds - 1e-4);
			for (int i = 0; i < frames; i++) Frame();
		}

		public static void Frame()
		{
			inFrame = true;
			try
			{
				Time.frameCount++;
				Input.BeginFrame();
				phase = 1;
				foreach (KeyValuePair<string, LoadSceneMode> load in loads.ToArray())
				{
					loads.RemoveAt(0);
					LoadNow(load.Key, load.Value);
				}
				List<Action> actions = nextFrame;
				nextFrame = new List<Action>();
				foreach (Action a in actions) a();

				phase = 2;
				Time.unscaledTime += FrameSeconds;
				Time.deltaTime = FrameSeconds * Time.timeScale;
				Time.time += Time.deltaTime;

				phase = 3;
				behaviours.RemoveAll(b => b.destroyed);
				for (bool any = true; any;)
				{
					any = false;
					foreach (MonoBehaviour b in behaviours.ToArray())
						if (!b.started && b.awoken && Runs(b) && !Doomed(b)) { b.started = true; any = true; Message(b, "Start"); }
				}

				phase = 4;
				fixedDue += Time.deltaTime;
				float frameDelta = Time.deltaTime;
				while (fixedDue >= Time.fixedDeltaTime - 1e-6)
				{
					fixedDue -= Time.fixedDeltaTime;
					Time.deltaTime = Time.fixedDeltaTime;
					foreach (MonoBehaviour b in behaviours.ToArray())
						if (b.started && Runs(b)) Message(b, "FixedUpdate");
					Physics2D.Simulate(Time.fixedDeltaTime);
				}
				Time.deltaTime = frameDelta;

				// The only per-frame messages are Start, FixedUpdate and Update; LateUpdate, which
				// Unity sends after Update, is never called here.
				phase = 5;
				foreach (MonoBehaviour b in behaviours.ToArray())
					if (b.started && Runs(b)) Message(b, "Update");

				phase = 6;
				foreach (Coroutine c in coroutines.ToArray())
				{
					if (c.done || c.endFrame >= 0) continue;
					if (c.waitingFor != null ? c.waitingFor.done : Time.frameCount >= c.readyFrame && Time.time >= c.resumeAt)
						Step(c);
				}
				foreach (Invocation i in invokes.ToArray())
				{
					if (Time.time < i.due || !invokes.Contains(i)) continue;
					invokes.Remove(i);
					if (i.target.destroyed) continue;
					MethodInfo m = FindMethod(i.target.GetType(), i.method, 0);
					if (m == null) Output("[Error] Trying to Invoke method: " + i.target.GetType().Name + "." + i.method + " couldn't be called.");
					else Logged(() => Call(i.target, m, null));
				}

				phase = 7;
				foreach (Coroutine c in coroutines.ToArray())
					if (!c.done && c.endFrame >= 0 && c.endFrame <= Time.frameCount) Step(c);

				phase = 8;
				while (doomed.Count > 0)
				{
					Object o = doomed[0];
					doomed.RemoveAt(0);
					DestroyNow(o);
				}
				coroutines.RemoveAll(c => c.done);

				phase = 9;
				Input.EndFrame();
			}
			finally
			{
				inFrame = false;
				phase = 0;
			}
		}

		static bool Runs(MonoBehaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy && !b.gameObject.IsAsset;
		}

		// Destroy was called on it, its object or an ancestor this frame: it gets no Start.
		static bool Doomed(MonoBehaviour b)
		{
			if (b.doomed) return true;
			for (Transform t = b.transform; t != null; t = t.parentRef)
				if (t.gameObject.doomed) return true;
			return false;
		}

		// ---- scenes ----

		internal static void QueueScene(string name, LoadSceneMode mode)
		{
			if (!scenes.ContainsKey(name)) throw new InvalidOperationException("scene '" + name + "' is not registered");
			loads.Add(new KeyValuePair<string, LoadSceneMode>(name, mode));
		}

		static void LoadNow(string name, LoadSceneMode mode)
		{
			if (mode == LoadSceneMode.Single)
				foreach (GameObject go in objects.ToArray())
					if (go.transform.parentRef == null && !go.asset && !go.dontDestroy) DestroyNow(go);
			Output("[Scene] " + name);
			building++;
			try { scenes[name](); }
			finally { building--; }
			AwakeReady();
		}

		// ---- objects and lifecycle ----

		internal static void Register(GameObject go) { objects.Add(go); }

		internal static void Track(MonoBehaviour b)
		{
			behaviours.Add(b);
			sleeping.Add(b);
		}

		// Awakes every behaviour that has not had its Awake and now sits on an active scene object.
		internal static void AwakeReady()
		{
			if (building > 0 || sleeping.Count == 0) return;
			foreach (MonoBehaviour b in sleeping.ToArray())
			{
				if (b.awoken || b.destroyed) { sleeping.Remove(b); continue; }
				if (!b.gameObject.activeInHierarchy || b.gameObject.IsAsset) continue;
				b.awoken = true;
				sleeping.Remove(b);
				Message(b, "Awake");
			}
		}

		internal static void Destroy(Object obj)
		{
			// Destroying a Transform or anything on an asset is silently ignored here, where Unity
			// logs an error for both.
			if (obj == null || obj is Transform) return;
			GameObject go = obj as GameObject ?? (obj as Component)?.gameObject;
			if (go != null && go.IsAsset) return;
			if (obj.doomed) return;
			obj.doomed = true;
			doomed.Add(obj);
		}

		/// <summary>
		/// No OnDisable or OnDestroy message is sent to a destroyed behaviour here, unlike Unity.
		/// </summary>
		static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				go.destroyed = true;
				foreach (Transform child in go.transform.children.ToArray()) DestroyNow(child.gameObject);
				foreach (Component c in go.components) DestroyNow(c);
				Transform p = go.transform.parentRef;
				if (p != null) p.children.Remove(go.transform);
				objects.Remove(go);
				return;
			}
			Component comp = obj as Component;
			if (comp == null) { obj.destroyed = true; return; }
			comp.destroyed = true;
			if (!comp.gameObject.destroyed && !(comp is Transform)) comp.gameObject.components.Remove(comp);
			MonoBehaviour b = comp as MonoBehaviour;
			if (b == null) return;
			foreach (Coroutine c in coroutines)
				if (ReferenceEquals(c.owner, b)) c.done = true;
			invokes.RemoveAll(i => ReferenceEquals(i.target, b));
		}

		// ---- messages ----

		internal static MethodInfo FindMethod(Type type, string name, int parameters)
		{
			var key = (type, name, parameters);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour) && t != typeof(Behaviour); t = t.BaseType)
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (m.Name == name && m.GetParameters().Length == parameters) { found = m; break; }
			methods[key] = found;
			return found;
		}

		internal static object Call(object target, MethodInfo m, object arg)
		{
			try { return m.Invoke(target, m.GetParameters().Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e)
			{
				ExceptionDispatchInfo.Capture(e.InnerException).Throw();
				throw;
			}
		}

		static void Message(MonoBehaviour b, string name)
		{
			MethodInfo m = FindMethod(b.GetType(), name, 0);
			if (m == null) return;
			object result = Logged(() => Call(b, m, null));
			if (name == "Start" && result is IEnumerator e) b.StartCoroutine(e);
		}

		static object Logged(Func<object> call)
		{
			try { return call(); }
			catch (Exception e)
			{
				Exceptions++;
				Output("[Exception] " + e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
				return null;
			}
		}

		internal static void SendMessage(GameObject go, string method, object arg)
		{
			// A method that no component has is skipped silently, while Unity's SendMessage by
			// default logs an error when nothing receives it.
			if (go == null || !go.activeInHierarchy) return;
			foreach (Component c in go.components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || !b.enabled || b.destroyed) continue;
				MethodInfo m = FindMethod(b.GetType(), method, 1) ?? FindMethod(b.GetType(), method, 0);
				if (m != null) Logged(() => Call(b, m, arg));
			}
		}

		// ---- coroutines ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, Coroutine parent)
		{
			Coroutine c = new Coroutine { owner = owner, routine = routine };
			if (parent != null) parent.child = c;
			coroutines.Add(c);
			Step(c);
			return c;
		}

		static void Step(Coroutine c)
		{
			if (c.done) return;
			if (c.owner.destroyed || !c.owner.gameObject.activeInHierarchy) { Stop(c); return; }
			c.waitingFor = null;
			c.endFrame = -1;
			c.resumeAt = -1;
			c.readyFrame = Time.frameCount + 1;
			bool more = Logged(() => c.routine.MoveNext()) is true;
			if (!more) { c.done = true; return; }
			object y = c.routine.Current;
			// Any other yielded value is not told apart and resumes after the next frame's Update,
			// so a yield instruction that Unity resumes at another point, such as after
			// FixedUpdate, does not do so here.
			if (y is WaitForSeconds w) c.resumeAt = Time.time + w.seconds;
			else if (y is WaitForEndOfFrame) c.endFrame = inFrame && phase < 7 ? Time.frameCount : Time.frameCount + 1;
			else if (y is Coroutine other) c.waitingFor = other;
			else if (y is IEnumerator nested) c.waitingFor = StartCoroutine(c.owner, nested, c);
		}

		internal static void Stop(Coroutine c)
		{
			for (; c != null; c = c.child) c.done = true;
		}

		internal static void StopInactiveCoroutines()
		{
			foreach (Coroutine c in coroutines)
				if (!c.done && !c.owner.gameObject.activeInHierarchy) Stop(c);
		}

		// ---- Instantiate ----

		internal static Object Clone(Object original)
		{
			GameObject source = original as GameObject ?? (original as Component)?.gameObject;
			if (source == null)
			{
				Object copy = original.ShallowCopy();
				copy.name = original.name + "(Clone)";
				return copy;
			}
			Cloner cloner = new Cloner();
			building++;
			try
			{
				Transform root = cloner.CopyTree(source.transform, null);
				root.name = source.name + "(Clone)";
				root.localPosition = source.transform.position;
				cloner.CopyFields();
			}
			finally { building--; }
			AwakeReady();
			return cloner.map[original];
		}
	}
}
