// The engine's part of the stand-in for Unity: the list of live GameObjects, the life-cycle calls
// (Awake, OnEnable, Start, Update, LateUpdate, OnGUI, OnDisable, OnDestroy), coroutines, the
// end-of-frame Destroy, and the frame loop that the player (stubs/Player) or a test drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using System.Text;

namespace UnityEngine
{
	public static class Engine
	{
		static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<(Object obj, float time)> destroyQueue = new List<(Object, float)>();
		internal const BindingFlags AnyInstance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>Seconds of game time that one frame takes.</summary>
		public static float FrameTime = 1f / 60f;

		static Engine()
		{
			Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
		}

		internal static void Register(GameObject go) { lock (objects) objects.Add(go); }
		internal static void Unregister(GameObject go) { lock (objects) objects.Remove(go); }
		internal static List<GameObject> AllObjects() { lock (objects) return new List<GameObject>(objects); }

		/// <summary>Removes every object and resets the clock: a new, empty scene.</summary>
		public static void Reset()
		{
			foreach (GameObject go in AllObjects()) if (go.transform.parent == null) go.DestroyNow();
			lock (objects) objects.Clear();
			destroyQueue.Clear();
			Time.time = 0f;
			lock (Resources.Requested) Resources.Requested.Clear();
			Application.LoadedLevels.Clear();
			Application.OpenedURLs.Clear();
		}

		/// <summary>Runs one frame: Start, Update, coroutines, LateUpdate, OnGUI, then the Destroy calls due.</summary>
		public static void Step()
		{
			Time.deltaTime = FrameTime;
			Time.time += FrameTime;
			List<MonoBehaviour> live = LiveBehaviours();
			foreach (MonoBehaviour mb in live)
				if (!mb.started && Runs(mb)) { mb.started = true; Guard(() => CallMethod(mb, "Start", null)); }
			foreach (MonoBehaviour mb in live) if (mb.started && Runs(mb)) Guard(() => CallMethod(mb, "Update", null));
			foreach (MonoBehaviour mb in live)
			{
				if (!mb.gameObject.activeInHierarchy || mb.destroyed) continue;
				foreach (Coroutine co in mb.coroutines.ToArray()) if (!co.done) co.Tick();
				mb.coroutines.RemoveAll(c => c.done);
			}
			foreach (MonoBehaviour mb in live) if (mb.started && Runs(mb)) Guard(() => CallMethod(mb, "LateUpdate", null));
			foreach (MonoBehaviour mb in live) if (mb.started && Runs(mb)) Guard(() => CallMethod(mb, "OnGUI", null));

			foreach (var d in destroyQueue.ToArray())
				if (d.time <= Time.time) { destroyQueue.Remove(d); d.obj.DestroyNow(); }
		}

