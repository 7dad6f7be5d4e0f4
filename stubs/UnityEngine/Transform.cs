// Stand-in for UnityEngine.Transform and RectTransform: the hierarchy, sibling order, and local and world
// position (no rotation or scale applied to positions).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public class Transform : Component, IEnumerable {
		[NonSerialized] internal Transform parentTransform;
		[NonSerialized] internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		internal void CopyFrom(Transform other) {
			parentTransform = other.parentTransform;
			children = other.children;
			localPosition = other.localPosition;
			localRotation = other.localRotation;
			localScale = other.localScale;
			if (parentTransform != null) parentTransform.children[parentTransform.children.IndexOf(other)] = this;
			foreach (Transform child in children) child.parentTransform = this;
		}

		public Transform parent {
			get { return parentTransform; }
			set { SetParent(value, true); }
		}
		public Transform root { get { return parentTransform == null ? this : parentTransform.root; } }
		public int childCount { get { return children.Count; } }

		public void SetParent(Transform newParent) { SetParent(newParent, true); }
		public void SetParent(Transform newParent, bool worldPositionStays) {
			if (ReferenceEquals(newParent, parentTransform)) return;
			bool was = gameObject.activeInHierarchy;
			Vector3 world = position;
			if (parentTransform != null) parentTransform.children.Remove(this);
			parentTransform = newParent;
			if (newParent != null) newParent.children.Add(this);
			if (worldPositionStays) position = world;
			bool now = gameObject.activeInHierarchy;
			if (was != now) Engine.ActiveChanged(gameObject, now);
		}

		public Vector3 position {
			get { return parentTransform == null ? localPosition : parentTransform.position + localPosition; }
			set { localPosition = parentTransform == null ? value : value - parentTransform.position; }
		}
		/// <summary>
		/// Parents' rotations are not combined in, unlike Unity, where rotation is the world
		/// rotation.
		/// </summary>
		public Quaternion rotation { get { return localRotation; } set { localRotation = value; } }
		/// <summary>
		/// This is just localScale, unlike Unity, which multiplies in every parent's scale, so a
		/// child of a parent scaled by 2 reports 1 here.
		/// </summary>
		public Vector3 lossyScale { get { return localScale; } }

		public Transform GetChild(int index) { return children[index]; }
		public int GetSiblingIndex() { return parentTransform == null ? 0 : parentTransform.children.IndexOf(this); }
		public void SetSiblingIndex(int index) {
			if (parentTransform == null) return;
			parentTransform.children.Remove(this);
			parentTransform.children.Insert(Math.Min(Math.Max(index, 0), parentTransform.children.Count), this);
		}

		/// <summary>Finds a child by name, or a descendant by a path such as "Boundaries/Top".</summary>
		public Transform Find(string path) {
			Transform t = this;
			foreach (string part in path.Split('/')) {
				t = t.children.FirstOrDefault(c => c.name == part && !c.destroyed);
				if (t == null) return null;
			}
			return t;
		}
		public Transform FindChild(string path) { return Find(path); }
		public void SetAsLastSibling() { SetSiblingIndex(int.MaxValue); }

		public IEnumerator GetEnumerator() { return children.ToList().GetEnumerator(); }
	}

	public sealed class RectTransform : Transform {
		public Vector2 anchorMin = new Vector2(0.5f, 0.5f);
		public Vector2 anchorMax = new Vector2(0.5f, 0.5f);
		public Vector2 pivot = new Vector2(0.5f, 0.5f);
		public Vector2 sizeDelta = new Vector2(100f, 100f);

		public Vector2 anchoredPosition {
			get { return new Vector2(localPosition.x, localPosition.y); }
			set { localPosition = new Vector3(value.x, value.y, localPosition.z); }
		}
		/// <summary>
		/// The size is sizeDelta alone, so stretched anchors add nothing, unlike Unity, which adds
		/// the anchors' share of the parent's size.
		/// </summary>
		public Rect rect { get { return new Rect(-sizeDelta.x * pivot.x, -sizeDelta.y * pivot.y, sizeDelta.x, sizeDelta.y); } }
	}
}
