// Stand-in for UnityEngine.UI: graphics, text, buttons, toggles, input fields, the canvas and UnityEvents.
using System;
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI {
	public class Graphic : Behaviour {
		public Color color = Color.white;
	}

	public class Image : Graphic {
		public Sprite sprite;
	}

	public class Text : Graphic {
		[SerializeField] string m_Text = "";
		public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
	}

	public class Selectable : Behaviour {
		public bool interactable = true;
	}

	public class Button : Selectable, IPointerClickHandler {
		[Serializable] public class ButtonClickedEvent : UnityEvent {}
		public ButtonClickedEvent onClick = new ButtonClickedEvent();
		public void OnPointerClick(PointerEventData eventData) {
			if (isActiveAndEnabled && interactable) onClick.Invoke();
		}
	}

	public class Toggle : Selectable, IPointerClickHandler {
		[Serializable] public class ToggleEvent : UnityEvent<bool> {}
		public ToggleEvent onValueChanged = new ToggleEvent();
		[SerializeField] bool m_IsOn;
		public bool isOn {
			get { return m_IsOn; }
			set {
				if (m_IsOn == value) return;
				m_IsOn = value;
				onValueChanged.Invoke(value);
			}
		}
		public void OnPointerClick(PointerEventData eventData) {
			if (isActiveAndEnabled && interactable) isOn = !isOn;
		}
	}

	public class InputField : Selectable {
		[SerializeField] string m_Text = "";
		public string text { get { return m_Text; } set { m_Text = value ?? ""; } }
	}
}

namespace UnityEngine {
	public sealed class Canvas : Behaviour {
		public float scaleFactor = 1f;
	}

	public static class RectTransformUtility {
		/// <summary>Mirrors the children's positions (and, with keepPositioning false, pivots) across the axis.</summary>
		public static void FlipLayoutOnAxis(RectTransform rect, int axis, bool keepPositioning, bool recursive) {
			if (rect == null) return;
			foreach (Transform child in rect) {
				var childRect = child as RectTransform;
				if (childRect == null) continue;
				if (recursive) FlipLayoutOnAxis(childRect, axis, false, true);
				Vector2 p = childRect.anchoredPosition;
				if (axis == 0) p.x = -p.x; else p.y = -p.y;
				childRect.anchoredPosition = p;
				Vector2 min = childRect.anchorMin, max = childRect.anchorMax;
				if (axis == 0) { childRect.anchorMin = new Vector2(1f - max.x, min.y); childRect.anchorMax = new Vector2(1f - min.x, max.y); }
				else { childRect.anchorMin = new Vector2(min.x, 1f - max.y); childRect.anchorMax = new Vector2(max.x, 1f - min.y); }
			}
			if (!keepPositioning) {
				Vector2 pivot = rect.pivot;
				if (axis == 0) pivot.x = 1f - pivot.x; else pivot.y = 1f - pivot.y;
				rect.pivot = pivot;
			}
		}
	}
}

namespace UnityEngine.Events {
	[Serializable]
	public class UnityEvent {
		[NonSerialized] List<Action> listeners = new List<Action>();
		public void AddListener(Action call) { listeners.Add(call); }
		public void Invoke() {
			foreach (Action a in listeners.ToArray()) {
				try { a(); } catch (Exception e) { Debug.LogException(e); }
			}
		}
	}

	[Serializable]
	public class UnityEvent<T0> {
		[NonSerialized] List<Action<T0>> listeners = new List<Action<T0>>();
		public void AddListener(Action<T0> call) { listeners.Add(call); }
		public void Invoke(T0 arg) {
			foreach (Action<T0> a in listeners.ToArray()) {
				try { a(arg); } catch (Exception e) { Debug.LogException(e); }
			}
		}
	}
}
