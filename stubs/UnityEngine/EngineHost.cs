// Stand-in for the Unity engine (UnityEngine): EngineHost, the host-facing driver (not Unity's API). The host and the
// tests run frames, register scenes and prefabs, set input, platform and data folder, and reset all state.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public static class EngineHost
	{
		public struct LogEntry
		{
			public LogType Type;
			public string Message, StackTrace;
			public override string ToString() => Type + ": " + Message;
		}

		static string dataFolder;
		public static RuntimePlatform Platform = RuntimePlatform.WindowsPlayer;
		public static bool QuitRequested;
		// The device refuses the camera when the app asks for it (Application.RequestUserAuthorization).
		public static bool CameraRefused;
		public static readonly List<string> OpenedURLs = new List<string>();
		public static readonly List<LogEntry> Log = new List<LogEntry>();
		public static readonly List<string> SoundsPlayed = new List<string>();
		public static readonly List<string> AnimationsPlayed = new List<string>();
		// Called with each error, assert and exception logged (e.g. Console.Error.WriteLine); null for none.
		public static Action<string> EchoLog;

		// The folder under which Application.dataPath ("Data") and persistentDataPath ("persistent") lie.
		public static string DataFolder
		{
			get => dataFolder ??= NewTempFolder();
			set { PlayerPrefs.Reset(); dataFolder = value; Directory.CreateDirectory(value); }
		}
		static string NewTempFolder()
		{
			string d = Path.Combine(Path.GetTempPath(), "solarsystem-engine", Environment.ProcessId + "-" + Guid.NewGuid().ToString("N").Substring(0, 8));
			Directory.CreateDirectory(d);
			return d;
		}

		// Clears all static state: objects, scenes, prefabs, coroutines, input, time, Random (seed 0), records, log.
		// keepData: false gives a fresh empty data folder (PlayerPrefs empty); true keeps the folder, saving
		// PlayerPrefs first as quitting the app would, so the next "start" reads them back.
		public static void Reset(bool keepData = false)
		{
			if (keepData) PlayerPrefs.SaveIfLoaded();
			Runtime.Reset();
			PlayerPrefs.Reset();
			if (!keepData) dataFolder = null;
			Input.Reset(); Time.Reset(); Random.Reset(); Application.Reset(); RenderSettings.Reset();
			Screen.w = 1024; Screen.h = 768;
			Platform = RuntimePlatform.WindowsPlayer;
			AudioListener.volume = 1; AudioListener.pause = false;
			QuitRequested = CameraRefused = false;
			OpenedURLs.Clear(); Log.Clear(); SoundsPlayed.Clear(); AnimationsPlayed.Clear();
		}

		// One frame: time advances by dt, then Start, FixedUpdate, triggers, Update, coroutines, LateUpdate,
		// end-of-frame coroutines, destruction, a pending level load; then the one-frame input ("down"/"up") clears.
		public static void Frame(float dt = 1f / 30f) => Runtime.Frame(dt);
		public static void Frames(int n, float dt = 1f / 30f) { for (int i = 0; i < n; i++) Runtime.Frame(dt); }
		public static void RunFor(float seconds, float dt = 1f / 30f) { float end = Time.time + seconds - dt * 0.5f; while (Time.time < end) Runtime.Frame(dt); }
		// Runs action as inside a frame's Update (NGUI's UICamera delivers taps through it): a LoadLevel or Destroy it
		// asks for waits until it returns, then takes effect as at a frame's end. Inside a frame it just runs.
		public static void RunInFrame(Action action)
		{
			bool outside = !Runtime.inFrame;
			Runtime.inFrame = true;
			try { action(); }
			catch (Exception e) { Debug.LogException(e); }
			finally { if (outside) Runtime.inFrame = false; }
			if (!outside) return;
			Runtime.FlushDestroys();
			Runtime.DoPendingLoad();
		}

		public static void RegisterScene(int index, string name, Action build)
		{
			Runtime.scenes.RemoveAll(s => s.index == index || s.name == name);
			Runtime.scenes.Add((index, name, build));
		}
		public static void LoadScene(int index) => Application.LoadLevel(index);

		// The prefab (with its children) leaves the scene: no Find, no Update, untouched by LoadLevel;
		// Resources.Load(path) returns it and Instantiate copies it into the scene.
		public static void RegisterPrefab(string resourcesPath, GameObject prefab)
		{
			if (prefab.transform.parent != null) prefab.transform.SetParent(null, false);
			Runtime.SetInScene(prefab, false);
			Runtime.prefabs[resourcesPath.Replace('\\', '/').Trim('/')] = prefab;
		}
		// A GameObject created outside the scene (components added to it, or to children parented under it, get no
		// Awake until a copy is instantiated); register it with RegisterPrefab.
		public static GameObject NewPrefab(string name)
		{
			Runtime.buildingPrefab = true;
			try { return new GameObject(name); } finally { Runtime.buildingPrefab = false; }
		}

		// Input: "down" and "up" states last one frame (the next Frame), as in Unity.
		// Down now, released after the next frame: a whole key press.
		public static void PressKey(KeyCode key) { Input.Press(key); Runtime.afterFrame.Add(() => Input.Release(key)); }
		public static Vector3 MousePosition { get => Input.mousePos; set => Input.mousePos = value; }
		public static void MouseDown(int button = 0) => Input.Press(KeyCode.Mouse0 + button);
		public static void MouseUp(int button = 0) => Input.Release(KeyCode.Mouse0 + button);
		public static void Scroll(float amount) => Input.scroll = amount;
		public static Vector3 Acceleration { get => Input.accel; set => Input.accel = value; }
		// Sets the touches seen from the next frame on; after each frame Began/Moved become Stationary and
		// Ended/Canceled ones are removed.
		public static void SetTouches(params Touch[] touches) { Input.touchList.Clear(); Input.touchList.AddRange(touches); }
		public static Touch MakeTouch(int fingerId, Vector2 position, TouchPhase phase, Vector2 deltaPosition = default) =>
			new Touch { fingerId = fingerId, position = position, rawPosition = position, phase = phase, deltaPosition = deltaPosition, tapCount = 1, deltaTime = Time.deltaTime };
	}
}
