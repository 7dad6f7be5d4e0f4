// Stands in for SimpleJSON: JSON.Parse over System.Text.Json, with the node members the game reads.
using System.Text.Json;

namespace SimpleJSON {
	public static class JSON {
		/// <summary>Blank text gives null; malformed text throws.</summary>
		public static JSONNode Parse(string text) {
			if (string.IsNullOrWhiteSpace(text)) {
				return null;
			}
			using (JsonDocument document = JsonDocument.Parse(text)) {
				return new JSONNode(document.RootElement.Clone());
			}
		}
	}

	/// <summary>A JSON value; a missing key or index gives an empty node (Count 0, no value).</summary>
	public class JSONNode {
		private readonly JsonElement element;

		internal JSONNode(JsonElement element) {
			this.element = element;
		}

		public JSONNode this[string key] {
			get {
				JsonElement child;
				if (element.ValueKind == JsonValueKind.Object && element.TryGetProperty(key, out child)) {
					return new JSONNode(child);
				}
				return new JSONNode(default(JsonElement));
			}
		}

		public JSONNode this[int index] {
			get {
				if (element.ValueKind == JsonValueKind.Array && index >= 0 && index < element.GetArrayLength()) {
					return new JSONNode(element[index]);
				}
				return new JSONNode(default(JsonElement));
			}
		}

		public int Count {
			get {
				if (element.ValueKind == JsonValueKind.Array) {
					return element.GetArrayLength();
				}
				int count = 0;
				if (element.ValueKind == JsonValueKind.Object) {
					foreach (JsonProperty property in element.EnumerateObject()) {
						count++;
					}
				}
				return count;
			}
		}

		public JSONNode AsObject {
			get { return element.ValueKind == JsonValueKind.Object ? this : null; }
		}

		/// <summary>A string's text, or a number's or literal's JSON text; null when missing.</summary>
		public string Value {
			get {
				switch (element.ValueKind) {
					case JsonValueKind.Undefined: return null;
					case JsonValueKind.String: return element.GetString();
					case JsonValueKind.Object:
					case JsonValueKind.Array: return string.Empty;
					default: return element.GetRawText();
				}
			}
		}

		public static implicit operator string(JSONNode node) {
			return node == null ? null : node.Value;
		}
	}
}
