// Stand-in for UnityEngine.GameObject: active state, tags, components, messages and lookups by tag.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public sealed class GameObject : Object {
		[NonSerialized] internal List<Component> components = new List<Component>();
		[NonSerialized] internal bool activeSelfFlag = true;
		[NonSerialized] internal bool keepOnLoad;
		/// <summary>
		/// Any string is taken as a tag in this stub, unlike Unity, where assigning a tag that is
		/// not defined in the tag manager throws.
		/// </summary>
		public string tag = "Untagged";
		public int layer;

		public GameObject() : this("New Game Object") {}
		public GameObject(string name, params Type[] types) {
			this.name = name;
			var t = new Transform();
			Attach(t);
			Engine.Register(this);
			foreach (Type type in types) AddComponent(type);
		}
		/// <summary>Makes an object whose transform is a RectTransform, as UI objects have.</summary>
		internal static GameObject WithRect(string name) {
			var go = new GameObject(name, Type.EmptyTypes, true);
			return go;
		}
		GameObject(string name, Type[] types, bool rect) {
			this.name = name;
			Attach(new RectTransform());
			Engine.Register(this);
		}

		internal void Attach(Component c) {
			c.gameObject = this;
			components.Add(c);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return activeSelfFlag; } }
		public bool activeInHierarchy {
			get {
				if (destroyed || !activeSelfFlag || Engine.IsPrefabHolder(this)) return false;
				Transform p = transform.parent;
				return p == null || p.gameObject.activeInHierarchy;
			}
		}

		public void SetActive(bool value) {
			if (activeSelfFlag == value || destroyed) return;
			bool was = activeInHierarchy;
			activeSelfFlag = value;
			bool now = activeInHierarchy;
			if (was != now) Engine.ActiveChanged(this, now);
		}

		public bool CompareTag(string t) { return tag == t; }

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type) {
			foreach (RequireComponent req in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				foreach (Type need in new[] { req.m_Type0, req.m_Type1, req.m_Type2 }) {
					if (need != null && GetComponent(need) == null) AddComponent(need);
				}
			}
			if (typeof(Transform).IsAssignableFrom(type)) {
				if (type == typeof(RectTransform) && !(transform is RectTransform)) {
					var rt = new RectTransform();
					rt.gameObject = this;
					rt.CopyFrom(transform);
					components[0] = rt;
					return rt;
				}
				return transform;
			}
			var c = (Component)Activator.CreateInstance(type);
			if (c is UI.Graphic || c is UI.Selectable || c is Canvas) AddComponent(typeof(RectTransform));
			Attach(c);
			Engine.ComponentAdded(c);
			return c;
		}

		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public Component GetComponent(Type type) {
			return components.FirstOrDefault(c => type.IsInstanceOfType(c) && !c.destroyed);
		}
		public T[] GetComponents<T>() { return components.Where(c => c is T && !c.destroyed).Cast<T>().ToArray(); }

		public T GetComponentInChildren<T>() { return GetComponentInChildren<T>(false); }
		public T GetComponentInChildren<T>(bool includeInactive) {
			return GetComponentsInChildren<T>(includeInactive).FirstOrDefault();
		}
		public T[] GetComponentsInChildren<T>() { return GetComponentsInChildren<T>(false); }
		public T[] GetComponentsInChildren<T>(bool includeInactive) {
			var list = new List<T>();
			Collect(this, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, bool includeInactive, List<T> list) {
			if (!includeInactive && !go.activeInHierarchy) return;
			list.AddRange(go.GetComponents<T>());
			foreach (Transform child in go.transform.children.ToList()) Collect(child.gameObject, includeInactive, list);
		}
		/// <summary>
		/// This stub walks up through inactive parents as well, while Unity's GetComponentInParent
		/// without includeInactive returns only components on active objects.
		/// </summary>
		public T GetComponentInParent<T>() {
			for (Transform t = transform; t != null; t = t.parent) {
				T found = t.gameObject.GetComponent<T>();
				if (found != null) return found;
			}
			return default(T);
		}
		public T[] GetComponentsInParent<T>() {
			var list = new List<T>();
			for (Transform t = transform; t != null; t = t.parent) list.AddRange(t.gameObject.GetComponents<T>());
			return list.ToArray();
		}

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, object value) { SendMessage(methodName, value, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options) {
			bool received = activeInHierarchy && Deliver(methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
			}
		}
		public void BroadcastMessage(string methodName) { BroadcastMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, object parameter) { BroadcastMessage(methodName, parameter, SendMessageOptions.RequireReceiver); }
		public void BroadcastMessage(string methodName, SendMessageOptions options) { BroadcastMessage(methodName, null, options); }
		public void BroadcastMessage(string methodName, object parameter, SendMessageOptions options) {
			bool received = Broadcast(this, methodName, parameter);
			if (!received && options == SendMessageOptions.RequireReceiver) {
				Debug.LogError("BroadcastMessage " + methodName + " has no receiver!");
			}
		}
		static bool Broadcast(GameObject go, string methodName, object parameter) {
			if (!go.activeInHierarchy) return false;
			bool received = go.Deliver(methodName, parameter);
			foreach (Transform child in go.transform.children.ToList()) {
				received |= Broadcast(child.gameObject, methodName, parameter);
			}
			return received;
		}

		/// <summary>Calls the named method on every MonoBehaviour here, picking the overload that fits the value.</summary>
		internal bool Deliver(string methodName, object value) {
			bool received = false;
			foreach (Component c in components.ToList()) {
				if (!(c is MonoBehaviour) || c.destroyed) continue;
				MethodInfo method = Engine.FindMessage(c.GetType(), methodName, value);
				if (method == null) continue;
				received = true;
				Engine.Invoke(c, method, method.GetParameters().Length == 0 ? null : new[] { value });
			}
			return received;
		}

		public static GameObject FindGameObjectWithTag(string tag) { return FindGameObjectsWithTag(tag).FirstOrDefault(); }
		/// <summary>
		/// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) {
			return Engine.SceneObjects().Where(go => go.tag == tag && go.activeInHierarchy).ToArray();
		}
		/// <summary>
		/// Only the object's own name is matched here, so a path such as "Parent/Child" finds
		/// nothing, while Unity's GameObject.Find treats slashes as a hierarchy path.
		/// </summary>
		public static GameObject Find(string name) {
			return Engine.SceneObjects().FirstOrDefault(go => go.name == name && go.activeInHierarchy);
		}
	}
}
