// Stand-in for the Unity engine: the scene, the frame loop that runs the scripts, time, input and level loading.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

	/// <summary>
	/// The engine's part that the host drives: the objects in the scene and one call a frame.
	/// </summary>
	public static class Engine {
		public static readonly List<GameObject> objects = new List<GameObject>();

		/// <summary>
		/// Builds a level by name into the empty scene; set by the host, since scenes are not assets here.
		/// </summary>
		public static Action<string> loader;

		internal static string levelAsked;

		/// <summary>
		/// Takes an object out of the scene as an asset, as a prefab is: only its clones run.
		/// </summary>
		public static GameObject Prefab(GameObject go) {
			objects.Remove(go);
			return go;
		}

		public static void Load(string level) {
			objects.Clear();
			Application.loadedLevelName = level;
			loader(level);
		}

		/// <summary>
		/// Runs Start once, then Update and OnGUI, on every enabled MonoBehaviour of the active objects
		/// in the scene; those created during the frame run from the next one.
		/// </summary>
		public static void Frame(float deltaTime) {
			Time.deltaTime = deltaTime;
			List<MonoBehaviour> scripts = new List<MonoBehaviour>();
			foreach (GameObject go in objects) {
				foreach (Component c in go.components) {
					if (c is MonoBehaviour m) scripts.Add(m);
				}
			}
			foreach (MonoBehaviour m in scripts) {
				if (Runs(m) && !m.started) {
					m.started = true;
					Call(m, "Start");
				}
			}
			foreach (MonoBehaviour m in scripts) {
				if (Runs(m)) Call(m, "Update");
			}
			foreach (MonoBehaviour m in scripts) {
				if (Runs(m)) Call(m, "OnGUI");
			}
			Input.down.Clear();
			GUI.clicked = null;
			if (levelAsked != null) {
				string level = levelAsked;
				levelAsked = null;
				Load(level);
			}
		}

		static bool Runs(MonoBehaviour m) => m.enabled && m.gameObject.activeSelf && objects.Contains(m.gameObject);

		static void Call(MonoBehaviour m, string method) {
			m.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(m, null);
		}
	}

	public static class Application {
		public static string loadedLevelName { get; internal set; }

		/// <summary>
		/// Ends the current scene at the end of this frame and loads the level named.
		/// </summary>
		public static void LoadLevel(string name) {
			Engine.levelAsked = name;
		}
	}

	public static class Time {
		public static float deltaTime { get; internal set; }
	}

	public static class Screen {
		public static int width => 1280;
		public static int height => 720;
	}

	public static class SystemInfo {
		public static bool supportsImageEffects => true;
	}

	public static class Input {
		internal static readonly HashSet<string> down = new HashSet<string>();

		/// <summary>
		/// Presses a virtual button for the next frame.
		/// </summary>
		public static void Press(string button) {
			down.Add(button);
		}

		public static bool GetButtonDown(string buttonName) => down.Contains(buttonName);

		public static float GetAxis(string axisName) => down.Contains(axisName) ? 1 : 0;

		public static bool anyKeyDown => down.Count > 0;
	}
}
