// Stand-in for UnityEngine.Resources. The loader comes with the data; until then nothing is found but the
// prefabs the host registers under a Resources path.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public static class Resources {
		static Dictionary<string, Object> registered = new Dictionary<string, Object>();

		/// <summary>Host side: an object (a prefab) that data can name by this Resources path.</summary>
		public static void Register(string path, Object obj) { registered[path] = obj; }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type) {
			Object obj;
			return registered.TryGetValue(path, out obj) && type.IsInstanceOfType(obj) ? obj : null;
		}
		public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		public static Object[] LoadAll(string path, Type type) {
			return registered.Where(p => (p.Key == path || p.Key.StartsWith(path.TrimEnd('/') + "/")) && type.IsInstanceOfType(p.Value))
				.Select(p => p.Value).ToArray();
		}
	}
}
