// Stand-in for the Unity engine, not the engine itself: the host's side. The host (the start, the
// tests) builds each scene that is loaded, through BuildScene, and steps the frames with the touches
// of each one. The scripts get their messages by name, as Unity sends them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		// Builds scene n: the host's part of a load.
		public static Action<int> BuildScene;

		// Every live object, in the order it was made.
		public static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static readonly List<GameObject> built = new List<GameObject>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static bool building;
		internal static int frame;
		internal static int levelToLoad = -1;

		static readonly List<Routine> routines = new List<Routine>();
		static readonly Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		class Routine
		{
			public MonoBehaviour owner;
			public Stack<IEnumerator> stack = new Stack<IEnumerator>();
			public int nextFrame;
			public float until;
		}

		// Empties the world: no objects, time 0, the default screen.
		public static void Reset ()
		{
			objects.Clear();
			components.Clear();
			built.Clear();
			destroyQueue.Clear();
			routines.Clear();
			Physics.contacts.Clear();
			building = false;
			frame = 0;
			levelToLoad = -1;
			Input.touches = new Touch[0];
			Screen.width = 960;
			Screen.height = 640;
			Application.openedURLs.Clear();
		}

		// Every object not kept by DontDestroyOnLoad goes; then the host builds scene n.
		public static void LoadScene (int n)
		{
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null && !go.kept)
					DestroyNow(go);
			Application.loadedLevel = n;
			building = true;
			built.Clear();
			try {
				BuildScene(n);
			} finally {
				building = false;
			}
			foreach (GameObject go in built.ToArray())
				if (go.activeSelf)
					foreach (Component c in go.components.ToArray())
						if (c is MonoBehaviour)
							Wake((MonoBehaviour)c);
			built.Clear();
		}

		// One frame of 0.02 s with these touches.
		public static void Step (params Touch[] touches)
		{
			Input.touches = touches;
			frame++;
			foreach (MonoBehaviour b in Live())
				Begin(b);
			foreach (MonoBehaviour b in Live())
				Call(b, "FixedUpdate");
			Physics.Step();
			foreach (MonoBehaviour b in Live())
				Call(b, "Update");
			foreach (Routine r in routines.ToArray())
				if (!Running(r.owner))
					routines.Remove(r);
				else if (frame >= r.nextFrame && Time.time >= r.until && Advance(r))
					routines.Remove(r);
			foreach (Object o in destroyQueue.ToArray())
				DestroyNow(o);
			destroyQueue.Clear();
			if (levelToLoad >= 0) {
				int n = levelToLoad;
				levelToLoad = -1;
				LoadScene(n);
			}
		}

		internal static void Wake (MonoBehaviour b)
		{
			if (!b.awake) {
				b.awake = true;
				Send(b, "Awake");
			}
			if (!b.on && b.gameObject.activeSelf && !b.destroyed) {
				b.on = true;
				Send(b, "OnEnable");
			}
		}

		// Sends a message to every enabled behaviour of an active object.
		internal static void SendToObject (GameObject go, string message, object argument)
		{
			foreach (Component c in go.components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.enabled && Running(b)) {
					Begin(b);
					Send(b, message, argument);
				}
			}
		}

		internal static void Send (MonoBehaviour b, string message, params object[] arguments)
		{
			string key = b.GetType().FullName + "." + message;
			MethodInfo m;
			if (!methods.TryGetValue(key, out m)) {
				for (Type t = b.GetType(); m == null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo candidate in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
						if (candidate.Name == message && candidate.GetParameters().Length == arguments.Length)
							m = candidate;
				methods[key] = m;
			}
			if (m == null)
				return;
			try {
				m.Invoke(b, arguments);
			} catch (TargetInvocationException e) {
				System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw();
			}
		}

		internal static void StartCoroutine (MonoBehaviour owner, IEnumerator routine)
		{
			Routine r = new Routine();
			r.owner = owner;
			r.stack.Push(routine);
			// It runs at once up to its first yield, as in Unity.
			if (!Advance(r))
				routines.Add(r);
		}

		// Runs the routine up to its next yield; true once it has ended.
		static bool Advance (Routine r)
		{
			while (r.stack.Count > 0) {
				IEnumerator top = r.stack.Peek();
				if (!top.MoveNext()) {
					r.stack.Pop();
					continue;
				}
				if (top.Current is IEnumerator) {
					r.stack.Push((IEnumerator)top.Current);
					continue;
				}
				WaitForSeconds wait = top.Current as WaitForSeconds;
				r.until = wait != null ? Time.time + wait.seconds : 0;
				r.nextFrame = frame + 1;
				return false;
			}
			return true;
		}

		static void Begin (MonoBehaviour b)
		{
			if (!b.started && b.awake) {
				b.started = true;
				Send(b, "Start");
			}
		}

		// Live behaviours in the order they were added; each is checked again when its turn comes.
		static IEnumerable<MonoBehaviour> Live ()
		{
			foreach (Component c in components.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b != null && b.enabled && b.awake && Running(b))
					yield return b;
			}
		}

		static void Call (MonoBehaviour b, string message)
		{
			if (!b.enabled || !Running(b))
				return;
			Begin(b);
			Send(b, message);
		}

		internal static bool Running (Component c) { return !c.destroyed && c.gameObject.activeSelf && !c.gameObject.destroyed; }

		static void DestroyNow (Object o)
		{
			GameObject go = o as GameObject;
			if (go == null) {
				Component c = (Component)o;
				c.destroyed = true;
				c.gameObject.components.Remove(c);
				components.Remove(c);
				return;
			}
			if (go.destroyed)
				return;
			foreach (Transform child in go.transform)
				DestroyNow(child.gameObject);
			go.destroyed = true;
			go.transform.parent = null;
			objects.Remove(go);
			foreach (Component c in go.components) {
				c.destroyed = true;
				components.Remove(c);
			}
		}
	}
}
