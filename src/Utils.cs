using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;

public static class Utils {

	/// <summary>
	/// True when a and b are at most distance apart.
	/// </summary>
	public static bool CheckDistance(Vector3 a, Vector3 b, float distance) {
		return Vector3.Distance(a, b) <= distance;
	}

	/// <summary>
	/// Puts the object at its parent's origin.
	/// </summary>
	public static void SetZeroPosition(GameObject obj) {
		obj.transform.localPosition = Vector3.zero;
	}

	/// <summary>
	/// Waits in real time, so it ends also while time is paused.
	/// </summary>
	public static IEnumerator WaitForRealSeconds(float time) {
		float end = Time.realtimeSinceStartup + time;
		while(Time.realtimeSinceStartup < end) {
			yield return null;
		}
	}

	/// <summary>
	/// Scales to scale over the given number of frames; 0 scales at once.
	/// </summary>
	public static IEnumerator ScaleUIObject(RectTransform rt, Vector3 scale, int frames) {
		Vector3 start = rt.localScale;
		for(int i = 1; i < frames; i++) {
			rt.localScale = Vector3.Lerp(start, scale, i / (float)frames);
			yield return null;
		}
		rt.localScale = scale;
	}

	/// <summary>
	/// Slides to position over the given number of frames; 0 moves at once.
	/// </summary>
	public static IEnumerator AnimateUI(RectTransform rt, Vector2 position, int frames) {
		Vector2 start = rt.anchoredPosition;
		for(int i = 1; i < frames; i++) {
			rt.anchoredPosition = Vector2.Lerp(start, position, i / (float)frames);
			yield return null;
		}
		rt.anchoredPosition = position;
	}

	/// <summary>
	/// The text's lines, trimmed, without blank ones.
	/// </summary>
	public static string[] GetScript(TextAsset script) {
		List<string> lines = new List<string>();
		foreach(string line in script.text.Split('\n')) {
			if(line.Trim().Length > 0) {
				lines.Add(line.Trim());
			}
		}
		return lines.ToArray();
	}

	/// <summary>
	/// Every object below parent, at any depth, with the tag.
	/// </summary>
	public static List<GameObject> FindGameObjectsByTag(Transform parent, string tag) {
		List<GameObject> found = new List<GameObject>();
		foreach(Transform child in parent) {
			if(child.gameObject.tag == tag) {
				found.Add(child.gameObject);
			}
			found.AddRange(FindGameObjectsByTag(child, tag));
		}
		return found;
	}

	/// <summary>
	/// The mean position of the objects.
	/// </summary>
	public static Vector3 GetCenter(List<GameObject> objects) {
		Vector3 sum = Vector3.zero;
		foreach(GameObject obj in objects) {
			sum += obj.transform.position;
		}
		return objects.Count > 0 ? sum / objects.Count : sum;
	}

	/// <summary>
	/// Rises from min at level 1 to max at maxLevel and beyond.
	/// </summary>
	public static int ScaleUp(int level, int maxLevel, int min, int max) {
		return Mathf.RoundToInt(Mathf.Lerp(min, max, levelFraction(level, maxLevel)));
	}

	/// <summary>
	/// Falls from max at level 1 to min at maxLevel and beyond.
	/// </summary>
	public static int ScaleDown(int level, int maxLevel, int min, int max) {
		return Mathf.RoundToInt(Mathf.Lerp(max, min, levelFraction(level, maxLevel)));
	}

	private static float levelFraction(int level, int maxLevel) {
		if(maxLevel <= 1) {
			return 1f;
		}
		return Mathf.Clamp01((level - 1) / (float)(maxLevel - 1));
	}
}
