// Stand-in for Unity's player loop: the objects of the running scenes, the lifecycle calls, coroutines,
// delayed destroys, instantiating copies and scene loading. The host drives it through EngineHost.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	internal static class Engine {
		internal static List<GameObject> objects = new List<GameObject>();
		internal static List<Coroutine> coroutines = new List<Coroutine>();
		static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();
		internal static GameObject prefabHolder;
		internal static int holding;
		internal static object pendingLevel;

		internal static void Register(GameObject go) { objects.Add(go); }
		internal static IEnumerable<GameObject> SceneObjects() { return objects.Where(go => !go.destroyed).ToList(); }
		internal static bool IsPrefabHolder(GameObject go) { return ReferenceEquals(go, prefabHolder); }

		// ---- reflection -------------------------------------------------------------------------
		const BindingFlags Instance = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		/// <summary>The named method, the overload taking the value's type first, else one without parameters.</summary>
		internal static MethodInfo FindMessage(Type type, string name, object value) {
			string key = type.FullName + "." + name + ":" + (value == null ? "" : value.GetType().FullName);
			MethodInfo found;
			if (methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && found == null; t = t.BaseType) {
				var candidates = t.GetMethods(Instance | BindingFlags.DeclaredOnly).Where(m => m.Name == name).ToList();
				found = candidates.FirstOrDefault(m => m.GetParameters().Length == 1 &&
					(value == null ? !m.GetParameters()[0].ParameterType.IsValueType : m.GetParameters()[0].ParameterType.IsInstanceOfType(value)))
					?? candidates.FirstOrDefault(m => m.GetParameters().Length == 0);
			}
			methods[key] = found;
			return found;
		}

		internal static object Invoke(object target, MethodInfo method, object[] args) {
			if (method == null) return null;
			try {
				return method.Invoke(target, args);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException);
			} catch (Exception e) {
				Debug.LogException(e);
			}
			return null;
		}

		static void Call(Behaviour b, string name) {
			if (b is MonoBehaviour) Invoke(b, FindMessage(b.GetType(), name, null), null);
		}

		// ---- lifecycle --------------------------------------------------------------------------
		internal static void ComponentAdded(Component c) {
			if (holding == 0 && c is Behaviour && c.gameObject.activeInHierarchy) Wake((Behaviour)c);
		}

		static void Wake(Behaviour b) {
			if (!b.awoken) {
				b.awoken = true;
				Call(b, "Awake");
			}
			if (b.enabled && !b.onEnableCalled && !b.destroyed && b.gameObject.activeInHierarchy) CallEnable(b);
		}
		internal static void CallEnable(Behaviour b) {
			b.onEnableCalled = true;
			Call(b, "OnEnable");
		}
		internal static void CallDisable(Behaviour b) {
			if (!b.onEnableCalled) return;
			b.onEnableCalled = false;
			Call(b, "OnDisable");
		}

		static IEnumerable<GameObject> Tree(GameObject go) {
			yield return go;
			foreach (Transform child in go.transform.children.ToList()) {
				foreach (GameObject g in Tree(child.gameObject)) yield return g;
			}
		}

		internal static void ActiveChanged(GameObject go, bool active) {
			if (holding > 0) return;
			foreach (GameObject g in Tree(go)) {
				if (g.destroyed || g.activeInHierarchy != active) continue;
				foreach (Behaviour b in g.components.OfType<Behaviour>().ToList()) {
					if (active) Wake(b);
					else {
						CallDisable(b);
						StopCoroutines(b as MonoBehaviour, c => true);
					}
				}
			}
		}

		/// <summary>Wakes every active object of a tree: Awake and OnEnable, object by object.</summary>
		internal static void WakeTree(GameObject go) {
			foreach (GameObject g in Tree(go)) {
				if (!g.activeInHierarchy) continue;
				foreach (Behaviour b in g.components.OfType<Behaviour>().ToList()) Wake(b);
			}
		}

		// ---- destroy ----------------------------------------------------------------------------
		internal static void ScheduleDestroy(Object obj, float at) { destroys.Add(new KeyValuePair<Object, float>(obj, at)); }

		internal static void DestroyNow(Object obj) {
			if (ReferenceEquals(obj, null) || obj.destroyed) return;
			var go = obj as GameObject;
			if (go != null) {
				foreach (GameObject g in Tree(go).Reverse()) {
					foreach (Component c in g.components.ToList()) DestroyComponent(c);
					g.destroyed = true;
				}
				if (go.transform.parentTransform != null) go.transform.parentTransform.children.Remove(go.transform);
				objects.RemoveAll(o => o.destroyed);
			} else if (obj is Component) {
				var c = (Component)obj;
				DestroyComponent(c);
				c.gameObject.components.Remove(c);
			} else {
				obj.destroyed = true;
			}
		}

		static void DestroyComponent(Component c) {
			var b = c as Behaviour;
			if (b != null) {
				CallDisable(b);
				if (b.awoken) Call(b, "OnDestroy");
				StopCoroutines(b as MonoBehaviour, co => true);
			}
			c.destroyed = true;
		}

		// ---- coroutines -------------------------------------------------------------------------
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string methodName) {
			if (routine == null) return null;
			if (!owner.gameObject.activeInHierarchy) {
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			var co = new Coroutine { owner = owner, routine = routine, methodName = methodName };
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which) {
			if (owner == null && ReferenceEquals(owner, null)) return;
			foreach (Coroutine co in coroutines.Where(c => ReferenceEquals(c.owner, owner) && which(c)).ToList()) {
				co.done = true;
				coroutines.Remove(co);
			}
		}

		static void Advance(Coroutine co) {
			co.waitingFor = null;
			co.waitUntil = -1f;
			co.waitFrame = -1;
			co.waitRequest = null;
			bool more;
			try {
				more = co.routine.MoveNext();
			} catch (Exception e) {
				Debug.LogException(e);
				more = false;
			}
			if (!more || co.done) {
				co.done = true;
				coroutines.Remove(co);
				return;
			}
			object current = co.routine.Current;
			if (current is WaitForSeconds) co.waitUntil = Time.time + ((WaitForSeconds)current).seconds;
			else if (current is Coroutine) co.waitingFor = (Coroutine)current;
			else if (current is IEnumerator) co.waitingFor = StartCoroutine(co.owner, (IEnumerator)current, null);
			else if (current is WWW) co.waitRequest = (WWW)current;
			else co.waitFrame = Time.frameCount;
			if (co.waitingFor == null && (current is Coroutine || current is IEnumerator)) co.waitFrame = Time.frameCount;
		}

		static bool Ready(Coroutine co) {
			if (co.waitingFor != null) return co.waitingFor.done;
			if (co.waitRequest != null) return co.waitRequest.isDone;
			if (co.waitUntil >= 0f) return Time.time >= co.waitUntil;
			return Time.frameCount > co.waitFrame;
		}

		static void RunCoroutines() {
			foreach (Coroutine co in coroutines.ToList()) {
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) {
					co.done = true;
					coroutines.Remove(co);
				} else if (Ready(co)) {
					Advance(co);
				}
			}
		}

		// ---- the frame --------------------------------------------------------------------------
		internal static void Frame() {
			DestroyDue();
			Time.Advance();
			List<Behaviour> live = objects.Where(go => !go.destroyed && go.activeInHierarchy)
				.SelectMany(go => go.components.OfType<Behaviour>()).ToList();
			foreach (Behaviour b in live) {
				if (!b.started && b.isActiveAndEnabled && !b.destroyed) {
					b.started = true;
					Call(b, "Start");
				}
			}
			if (Time.timeScale > 0f) {
				// FixedUpdate and the 2D physics step run exactly once per frame here whenever
				// timeScale is above zero, unlike Unity, which runs them zero or more times per
				// frame depending on how much time has built up against the fixed timestep.
				foreach (Behaviour b in live) if (b.isActiveAndEnabled && !b.destroyed && b.started) Call(b, "FixedUpdate");
				Physics2D.Step(live);
			}
			foreach (Behaviour b in live) if (b.isActiveAndEnabled && !b.destroyed && b.started) Call(b, "Update");
			RunCoroutines();
			foreach (Behaviour b in live) if (b.isActiveAndEnabled && !b.destroyed && b.started) Call(b, "LateUpdate");
			EndOfFrame();
		}

		static void EndOfFrame() {
			Input.EndFrame();
			DestroyDue();
			if (pendingLevel != null) {
				object level = pendingLevel;
				pendingLevel = null;
				LoadScene(level);
			}
		}

		static void DestroyDue() {
			foreach (var d in destroys.Where(d => d.Value <= Time.time).ToList()) {
				destroys.Remove(d);
				DestroyNow(d.Key);
			}
		}

		// ---- scenes -----------------------------------------------------------------------------
		internal static void LoadScene(object level) {
			EngineHost.SceneEntry scene = EngineHost.Find(level);
			if (scene == null) {
				Debug.LogError("Level '" + level + "' couldn't be loaded because it has not been added to the build settings.");
				return;
			}
			foreach (GameObject go in objects.Where(o => o.transform.parentTransform == null && !o.keepOnLoad && !IsPrefabHolder(o)).ToList()) {
				DestroyNow(go);
			}
			destroys.RemoveAll(d => d.Key.destroyed);
			Application.loadedLevelName = scene.name;
			Application.loadedLevel = scene.index;
			int first = objects.Count;
			holding++;
			try {
				scene.build();
			} catch (Exception e) {
				Debug.LogException(e);
			}
			List<GameObject> made = objects.Skip(first).ToList();
			Blanks.Fill(made);
			holding--;
			foreach (GameObject go in made.Where(o => o.transform.parentTransform == null && !o.destroyed)) WakeTree(go);
		}

		// ---- instantiate ------------------------------------------------------------------------
		internal static Object Clone(Object original, Vector3? position, Transform parent) {
			if (ReferenceEquals(original, null) || original.destroyed) throw new ArgumentException("The Object you want to instantiate is null.");
			if (original is ScriptableObject) {
				var copy = (ScriptableObject)ScriptableObject.CreateInstance(original.GetType());
				CopyFields(original, copy, new Dictionary<Object, Object>());
				copy.name = original.name + "(Clone)";
				return copy;
			}
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<Object, Object>();
			holding++;
			GameObject clone = CloneTree(source, map);
			foreach (var pair in map.ToList()) {
				if (pair.Key is Component) CopyFields(pair.Key, pair.Value, map);
			}
			clone.name = source.name + "(Clone)";
			if (parent != null) clone.transform.SetParent(parent, false);
			if (position.HasValue) clone.transform.position = position.Value;
			else if (parent == null) clone.transform.localPosition = source.transform.position;
			holding--;
			if (holding == 0 && clone.activeInHierarchy) WakeTree(clone);
			return original is GameObject ? (Object)clone : map[original];
		}

		static GameObject CloneTree(GameObject source, Dictionary<Object, Object> map) {
			GameObject copy = source.transform is RectTransform ? GameObject.WithRect(source.name) : new GameObject(source.name);
			copy.tag = source.tag;
			copy.layer = source.layer;
			copy.activeSelfFlag = source.activeSelfFlag;
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (Component c in source.components.Skip(1)) {
				if (c.destroyed) continue;
				var cc = (Component)Activator.CreateInstance(c.GetType());
				if (c is Behaviour) ((Behaviour)cc).enabled = ((Behaviour)c).enabled;
				copy.Attach(cc);
				map[c] = cc;
			}
			foreach (Transform child in source.transform.children) {
				if (child.destroyed) continue;
				GameObject cc = CloneTree(child.gameObject, map);
				cc.transform.parentTransform = copy.transform;
				copy.transform.children.Add(cc.transform);
			}
			return copy;
		}

		/// <summary>Serialized fields: public or [SerializeField], not [NonSerialized], over the class and its bases.</summary>
		internal static IEnumerable<FieldInfo> SerializedFields(Type type) {
			for (Type t = type; t != null && t != typeof(Object); t = t.BaseType) {
				foreach (FieldInfo f in t.GetFields(Instance | BindingFlags.DeclaredOnly)) {
					if (f.IsInitOnly || f.IsNotSerialized || typeof(Delegate).IsAssignableFrom(f.FieldType)) continue;
					if (f.IsPublic || f.IsDefined(typeof(SerializeField), true)) yield return f;
				}
			}
		}

		static void CopyFields(object from, object to, Dictionary<Object, Object> map) {
			foreach (FieldInfo f in SerializedFields(from.GetType())) f.SetValue(to, CopyValue(f.GetValue(from), map));
		}

		static object CopyValue(object value, Dictionary<Object, Object> map) {
			// A null reference field stays null in the copy here, whereas Unity's serializer,
			// which Instantiate goes through, gives a null array, List or [Serializable] class
			// field an empty or default value in the clone.
			if (value == null || value is string || value.GetType().IsPrimitive || value.GetType().IsEnum) return value;
			var obj = value as Object;
			if (obj != null) {
				Object mapped;
				return map.TryGetValue(obj, out mapped) ? mapped : obj;
			}
			var array = value as Array;
			if (array != null) {
				Array copy = Array.CreateInstance(array.GetType().GetElementType(), array.Length);
				for (int i = 0; i < array.Length; i++) copy.SetValue(CopyValue(array.GetValue(i), map), i);
				return copy;
			}
			var list = value as IList;
			if (list != null && value.GetType().IsGenericType) {
				var copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(CopyValue(item, map));
				return copy;
			}
			if (!value.GetType().IsValueType && value.GetType().IsSerializable) {
				object copy = Activator.CreateInstance(value.GetType(), true);
				CopyFields(value, copy, map);
				return copy;
			}
			return value;
		}

		// ---- reset ------------------------------------------------------------------------------
		internal static void Reset() {
			foreach (GameObject go in objects.Where(o => o.transform.parentTransform == null).ToList()) DestroyNow(go);
			objects.Clear();
			coroutines.Clear();
			destroys.Clear();
			pendingLevel = null;
			holding = 0;
			prefabHolder = null;
		}
	}
}
