// Part of the engine stand-in: what Unity's serialized scenes give every object, here made on load. Each
// still-empty serialized reference to a GameObject or Component gets a blank child object named after the
// field; null strings, arrays and lists become empty ones.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	internal static class Blanks {
		internal static void Fill(List<GameObject> made) {
			var queue = new Queue<KeyValuePair<Component, int>>();
			foreach (GameObject go in made) {
				foreach (Component c in go.components) queue.Enqueue(new KeyValuePair<Component, int>(c, 0));
			}
			while (queue.Count > 0) {
				var item = queue.Dequeue();
				Component c = item.Key;
				if (c.GetType().Assembly == typeof(Blanks).Assembly || item.Value > 3) continue;
				foreach (FieldInfo f in Engine.SerializedFields(c.GetType())) {
					if (f.GetValue(c) != null && !(f.GetValue(c) is Object && !(Object)f.GetValue(c))) continue;
					Type type = f.FieldType;
					if (type == typeof(GameObject) || (typeof(Component).IsAssignableFrom(type) && !type.IsAbstract)) {
						GameObject blank = c.transform is RectTransform ? GameObject.WithRect(f.Name) : new GameObject(f.Name);
						blank.transform.SetParent(c.transform, false);
						Component added = type == typeof(GameObject) ? null : blank.AddComponent(type);
						f.SetValue(c, (object)added ?? blank);
						foreach (Component bc in blank.components) queue.Enqueue(new KeyValuePair<Component, int>(bc, item.Value + 1));
					} else if (type == typeof(string)) {
						f.SetValue(c, "");
					} else if (type.IsArray) {
						f.SetValue(c, Array.CreateInstance(type.GetElementType(), 0));
					} else if (typeof(IList).IsAssignableFrom(type) && type.IsGenericType) {
						f.SetValue(c, Activator.CreateInstance(type));
					}
				}
			}
		}
	}
}
