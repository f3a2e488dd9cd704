// Stand-in for the Unity engine (not rebuilt): the frame loop, time, Invoke and coroutines on one
// clock, scene loading through a builder the host hands in, prefs, input the host sets, and the log.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	/// <summary>The host's side of the engine: it hands in the scene builder and advances frames.</summary>
	public static class Host
	{
		/// <summary>
		/// Every frame here lasts exactly this much unscaled time; in Unity, deltaTime follows how
		/// long each real frame took.
		/// </summary>
		public const float FrameTime = 1f / 60f;

		internal static readonly List<GameObject> roots = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static bool loading;
		internal static long invokeOrder;
		internal static double now, unscaledNow;
		static string pendingScene;
		static AsyncOperation pendingOperation;

		/// <summary>Builds the named scene's objects; called by Application.LoadLevel.</summary>
		public static Action<string> buildScene;
		/// <summary>The scenes in build order, for Application.LoadLevel(int) and loadedLevel.</summary>
		public static string[] sceneNames = new string[0];
		/// <summary>Runs at the end of every frame, for the host to watch the screen.</summary>
		public static Action afterFrame;
		public static TextWriter output = Console.Out;
		public static readonly List<string> printed = new List<string>();
		public static int frameCount;
		public static int errors;
		public static bool quitRequested;

		internal class PendingInvoke
		{
			public MonoBehaviour owner;
			public MethodInfo method;
			public double time;
			public long order;
		}

		public static void Print(string line)
		{
			printed.Add(line);
			output.WriteLine(line);
		}

		internal static void RequestLoad(string sceneName)
		{
			pendingScene = sceneName;
			pendingOperation = new AsyncOperation();
		}

		internal static AsyncOperation PendingOperation { get { return pendingOperation; } }

		/// <summary>Advances the game by one frame.</summary>
		public static void Step()
		{
			frameCount++;
			Time.unscaledDeltaTime = FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			now += Time.deltaTime;
			unscaledNow += FrameTime;

			RunStarts();
			// FixedUpdate runs once per frame here, ahead of Update; Unity runs it on its own
			// fixed timestep, zero or more times a frame.
			foreach (MonoBehaviour mb in behaviours.ToArray()) Call(mb, "FixedUpdate");
			Physics2D.Step();
			foreach (MonoBehaviour mb in behaviours.ToArray()) Call(mb, "Update");
			RunInvokes();
			RunCoroutines();
			foreach (Object o in destroyQueue.ToArray())
			{
				if (o is GameObject go) { Lifecycle.Deactivate(go); Lifecycle.Destroy(go); }
				else if (o is Component c) Lifecycle.DestroyComponent(c);
			}
			destroyQueue.Clear();
			Input.EndFrame();
			if (pendingScene != null) Load();
			behaviours.RemoveAll(b => b.isDestroyed);
			if (afterFrame != null) afterFrame();
		}

		/// <summary>Runs the game for the given seconds of frames.</summary>
		public static void Run(float seconds)
		{
			int frames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < frames && !quitRequested; i++) Step();
		}

		static void RunStarts()
		{
			for (int i = 0; i < behaviours.Count; i++)
			{
				if (behaviours[i].live) EnsureStarted(behaviours[i]);
			}
		}

		static void EnsureStarted(MonoBehaviour mb)
		{
			if (mb.started) return;
			mb.started = true;
			Messages.Send(mb, "Start");
		}

		static void Call(MonoBehaviour mb, string message)
		{
			if (!mb.live) return;
			EnsureStarted(mb);
			if (mb.live) Messages.Send(mb, message);
		}

		static void RunInvokes()
		{
			List<PendingInvoke> due = invokes.FindAll(i => i.time <= now);
			due.Sort((a, b) => a.time != b.time ? a.time.CompareTo(b.time) : a.order.CompareTo(b.order));
			foreach (PendingInvoke invoke in due)
			{
				if (!invokes.Remove(invoke) || invoke.owner.isDestroyed) continue;
				Messages.Call(invoke.owner, invoke.method, null);
			}
		}

		static void RunCoroutines()
		{
			foreach (Coroutine routine in coroutines.ToArray()) if (routine.IsReady) routine.Step();
			coroutines.RemoveAll(c => c.stopped || c.done);
		}

		static void Load()
		{
			string sceneName = pendingScene;
			AsyncOperation operation = pendingOperation;
			pendingScene = null;
			Unload(false);
			List<GameObject> kept = new List<GameObject>(roots);
			loading = true;
			try
			{
				buildScene(sceneName);
			}
			finally
			{
				loading = false;
			}
			Application.loadedLevel = Array.IndexOf(sceneNames, sceneName);
			Application.loadedLevelName = sceneName;
			foreach (GameObject go in roots.ToArray()) if (!kept.Contains(go)) Lifecycle.Activate(go);
			operation.isDone = true;
		}

		static void Unload(bool everything)
		{
			List<GameObject> leaving = roots.FindAll(go => everything || !go.keepOnLoad);
			foreach (GameObject go in leaving) if (go.activeInHierarchy) Lifecycle.Deactivate(go);
			foreach (GameObject go in leaving) Lifecycle.Destroy(go);
			invokes.RemoveAll(i => i.owner.isDestroyed);
			coroutines.RemoveAll(c => c.owner.isDestroyed);
			behaviours.RemoveAll(b => b.isDestroyed);
		}

		/// <summary>Ends every object and clears time, prefs, input and the log: a fresh start.</summary>
		public static void Reset()
		{
			Unload(true);
			roots.Clear();
			behaviours.Clear();
			invokes.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			pendingScene = null;
			now = unscaledNow = 0;
			frameCount = 0;
			Time.timeScale = 1f;
			Time.deltaTime = 0f;
			PlayerPrefs.DeleteAll();
			Input.Reset();
			Physics2D.Reset();
			printed.Clear();
			errors = 0;
			quitRequested = false;
		}

		internal static IEnumerable<GameObject> AllActive()
		{
			foreach (GameObject root in roots.ToArray())
				foreach (GameObject go in Walk(root))
					yield return go;
		}

		static IEnumerable<GameObject> Walk(GameObject go)
		{
			if (!go.activeInHierarchy) yield break;
			yield return go;
			foreach (Transform child in go.transform.children.ToArray())
				foreach (GameObject found in Walk(child.gameObject))
					yield return found;
		}

		/// <summary>Every object of the loaded scenes, active or not, for the host to look at.</summary>
		public static IEnumerable<GameObject> AllObjects()
		{
			List<GameObject> all = new List<GameObject>();
			foreach (GameObject root in roots.ToArray()) Gather(root, all);
			return all;
		}

		static void Gather(GameObject go, List<GameObject> all)
		{
			all.Add(go);
			foreach (Transform child in go.transform.children) Gather(child.gameObject, all);
		}
	}

	public static class Time
	{
		public static float timeScale = 1f;
		public static float deltaTime { get; internal set; }
		public static float unscaledDeltaTime { get; internal set; }
		public static float time { get { return (float)Host.now; } }
		public static float unscaledTime { get { return (float)Host.unscaledNow; } }
	}

	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal string methodName;
		internal bool stopped, done;
		double resumeAt;
		int resumeFrame;

		internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
		{
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			Host.coroutines.Add(coroutine);
			coroutine.Step();
			return coroutine;
		}

		internal bool IsReady { get { return !stopped && !done && Host.frameCount > resumeFrame && Host.now >= resumeAt; } }

		internal void Step()
		{
			try
			{
				if (!routine.MoveNext()) { done = true; return; }
			}
			catch (Exception e)
			{
				Debug.LogException(e);
				done = true;
				return;
			}
			resumeFrame = Host.frameCount;
			resumeAt = routine.Current is WaitForSeconds wait ? Host.now + wait.seconds - 1e-6 : 0;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		/// <summary>
		/// Never read here, so a requested load always completes inside Host.Step; in Unity, false
		/// holds the new scene back from activating.
		/// </summary>
		public bool allowSceneActivation { get; set; } = true;
	}

	public enum RuntimePlatform
	{
		WindowsEditor,
		OSXEditor,
		Android,
		IPhonePlayer,
	}

	public static class Application
	{
		/// <summary>The platform the game runs on; the host sets it.</summary>
		public static RuntimePlatform platform { get; set; } = RuntimePlatform.WindowsEditor;
		public static int loadedLevel { get; internal set; } = -1;
		public static string loadedLevelName { get; internal set; } = "";

		public static void LoadLevel(string name) { Host.RequestLoad(name); }
		public static void LoadLevel(int index) { LoadLevel(Host.sceneNames[index]); }

		public static AsyncOperation LoadLevelAsync(string name)
		{
			Host.RequestLoad(name);
			return Host.PendingOperation;
		}

		/// <summary>
		/// Only prints the address; Unity opens it in the system browser.
		/// </summary>
		public static void OpenURL(string url) { Host.Print("open url: " + url); }

		/// <summary>
		/// Unity closes the player and ignores this in the editor; here it prints and sets
		/// quitRequested, which stops Host.Run before its next frame.
		/// </summary>
		public static void Quit()
		{
			Host.Print("quit");
			Host.quitRequested = true;
		}
	}

	public static class Debug
	{
		/// <summary>
		/// Unity writes to its console and log file; here each message goes to Host.printed and
		/// output with a prefix.
		/// </summary>
		public static void Log(object message) { Host.Print("log: " + message); }

		public static void LogError(object message)
		{
			Host.errors++;
			Host.Print("error: " + message);
		}

		public static void LogException(Exception exception)
		{
			Host.errors++;
			Host.Print("exception: " + exception);
		}
	}

	/// <summary>Saved values, kept in memory for the run.</summary>
	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory and are gone when the process ends; Unity writes PlayerPrefs
		/// to disk.
		/// </summary>
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();

		public static bool HasKey(string key) { return values.ContainsKey(key); }
		public static void SetInt(string key, int value) { values[key] = value; }
		public static int GetInt(string key, int defaultValue = 0) { return values.TryGetValue(key, out object v) && v is int i ? i : defaultValue; }
		public static void SetString(string key, string value) { values[key] = value; }
		public static string GetString(string key, string defaultValue = "") { return values.TryGetValue(key, out object v) && v is string s ? s : defaultValue; }
		public static void DeleteAll() { values.Clear(); }
	}

	public enum TouchPhase
	{
		Began,
		Moved,
		Stationary,
		Ended,
		Canceled,
	}

	public struct Touch
	{
		public int fingerId { get; set; }
		public Vector2 position { get; set; }
		public TouchPhase phase { get; set; }
		public int tapCount { get; set; }
	}

	public enum KeyCode
	{
		None,
		Escape,
	}

	/// <summary>Touches, mouse and keys as the host sets them for the next frame.</summary>
	public static class Input
	{
		static readonly bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		public static Touch[] touches { get; set; } = new Touch[0];
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static Vector3 mousePosition { get; set; }
		public static bool GetMouseButton(int button) { return mouseHeld[button]; }
		public static bool GetMouseButtonDown(int button) { return mouseDown[button]; }
		public static bool GetMouseButtonUp(int button) { return mouseUp[button]; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }

		public static void SetMouseButton(int button, bool held)
		{
			if (held && !mouseHeld[button]) mouseDown[button] = true;
			if (!held && mouseHeld[button]) mouseUp[button] = true;
			mouseHeld[button] = held;
		}

		public static void SetKey(KeyCode key, bool held)
		{
			if (held) keys.Add(key);
			else keys.Remove(key);
		}

		internal static void EndFrame()
		{
			Array.Clear(mouseDown, 0, 3);
			Array.Clear(mouseUp, 0, 3);
		}

		internal static void Reset()
		{
			EndFrame();
			Array.Clear(mouseHeld, 0, 3);
			keys.Clear();
			touches = new Touch[0];
			mousePosition = Vector3.zero;
		}
	}

	public static class SystemInfo
	{
		/// <summary>
		/// The same fixed string on every run, where Unity gives an identifier for each device.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return "stand-in-device"; } }
	}

	/// <summary>Assets by name: each is a blank placeholder that carries only its name.</summary>
	public static class Resources
	{
		static readonly Dictionary<(Type, string), Object> assets = new Dictionary<(Type, string), Object>();

		/// <summary>
		/// Any path yields an asset, a blank one named after the path and cached per type; Unity
		/// returns null when no asset is at the path.
		/// </summary>
		public static T Load<T>(string path) where T : Object
		{
			if (!assets.TryGetValue((typeof(T), path), out Object asset))
			{
				asset = (Object)Activator.CreateInstance(typeof(T), true);
				asset.name = path;
				assets[(typeof(T), path)] = asset;
			}
			return (T)asset;
		}
	}

	[AttributeUsage(AttributeTargets.Field)]
	public class SerializeField : Attribute
	{
	}

	public class PropertyAttribute : Attribute
	{
	}

	public class HeaderAttribute : PropertyAttribute
	{
		public HeaderAttribute(string header) { }
	}

	public class TooltipAttribute : PropertyAttribute
	{
		public TooltipAttribute(string tooltip) { }
	}

	public class RangeAttribute : PropertyAttribute
	{
		public RangeAttribute(float min, float max) { }
	}
}
