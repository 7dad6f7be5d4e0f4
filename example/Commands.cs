using System;
using System.Globalization;
using System.Linq;
using System.Text;
using Soomla.Store;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Example {
	/// <summary>The console player's commands: what Unity's player does with a person's input.</summary>
	public static class Commands {
		/// <summary>
		/// Shown for an unknown command or a sign-in word other than refuse or accept; other bad
		/// arguments throw from their parsing instead.
		/// </summary>
		public const string Help = "commands: frames N | wait SECONDS | press NAME | hold AXIS VALUE | touch began|moved|ended [DY] | "
			+ "click PATH | pointer down|up PATH | type PATH TEXT | sign-in refuse|accept | screen | quit";

		/// <summary>Runs one command line and gives back what it prints.</summary>
		public static string Run(string line) {
			// At most two parts: the command and the rest whole, so the TEXT of type keeps its
			// inner spaces.
			string[] words = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
			// A blank line does nothing and prints nothing.
			if (words.Length == 0) return "";
			string rest = words.Length > 1 ? words[1].Trim() : "";
			switch (words[0]) {
			case "frames":
				EngineHost.Frames(int.Parse(rest));
				return "";
			case "wait":
				// Invariant culture, so "0.5" reads the same under any locale; frames takes a
				// whole number only.
				EngineHost.Wait(float.Parse(rest, CultureInfo.InvariantCulture));
				return "";
			case "press":
				Input.Press(rest);
				// A frame runs at once so scripts see the press.
				EngineHost.Frames(1);
				return "";
			case "hold":
				string[] axis = rest.Split(' ');
				// No frame runs here, unlike press and touch.
				Input.SetAxis(axis[0], float.Parse(axis[1], CultureInfo.InvariantCulture));
				return "";
			case "touch":
				string[] touch = rest.Split(' ');
				float dy = touch.Length > 1 ? float.Parse(touch[1], CultureInfo.InvariantCulture) : 0f;
				// Phase names match in any case, so began and Began both work; an unknown name
				// throws.
				var phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), touch[0], true);
				// The touch sits at the screen's centre moved by DY, with DY as its delta: touch
				// moved 40 on a 1280×720 screen lands at (640, 400) with delta (0, 40).
				Input.AddTouch(new Touch { phase = phase, deltaPosition = new Vector2(0f, dy), position = new Vector2(UnityEngine.Screen.width / 2f, UnityEngine.Screen.height / 2f + dy) });
				EngineHost.Frames(1);
				return "";
			case "click":
				return Click(rest);
			case "pointer":
				string[] pointer = rest.Split(new[] { ' ' }, 2);
				// Any word but down sends pointer-up.
				return Pointer(pointer[0] == "down", pointer[1]);
			case "type":
				int space = rest.IndexOf(' ');
				GameObject field = EngineHost.Find(space < 0 ? rest : rest.Substring(0, space));
				if (field == null || field.GetComponent<InputField>() == null) return "no input field at " + rest;
				// A path with no text after it empties the field; the path itself cannot hold a
				// space.
				field.GetComponent<InputField>().text = space < 0 ? "" : rest.Substring(space + 1);
				return "";
			case "sign-in":
				if (rest != "refuse" && rest != "accept") return Help;
				// Read at the next sign-in; the host's reset sets it back to false.
				GooglePlayGames.PlayGamesPlatform.RefuseSignIn = rest == "refuse";
				return "";
			case "screen":
				return Screen();
			default:
				return Help;
			}
		}

		/// <summary>Clicks the active object at the path: its Button, Toggle or pointer-click handlers.</summary>
		public static string Click(string path) {
			GameObject target = EngineHost.Find(path);
			if (target == null) return "nothing active at " + path;
			var handlers = target.GetComponents<IPointerClickHandler>();
			if (handlers.Length == 0) return "nothing to click at " + path;
			// Every click handler on the object is called, each with its own event data naming the
			// object as the one pressed.
			foreach (IPointerClickHandler handler in handlers) handler.OnPointerClick(new PointerEventData { pointerPress = target });
			return "";
		}

		public static string Pointer(bool down, string path) {
			GameObject target = EngineHost.Find(path);
			if (target == null) return "nothing active at " + path;
			var data = new PointerEventData { pointerPress = target };
			// All handlers of one call share this event data.
			if (down) foreach (IPointerDownHandler h in target.GetComponents<IPointerDownHandler>()) h.OnPointerDown(data);
			else foreach (IPointerUpHandler h in target.GetComponents<IPointerUpHandler>()) h.OnPointerUp(data);
			return "";
		}

		/// <summary>The active UI with its texts, then the state of the game.</summary>
		public static string Screen() {
			var sb = new StringBuilder();
			// Only parentless objects with a RectTransform are walked, so other roots and
			// everything under them are left out.
			foreach (GameObject root in EngineHost.Objects.Where(go => go.transform.parent == null && go.transform is RectTransform)) {
				Print(root.transform, root.name, sb);
			}
			sb.Append("scene: ").Append(Application.loadedLevelName);
			// A time scale of 0 counts as paused.
			sb.Append(" | paused: ").Append(Time.timeScale == 0f);
			sb.Append(" | in game: ").Append(GameManager.InGame);
			// Without a StatsManager instance the two counts are left out.
			if (StatsManager.instance != null) {
				sb.Append(" | distance: ").Append(StatsManager.instance.DistanceTraveled);
				sb.Append(" | takedowns: ").Append(StatsManager.instance.TakeDownCount);
			}
			// The balance is asked for only once the store has initialized.
			if (SoomlaStore.Initialized) sb.Append(" | greenbacks: ").Append(StoreInventory.GetItemBalance("currency_greenbacks"));
			return sb.ToString();
		}

		static void Print(Transform t, string path, StringBuilder sb) {
			// What is inactive, or slid off the screen, is not seen.
			Vector3 at = t.position;
			// Positions are read as offsets from the screen centre: on a 1280-wide screen, an x
			// beyond 640 either way is off. An object that fails this hides its whole subtree.
			if (!t.gameObject.activeInHierarchy || Math.Abs(at.x) > UnityEngine.Screen.width / 2 || Math.Abs(at.y) > UnityEngine.Screen.height / 2) return;
			var text = t.GetComponent<Text>();
			var input = t.GetComponent<InputField>();
			// Buttons and Toggles get their own marks, so [click] is kept for other click
			// handlers.
			bool control = t.GetComponent<Button>() != null || t.GetComponent<Toggle>() != null;
			string marks = (t.GetComponent<Button>() != null ? " [button" + (t.GetComponent<Button>().interactable ? "]" : ", off]") : "")
				+ (t.GetComponent<Toggle>() != null ? (t.GetComponent<Toggle>().isOn ? " [on]" : " [off]") : "")
				+ (!control && t.GetComponent<IPointerClickHandler>() != null ? " [click]" : "")
				+ (t.GetComponent<IPointerDownHandler>() != null ? " [pointer]" : "")
				+ (text != null && text.enabled && text.text.Length > 0 ? " \"" + text.text + "\"" : "")
				+ (input != null ? " [input \"" + input.text + "\"]" : "");
			// An object with nothing to show prints no line, but its children are still walked.
			if (marks.Length > 0) sb.Append(path).Append(marks).AppendLine();
			var seen = new System.Collections.Generic.Dictionary<string, int>();
			foreach (Transform child in t) {
				// Inactive children are skipped before numbering, so the # counts active siblings
				// only.
				if (!child.gameObject.activeInHierarchy) continue;
				int index;
				// Same-named siblings are told apart by order: three named item print as item,
				// item#1 and item#2.
				seen[child.name] = index = seen.TryGetValue(child.name, out index) ? index + 1 : 0;
				Print(child, path + "/" + child.name + (index > 0 ? "#" + index : ""), sb);
			}
		}
	}
}