		/// <summary>Runs the given number of frames.</summary>
		public static void Run(int frames) { for (int i = 0; i < frames; i++) Step(); }
		/// <summary>Runs frames until the condition holds or maxFrames have run; true when it holds.
		/// realTime waits the frame time between frames, for answers that come from outside (HTTP).</summary>
		public static bool Run(Func<bool> until, int maxFrames = 100000, bool realTime = false)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (until()) return true;
				Step();
				if (realTime) System.Threading.Thread.Sleep((int)(FrameTime * 1000));
			}
			return until();
		}

		static bool Runs(MonoBehaviour mb) { return !mb.destroyed && mb.enabled && mb.awoken && mb.gameObject.activeInHierarchy; }

		static List<MonoBehaviour> LiveBehaviours()
		{
			var list = new List<MonoBehaviour>();
			foreach (GameObject go in AllObjects())
				if (go.activeInHierarchy)
					foreach (Component c in go.components.ToArray()) if (c is MonoBehaviour mb) list.Add(mb);
			return list;
		}

		static void Guard(Action a)
		{
			try { a(); }
			catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
			catch (Exception e) { Debug.LogException(e); }
		}

		internal static void DestroyLater(Object obj, float t) { destroyQueue.Add((obj, Time.time + t)); }

		/// <summary>Awake then OnEnable for a component added to an active object.</summary>
		internal static void Awaken(Component c)
		{
			if (!(c is MonoBehaviour mb) || mb.awoken) return;
			mb.awoken = true;
			CallMethod(mb, "Awake", null);
			if (mb.enabled && !mb.destroyed) CallMethod(mb, "OnEnable", null);
		}

		/// <summary>An object became active or inactive in the hierarchy: its components and its children's.</summary>
		internal static void ActiveChanged(GameObject go, bool active)
		{
			go.awoken = true;
			foreach (Component c in go.components.ToArray())
			{
				if (!(c is MonoBehaviour mb) || mb.destroyed) continue;
				if (active)
				{
					if (!mb.awoken) Awaken(mb);
					else if (mb.enabled) CallMethod(mb, "OnEnable", null);
				}
				else if (mb.awoken)
				{
					mb.StopAllCoroutines();
					if (mb.enabled) CallMethod(mb, "OnDisable", null);
				}
			}
			foreach (Transform t in go.transform.ChildList())
				if (t.gameObject.activeSelf) ActiveChanged(t.gameObject, active);
		}

		internal static void Teardown(Component c, bool wasActive)
		{
			if (c is MonoBehaviour mb && mb.awoken)
			{
				mb.StopAllCoroutines();
				if (wasActive && mb.enabled) Guard(() => CallMethod(mb, "OnDisable", null));
				Guard(() => CallMethod(mb, "OnDestroy", null));
			}
			c.destroyed = true;
		}

		internal static MethodInfo FindMethod(Type type, string name, object value)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(AnyInstance | BindingFlags.DeclaredOnly))
				{
					if (m.Name != name) continue;
					int n = m.GetParameters().Length;
					if (n == 0 || (n == 1 && (value == null || m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))) return m;
				}
			}
			return null;
		}

		/// <summary>Calls a method by name as Unity's messages do; false when the object has none.</summary>
		internal static bool CallMethod(Component c, string name, object value)
		{
			MethodInfo m = FindMethod(c.GetType(), name, value);
			if (m == null) return false;
			object result = m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value });
			if (result is IEnumerator routine && c is MonoBehaviour mb && mb.gameObject.activeInHierarchy) mb.StartCoroutine(routine);
			return true;
		}
	}

	public class YieldInstruction
	{
		/// <summary>True while a coroutine that yielded this must wait.</summary>
		internal virtual bool KeepWaiting { get { return false; } }
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }
		public object Current { get { return null; } }
		public bool MoveNext() { return keepWaiting; }
		public void Reset() { }
	}
	public sealed class WaitUntil : CustomYieldInstruction
	{
		readonly Func<bool> predicate;
		public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
		public override bool keepWaiting { get { return !predicate(); } }
	}

	public class AsyncOperation : YieldInstruction { }

	/// <summary>A running coroutine: nested IEnumerators run in place, a yielded Coroutine is waited for.</summary>
	public sealed class Coroutine : YieldInstruction
	{
		readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal string methodName;
		internal bool done;
		object waitFor;
		float resumeAt;

		internal Coroutine(IEnumerator routine)
		{
			if (routine != null) stack.Push(routine); else done = true;
		}

		internal void Stop() { done = true; }

		// Runs the routine up to its next yield that waits.
		internal void Advance()
		{
			while (!done && stack.Count > 0)
			{
				IEnumerator top = stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Debug.LogException(e); done = true; return; }
				if (!more) { stack.Pop(); continue; }
				object y = top.Current;
				if (y is IEnumerator nested && !(y is CustomYieldInstruction)) { stack.Push(nested); continue; }
				waitFor = y;
				if (y is WaitForSeconds w) resumeAt = Time.time + w.seconds;
				return;
			}
			done = true;
		}

		internal void Tick()
		{
			if (Waiting()) return;
			waitFor = null;
			Advance();
		}

		bool Waiting()
		{
			switch (waitFor)
			{
				case WaitForSeconds _: return Time.time < resumeAt;
				case Coroutine c: return !c.done;
				case CustomYieldInstruction cy: return cy.keepWaiting;
				case YieldInstruction yi: return yi.KeepWaiting;
				default: return false;
			}
		}
	}
}
