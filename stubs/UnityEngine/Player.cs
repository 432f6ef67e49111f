// Stand-in for the Unity engine's player loop: simulated frames and time, coroutines, invokes,
// scenes and input, driven by the host (the start or a test) through UnityEngine.Player.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class YieldInstruction { }
	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}
	public sealed class WaitForEndOfFrame : YieldInstruction { }

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		internal Action complete;
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly IEnumerator routine;
		internal bool done;
		object waitFor;
		float waitUntil;
		int waitFrame;

		internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; this.routine = routine; }

		internal void Stop() { done = true; owner.coroutines.Remove(this); }

		internal void MoveNext()
		{
			if (done) return;
			bool more;
			more = routine.MoveNext();
			if (done) return;
			if (!more) { Stop(); return; }
			waitFor = routine.Current;
			waitFrame = Time.frameCount;
			if (waitFor is WaitForSeconds w) waitUntil = Time.time + w.seconds;
			if (waitFor is IEnumerator nested) waitFor = owner.StartCoroutine(nested);
		}

		internal bool Ready(bool endPhase)
		{
			if (done) return false;
			switch (waitFor)
			{
				case null: return !endPhase && Time.frameCount > waitFrame;
				case WaitForEndOfFrame _: return endPhase && (Time.frameCount > waitFrame || Player.inStep);
				case WaitForSeconds _: return !endPhase && Time.time >= waitUntil;
				case Coroutine c: return c.done;
				case AsyncOperation a: return a.isDone;
				// Unity polls a download across frames without blocking; here the coroutine, from
				// the frame after its yield, waits in real time until the download ends.
				case WWW www: if (endPhase || Time.frameCount <= waitFrame) return false; www.Wait(); return true;
				default: return !endPhase && Time.frameCount > waitFrame;
			}
		}
	}

	public static class Player
	{
		internal class Invocation { public string method; public float due; public float rate; }

		public const float FrameTime = 0.025f;
		internal static bool inStep;
		static readonly Dictionary<string, Action<GameObject>> sceneContents = new Dictionary<string, Action<GameObject>>();
		internal static readonly List<AsyncOperation> pending = new List<AsyncOperation>();
		internal static readonly HashSet<KeyCode> keysDown = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> keysNext = new HashSet<KeyCode>();

		public static bool HasQuit { get; internal set; }

		// As in the engine, an exception thrown by a script during a frame is logged and the frame
		// goes on; the host can read what was thrown here.
		public static readonly List<Exception> Errors = new List<Exception>();

		static void Guard(Action action)
		{
			try { action(); }
			catch (Exception e)
			{
				Errors.Add(e);
				Debug.LogError(e);
			}
		}

		public static void AddScene(string name, Action<GameObject> fill) { sceneContents[name] = fill; }
		internal static void FillScene(string name, GameObject root)
		{
			if (sceneContents.TryGetValue(name, out Action<GameObject> fill)) fill(root);
		}

		public static void PressKey(KeyCode key) { keysNext.Add(key); }

		static IEnumerable<MonoBehaviour> Live()
		{
			foreach (GameObject go in GameObject.all.ToArray())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components.ToArray())
					if (c is MonoBehaviour m && !m.destroyed) yield return m;
			}
		}

		public static void Step()
		{
			inStep = true;
			try
			{
				keysDown.Clear();
				keysDown.UnionWith(keysNext);
				keysNext.Clear();
				Time.frameCount++;
				Time.deltaTime = FrameTime * Time.timeScale;
				Time.unscaledDeltaTime = FrameTime;
				Time.time += Time.deltaTime;
				Time.realtimeSinceStartup += FrameTime;

				foreach (MonoBehaviour m in Live())
				{
					if (m.started || !m.enabled || m.destroyed || !m.gameObject.activeInHierarchy) continue;
					m.started = true;
					Guard(() => Messages.Send(m, "Start", null));
				}
				foreach (MonoBehaviour m in Live())
					if (m.started && m.enabled && !m.destroyed && m.gameObject.activeInHierarchy) Guard(() => Messages.Send(m, "Update", null));

				foreach (MonoBehaviour m in Live())
				{
					foreach (Invocation inv in m.invokes.ToArray())
					{
						if (Time.time < inv.due || !m.invokes.Contains(inv)) continue;
						if (inv.rate < 0) m.invokes.Remove(inv); else inv.due += Math.Max(inv.rate, 0.0001f);
						Guard(() => Messages.Send(m, inv.method, null));
					}
				}

				// Every pending operation finishes on the next Step, whatever it is; Unity
				// completes an operation only when its work is done, possibly many frames later.
				foreach (AsyncOperation op in pending.ToArray())
				{
					pending.Remove(op);
					if (op.complete != null) Guard(op.complete);
					op.isDone = true;
				}

				ResumeCoroutines(false);
				foreach (MonoBehaviour m in Live())
					if (m.started && m.enabled && !m.destroyed && m.gameObject.activeInHierarchy) Guard(() => Messages.Send(m, "LateUpdate", null));
				ResumeCoroutines(true);
			}
			finally { inStep = false; }
		}

		static void ResumeCoroutines(bool endPhase)
		{
			foreach (MonoBehaviour m in Live())
				foreach (Coroutine co in m.coroutines.ToArray())
					if (co.Ready(endPhase)) Guard(co.MoveNext);
		}

		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames; i++) Step();
		}

		public static void Pause(bool pause)
		{
			foreach (MonoBehaviour m in Live().ToArray()) Messages.Send(m, "OnApplicationPause", pause);
		}

		public static void Reset()
		{
			foreach (GameObject go in GameObject.all.ToArray())
				if (go.transform.parent == null)
				{
					try { go.DestroyTree(); }
					catch (Exception e) { Console.WriteLine("Reset: " + e.Message); }
				}
			GameObject.all.Clear();
			sceneContents.Clear();
			pending.Clear();
			keysDown.Clear();
			keysNext.Clear();
			Time.timeScale = 1f;
			Time.time = 0f;
			Time.frameCount = 0;
			HasQuit = false;
			Errors.Clear();
			Application.openedUrls.Clear();
			PlayerPrefs.Drop();
		}
	}

	public static class Time
	{
		public static float time { get; internal set; }
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float timeScale = 1f;
		/// <summary>
		/// Unity reads the real clock for this value; here it only grows by FrameTime on each Step,
		/// so it stays the same between frames.
		/// </summary>
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
	}
}
