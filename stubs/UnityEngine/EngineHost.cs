// The host's handle on the engine stand-in (no Unity API has it): the console player and the tests register
// scenes and prefabs, load the first scene, run frames, set input and reset everything.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class EngineHost {
		internal class SceneEntry {
			internal string name;
			internal int index;
			internal Action build;
		}
		static List<SceneEntry> scenes = new List<SceneEntry>();

		/// <summary>Raised by Reset, so the other stand-ins can drop their state.</summary>
		public static event Action OnReset;

		/// <summary>Registers a scene builder under its name and build index; it runs on each load.</summary>
		public static void RegisterScene(string name, int index, Action build) {
			scenes.RemoveAll(s => s.name == name || s.index == index);
			scenes.Add(new SceneEntry { name = name, index = index, build = build });
		}
		internal static SceneEntry Find(object level) {
			return level is int ? scenes.FirstOrDefault(s => s.index == (int)level) : scenes.FirstOrDefault(s => s.name == (string)level);
		}

		/// <summary>Loads a scene now, as the player does with the first scene.</summary>
		public static void LoadScene(object level) { Engine.LoadScene(level); }

		/// <summary>A prefab: an object under the inactive holder, never woken, kept across loads.</summary>
		public static GameObject Prefab(string name, params Type[] components) {
			if (Engine.prefabHolder == null) {
				Engine.prefabHolder = new GameObject("Prefabs");
				Engine.prefabHolder.keepOnLoad = true;
			}
			var go = new GameObject(name);
			go.transform.SetParent(Engine.prefabHolder.transform, false);
			foreach (Type t in components) go.AddComponent(t);
			return go;
		}

		/// <summary>Makes a UI object (with a RectTransform) under a parent.</summary>
		public static GameObject UI(string name, Transform parent, params Type[] components) {
			GameObject go = GameObject.WithRect(name);
			if (parent != null) go.transform.SetParent(parent, false);
			foreach (Type t in components) go.AddComponent(t);
			return go;
		}

		public static void Frames(int count) {
			for (int i = 0; i < count; i++) Engine.Frame();
		}
		/// <summary>Runs frames until the simulated clock has gone on by the given unscaled seconds.</summary>
		public static void Wait(float seconds) {
			float end = Time.realtimeSinceStartup + seconds;
			while (Time.realtimeSinceStartup < end - 0.0001f) Engine.Frame();
		}

		public static IEnumerable<GameObject> Objects { get { return Engine.SceneObjects().Where(go => go.activeInHierarchy); } }

		/// <summary>Finds an object of the running scenes by its hierarchy path, e.g. "Canvas/Start/startButton";
		/// "name#2" is the third of the active siblings with that name.</summary>
		public static GameObject Find(string path, bool includeInactive = false) {
			IEnumerable<Transform> level = Engine.SceneObjects().Where(go => go.transform.parent == null && !Engine.IsPrefabHolder(go)).Select(go => go.transform);
			Transform found = null;
			foreach (string part in path.Split('/')) {
				string[] named = part.Split('#');
				int index = named.Length > 1 ? int.Parse(named[1]) : 0;
				found = level.Where(t => t.name == named[0] && (includeInactive || t.gameObject.activeInHierarchy)).Skip(index).FirstOrDefault();
				if (found == null) return null;
				level = found.children;
			}
			return found.gameObject;
		}

		/// <summary>Destroys everything and sets time, input and the other stand-ins back to their start.</summary>
		public static void Reset() {
			Engine.Reset();
			Time.Reset();
			Input.Reset();
			Application.loadedLevelName = null;
			Application.loadedLevel = -1;
			PlayerPrefs.Reload();
			Resources.Reset();
			if (OnReset != null) OnReset();
		}
	}
}
