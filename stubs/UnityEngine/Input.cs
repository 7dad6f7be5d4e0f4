// Stand-in for UnityEngine.Input: buttons, keys, axes and touches that the host sets.
using System.Collections.Generic;

namespace UnityEngine {
	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }
	public enum KeyCode { None, Escape }

	public struct Touch {
		public int fingerId;
		public Vector2 position;
		public Vector2 deltaPosition;
		public TouchPhase phase;
	}

	public static class Input {
		static HashSet<string> down = new HashSet<string>();
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static List<Touch> touchList = new List<Touch>();
		public static bool simulateMouseWithTouches;

		/// <summary>Host side: the button or key counts as pressed down for the next frame.</summary>
		public static void Press(string name) { down.Add(name); }
		/// <summary>Host side: holds an axis at a value until changed.</summary>
		public static void SetAxis(string name, float value) { axes[name] = value; }
		/// <summary>Host side: a touch for the next frame.</summary>
		public static void AddTouch(Touch touch) { touchList.Add(touch); }

		public static bool GetButtonDown(string name) { return down.Contains(name); }
		public static bool GetKey(KeyCode key) { return down.Contains(key.ToString()); }
		public static float GetAxisRaw(string name) { float v; return axes.TryGetValue(name, out v) ? v : 0f; }
		public static int touchCount { get { return touchList.Count; } }
		public static Touch GetTouch(int index) { return touchList[index]; }

		internal static void EndFrame() {
			down.Clear();
			touchList.Clear();
		}
		internal static void Reset() {
			EndFrame();
			axes.Clear();
		}
	}
}
