// Stand-in for UnityEngine.Resources: loads the game's data from Resources/ in the output folder. NAME.json is a
// ScriptableObject (of the type asked for, or of the class its "m_Script" key names) with its serialized
// fields; NAME.txt a TextAsset; NAME.png a Texture2D or Sprite, sliced into square cells by LoadAll<Sprite>.
// Every path loads to the same object each time. The host may register prefabs under a path.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine {
	public static class Resources {
		static Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		static string Root { get { return Path.Combine(AppContext.BaseDirectory, "Resources"); } }
		// A reset destroys the registered prefabs: assets that named them load afresh.

		/// <summary>Host side: an object (a prefab) that data can name by this Resources path.</summary>
		public static void Register(string path, Object obj) { loaded[path] = obj; }

		internal static void Reset() { loaded.Clear(); }

		public static Object Load(string path) { return Load(path, typeof(Object)); }
		public static T Load<T>(string path) where T : Object { return (T)Load(path, typeof(T)); }
		public static Object Load(string path, Type type) {
			path = path.TrimEnd('/');
			Object obj;
			if (loaded.TryGetValue(path, out obj) && type.IsInstanceOfType(obj)) return obj;
			if (type == typeof(Sprite)) {
				Texture2D texture = Load<Texture2D>(path);
				// The sprite covers the whole texture with its pivot at the bottom-left corner,
				// while in Unity a sprite's rect and pivot come from its import settings.
				return texture == null ? null : Cached(path + "#sprite", () => Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.zero));
			}
			string file = new[] { ".json", ".txt", ".png" }.Select(e => Path.Combine(Root, path + e)).FirstOrDefault(File.Exists);
			if (file == null) return null;
			obj = Cached(path, () => Read(file, type));
			return type.IsInstanceOfType(obj) ? obj : null;
		}

		public static T[] LoadAll<T>(string path) where T : Object { return LoadAll(path, typeof(T)).Cast<T>().ToArray(); }
		public static Object[] LoadAll(string path) { return LoadAll(path, typeof(Object)); }
		/// <summary>Everything in the folder and below it, or the cells of a sliced sprite sheet.</summary>
		public static Object[] LoadAll(string path, Type type) {
			path = path.TrimEnd('/');
			if (type == typeof(Sprite) && File.Exists(Path.Combine(Root, path + ".png"))) {
				Texture2D texture = Load<Texture2D>(path);
				// Cells are squares as tall as the sheet, laid out from left to right, so a 96x32
				// sheet gives 3 sprites. Unity slices a sheet by its import settings instead.
				int cells = Math.Max(1, texture.width / Math.Max(1, texture.height));
				return Enumerable.Range(0, cells).Select(i => Cached(path + "#" + i, () => {
					Sprite cell = Sprite.Create(texture, new Rect(i * texture.height, 0, texture.height, texture.height), Vector2.zero);
					cell.name = texture.name + "_" + i;
					return cell;
				})).ToArray();
			}
			string dir = Path.Combine(Root, path);
			var found = new List<Object>();
			if (Directory.Exists(dir)) {
				foreach (string file in Directory.GetFiles(dir, "*", SearchOption.AllDirectories).OrderBy(f => f, StringComparer.Ordinal)) {
					string relative = Path.GetRelativePath(Root, file).Replace('\\', '/');
					Object obj = Load(relative.Substring(0, relative.Length - Path.GetExtension(relative).Length), type);
					if (obj != null) found.Add(obj);
				}
			}
			found.AddRange(loaded.Where(p => p.Key.StartsWith(path + "/") && type.IsInstanceOfType(p.Value) && !(p.Value is ScriptableObject)).Select(p => p.Value));
			return found.Distinct().ToArray();
		}

		static Object Cached(string key, Func<Object> make) {
			Object obj;
			if (!loaded.TryGetValue(key, out obj)) loaded[key] = obj = make();
			return obj;
		}

		static Object Read(string file, Type type) {
			string name = Path.GetFileNameWithoutExtension(file);
			Object obj;
			if (file.EndsWith(".txt")) {
				obj = new TextAsset(File.ReadAllText(file));
			} else if (file.EndsWith(".png")) {
				byte[] png = File.ReadAllBytes(file);
				obj = new Texture2D(BigEndian(png, 16), BigEndian(png, 20));
			} else {
				using (JsonDocument doc = JsonDocument.Parse(File.ReadAllText(file))) {
					JsonElement json = doc.RootElement;
					JsonElement script;
					Type made = json.TryGetProperty("m_Script", out script) ? FindType(script.GetString()) : type;
					if (made == null || made.IsAbstract || !typeof(ScriptableObject).IsAssignableFrom(made)) return null;
					obj = ScriptableObject.CreateInstance(made);
					Fill(obj, json);
				}
			}
			obj.name = name;
			return obj;
		}

		static int BigEndian(byte[] b, int at) { return (b[at] << 24) | (b[at + 1] << 16) | (b[at + 2] << 8) | b[at + 3]; }

		static Type FindType(string name) {
			return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
		}

		static void Fill(object target, JsonElement json) {
			foreach (FieldInfo f in Engine.SerializedFields(target.GetType())) {
				JsonElement value;
				if (json.TryGetProperty(f.Name, out value)) f.SetValue(target, Convert(value, f.FieldType));
				else if (f.FieldType == typeof(string) && f.GetValue(target) == null) f.SetValue(target, "");
			}
		}

		static object Convert(JsonElement v, Type type) {
			if (v.ValueKind == JsonValueKind.Null) return null;
			if (type == typeof(string)) return v.ValueKind == JsonValueKind.String ? v.GetString() : v.GetRawText();
			if (type.IsEnum) return v.ValueKind == JsonValueKind.String ? Enum.Parse(type, v.GetString()) : Enum.ToObject(type, v.GetInt32());
			if (type == typeof(bool)) return v.GetBoolean();
			if (type.IsPrimitive) return System.Convert.ChangeType(v.GetDouble(), type);
			if (type == typeof(Color)) return new Color(Num(v, "r"), Num(v, "g"), Num(v, "b"), v.TryGetProperty("a", out _) ? Num(v, "a") : 1f);
			if (type == typeof(Vector3)) return new Vector3(Num(v, "x"), Num(v, "y"), Num(v, "z"));
			if (type == typeof(Vector2)) return new Vector2(Num(v, "x"), Num(v, "y"));
			if (typeof(Object).IsAssignableFrom(type)) return Load(v.GetString(), type == typeof(GameObject) ? typeof(GameObject) : type);
			if (type.IsArray) {
				Type element = type.GetElementType();
				JsonElement[] items = v.EnumerateArray().ToArray();
				Array array = Array.CreateInstance(element, items.Length);
				for (int i = 0; i < items.Length; i++) array.SetValue(Convert(items[i], element), i);
				return array;
			}
			if (typeof(IList).IsAssignableFrom(type) && type.IsGenericType) {
				var list = (IList)Activator.CreateInstance(type);
				foreach (JsonElement item in v.EnumerateArray()) list.Add(Convert(item, type.GetGenericArguments()[0]));
				return list;
			}
			object instance = Activator.CreateInstance(type, true);
			Fill(instance, v);
			return instance;
		}

		static float Num(JsonElement v, string key) {
			JsonElement n;
			return v.TryGetProperty(key, out n) ? n.GetSingle() : 0f;
		}
	}
}
