// Stand-in for the game engine's (Unity's) player loop: waking objects, frames, coroutines, invokes,
// end-of-frame destruction and scene loading. `Engine` is also the host's handle on the stand-in.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static readonly List<Action> frameHooks = new List<Action>();
		static readonly List<KeyValuePair<int, Action>> later = new List<KeyValuePair<int, Action>>();
		static readonly HashSet<GameObject> sleeping = new HashSet<GameObject>();
		static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
		static bool building;
		static string pendingScene;
		internal static string activeScene = "";

		/// <summary>Every exception a script threw inside a message, coroutine or invoke (logged as the engine does).</summary>
		public static readonly List<Exception> Errors = new List<Exception>();
		public static bool QuitRequested { get; internal set; }
		public static int FrameCount { get; private set; }

		internal class Invocation { public MonoBehaviour owner; public string method; public float at, rate; }

		public static void RegisterScene(string name, Action builder) { builders[name] = builder; }

		/// <summary>Makes a prefab: an object outside the scene that never wakes, updates or is found; Instantiate wakes its clones.</summary>
		public static GameObject Prefab(string name) { var go = new GameObject(name); go.prefab = true; return go; }

		/// <summary>Every object alive in the scene, active or not (prefabs left out).</summary>
		public static IEnumerable<GameObject> SceneObjects { get { return objects.Where(o => !o.destroyed && !o.IsPrefab).ToList(); } }
		/// <summary>Every object alive, prefabs included.</summary>
		public static IEnumerable<GameObject> AllObjects { get { return objects.Where(o => !o.destroyed).ToList(); } }

		public static void LoadScene(string name)
		{
			pendingScene = null;
			foreach (var go in objects.ToList())
				if (!go.destroyed && go.transform.parent == null && !go.kept) DestroyNow(go);
			objects.RemoveAll(o => o.destroyed);
			activeScene = name;
			// Unlike Unity, which logs the error and keeps the current scene, this stub has
			// already destroyed every root object not kept by DontDestroyOnLoad by the time it
			// finds the name unknown, so only the kept objects are left.
			if (!builders.TryGetValue(name, out var build)) { Debug.LogError("Scene '" + name + "' couldn't be loaded"); return; }
			building = true;
			try { build(); }
			finally { building = false; }
			var made = objects.Where(sleeping.Contains).ToList();
			sleeping.Clear();
			foreach (var go in made)
				if (!go.destroyed && go.activeInHierarchy)
					foreach (var c in go.components.ToList()) Wake(c);
		}
		internal static void RequestScene(string name) { pendingScene = name; }

		/// <summary>Runs an answer of a plug-in on the next frame, never inside the call that asked for it.</summary>
		internal static void NextFrame(Action action) { later.Add(new KeyValuePair<int, Action>(FrameCount + 1, action)); }

		/// <summary>Runs one frame of dt seconds of real time (scaled by Time.timeScale).</summary>
		public static void Step(float dt)
		{
			FrameCount++;
			Time.deltaTime = dt * Time.timeScale;
			Time.time += Time.deltaTime;
			foreach (var c in LiveBehaviours())
				if (!c.started && c.enabled && !c.IsDestroyed)
				{
					c.started = true;
					var routine = Messages.Find(c.GetType(), "Start");
					if (routine != null && Messages.Call(c, routine, null) is IEnumerator e && c is MonoBehaviour mb) StartCoroutine(mb, e);
				}
			Physics2D.Step();
			foreach (var c in LiveBehaviours())
				if (c.started && c.enabled && !c.IsDestroyed && c.owner.activeInHierarchy) Messages.Send(c, "Update");
			foreach (var co in coroutines.ToList())
			{
				if (co.done || !coroutines.Contains(co)) continue;
				if (co.owner.IsDestroyed || !co.owner.gameObject.activeInHierarchy) { coroutines.Remove(co); continue; }
				if (co.frame < FrameCount && Time.time >= co.waitUntil && (co.waitingOn == null || co.waitingOn.done)) Advance(co);
			}
			coroutines.RemoveAll(co => co.done);
			foreach (var inv in invokes.ToList())
			{
				if (inv.owner.IsDestroyed) { invokes.Remove(inv); continue; }
				if (Time.time < inv.at || !inv.owner.gameObject.activeInHierarchy || !invokes.Contains(inv)) continue;
				if (inv.rate < 0) invokes.Remove(inv); else inv.at += Math.Max(inv.rate, 0.0001f);
				var m = Messages.Find(inv.owner.GetType(), inv.method);
				if (m == null) Debug.LogError("Trying to Invoke method: " + inv.owner.GetType().Name + "." + inv.method + " couldn't be called.");
				else Messages.Call(inv.owner, m, null);
			}
			foreach (var hook in frameHooks.ToList()) hook();
			foreach (var p in later.ToList())
				if (p.Key <= FrameCount)
				{
					later.Remove(p);
					try { p.Value(); }
					catch (Exception e) { ReportException(e); }
				}
			foreach (var d in destroyQueue.ToList())
				if (d.Value <= Time.time) { destroyQueue.Remove(d); DestroyNow(d.Key); }
			objects.RemoveAll(o => o.destroyed);
			PlayerPrefs.Flush();
			Input.EndFrame();
			if (pendingScene != null) LoadScene(pendingScene);
		}

		static List<Behaviour> LiveBehaviours()
		{
			var list = new List<Behaviour>();
			foreach (var go in objects)
				if (!go.destroyed && !sleeping.Contains(go) && go.activeInHierarchy)
					foreach (var c in go.components) if (c is Behaviour b) list.Add(b);
			return list;
		}

		internal static void Register(GameObject go)
		{
			objects.Add(go);
			if (building) sleeping.Add(go);
		}
		internal static bool Live(GameObject go) { return !go.destroyed && !sleeping.Contains(go) && !go.IsPrefab; }

		internal static void Wake(Component c)
		{
			if (c.IsDestroyed) return;
			if (!c.awoken) { c.awoken = true; Messages.Send(c, "Awake"); }
			if (c is Behaviour b && b.enabled && !c.enableCalled && !c.IsDestroyed && c.owner.activeInHierarchy) Enable(b);
		}
		internal static void Enable(Behaviour b) { b.enableCalled = true; Messages.Send(b, "OnEnable"); }
		internal static void Disable(Component c)
		{
			if (!c.enableCalled) return;
			c.enableCalled = false;
			Messages.Send(c, "OnDisable");
		}

		internal static void SetTreeEnabled(GameObject go, bool on)
		{
			if (go.destroyed || !go.active) return;
			foreach (var c in go.components.ToList())
			{
				if (on) Wake(c);
				else { Disable(c); coroutines.RemoveAll(co => co.owner == c); }
			}
			foreach (var child in go.transform.children.ToList()) SetTreeEnabled(child.gameObject, on);
		}

		internal static void DestroyNow(Object obj)
		{
			if (Object.IsNull(obj)) return;
			if (obj is GameObject go)
			{
				if (Live(go) && go.activeInHierarchy) SetTreeEnabled(go, false);
				go.transform.parentTransform?.children.Remove(go.transform);
				MarkDestroyed(go);
			}
			else if (obj is Component c)
			{
				Disable(c);
				c.destroyed = true;
				c.owner.components.Remove(c);
			}
			else obj.destroyed = true;
		}
		static void MarkDestroyed(GameObject go)
		{
			go.destroyed = true;
			foreach (var child in go.transform.children) MarkDestroyed(child.gameObject);
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, root = routine };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		static void Advance(Coroutine co)
		{
			co.frame = FrameCount;
			co.waitingOn = null;
			while (co.stack.Count > 0)
			{
				var top = co.stack.Peek();
				bool moved;
				try { moved = top.MoveNext(); }
				catch (Exception e) { ReportException(e); co.stack.Clear(); break; }
				if (!moved) { co.stack.Pop(); continue; }
				var y = top.Current;
				if (y is IEnumerator nested) { co.stack.Push(nested); continue; }
				if (y is WaitForSeconds w) co.waitUntil = Time.time + w.seconds;
				else if (y is Coroutine other) co.waitingOn = other;
				// Past the two cases above, every other yielded value (null, an AsyncOperation or
				// a CustomYieldInstruction) resumes the coroutine on the next frame, whereas Unity
				// holds an AsyncOperation until it is done and a CustomYieldInstruction while its
				// keepWaiting is true.
				return;
			}
			co.done = true;
		}

		/// <summary>Records and logs an exception a script threw, as the engine does.</summary>
		public static void ReportException(Exception e)
		{
			Errors.Add(e);
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		/// <summary>Clears the world, for a fresh start in the same process.</summary>
		public static void Reset()
		{
			foreach (var go in objects.ToList()) if (!go.destroyed && go.transform.parent == null) DestroyNow(go);
			objects.Clear(); coroutines.Clear(); invokes.Clear(); destroyQueue.Clear(); sleeping.Clear(); later.Clear(); Errors.Clear();
			pendingScene = null; QuitRequested = false;
			Time.time = 0; Time.timeScale = 1;
			PlayerPrefs.Reload();
			foreach (var reset in resetHooks) reset();
		}
		internal static readonly List<Action> resetHooks = new List<Action>();
	}

	public class YieldInstruction { }
	public class CustomYieldInstruction : YieldInstruction { }

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator root;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal float waitUntil;
		internal int frame;
		internal Coroutine waitingOn;
		internal bool done;
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
	}
}

namespace UnityEngine.SceneManagement
{
	public struct Scene
	{
		public string name { get; internal set; }
	}

	public static class SceneManager
	{
		public static void LoadScene(string sceneName) { Engine.RequestScene(sceneName); }
		/// <summary>
		/// The scene is only requested, and Engine.Step loads it at the end of the current frame
		/// either way; the operation returned is a new object that this method does not mark done,
		/// whereas Unity's reports isDone once the load completes.
		/// </summary>
		public static AsyncOperation LoadSceneAsync(string sceneName) { Engine.RequestScene(sceneName); return new AsyncOperation(); }
		public static Scene GetActiveScene() { return new Scene { name = Engine.activeScene }; }
	}
}
