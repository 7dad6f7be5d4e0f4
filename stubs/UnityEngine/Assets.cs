// Stand-ins for Unity's assets and plain components: textures, sprites, text assets, materials, audio,
// renderers, particles, the camera and the animator (parameters stored; events the host attaches).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine {
	public class Texture : Object {
		public int width, height;
	}
	public enum TextureFormat { RGB24, RGBA32 }
	public sealed class Texture2D : Texture {
		public Texture2D(int width, int height) { this.width = width; this.height = height; }
		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) {}
	}
	public sealed class Sprite : Object {
		public Texture2D texture;
		public Rect rect;
		public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot) {
			return new Sprite { texture = texture, rect = rect, name = texture == null ? "" : texture.name };
		}
	}
	public sealed class TextAsset : Object {
		public TextAsset() {}
		public TextAsset(string text) { this.text = text; }
		public string text;
	}
	public sealed class Material : Object {
		public Color color = Color.white;
	}
	public sealed class AudioClip : Object {}

	public class AudioSource : Behaviour {
		public AudioClip clip;
		[NonSerialized] bool playing;
		public bool isPlaying { get { return playing; } }
		public void Play() { playing = clip != null; }
		public void Stop() { playing = false; }
		public void Pause() { playing = false; }
		public void PlayOneShot(AudioClip clip) {}
	}

	public class Renderer : Component {
		public bool enabled = true;
		public Material material = new Material();
		public int sortingOrder;
		public string sortingLayerName = "Default";
	}
	public sealed class SpriteRenderer : Renderer {
		public Sprite sprite;
		public Color color = Color.white;
	}

	public sealed class ParticleSystem : Component {
		[NonSerialized] bool playing;
		public bool isPlaying { get { return playing; } }
		public bool enableEmission = true;
		public void Play() { playing = true; }
		public void Stop() { playing = false; }
	}

	public sealed class Camera : Behaviour {
		public static Camera main {
			get {
				GameObject go = GameObject.FindGameObjectWithTag("MainCamera");
				return go == null ? null : go.GetComponent<Camera>();
			}
		}
		public float orthographicSize = 5f;
		public float aspect { get { return (float)Screen.width / Screen.height; } }
		public int pixelWidth { get { return Screen.width; } }
	}

	/// <summary>Stores its parameters. An animation event that the host attaches to a parameter sends its
	/// message to the animator's object a delay after the parameter turns true, as a clip's event does.</summary>
	public class Animator : Behaviour {
		[NonSerialized] Dictionary<string, object> parameters = new Dictionary<string, object>();
		public List<AnimationEvent> events = new List<AnimationEvent>();
		public float speed = 1f;

		public void SetBool(string name, bool value) {
			bool was = GetBool(name);
			parameters[name] = value;
			if (value && !was) Fire(name);
		}
		public bool GetBool(string name) { object v; return parameters.TryGetValue(name, out v) && v is bool && (bool)v; }
		public void SetFloat(string name, float value) { parameters[name] = value; }
		public float GetFloat(string name) { object v; return parameters.TryGetValue(name, out v) && v is float ? (float)v : 0f; }
		public void SetInteger(string name, int value) { parameters[name] = value; }
		public void Play(string stateName) { Fire(stateName); }

		void Fire(string name) {
			foreach (AnimationEvent e in events) {
				if (e.parameter == name && gameObject.activeInHierarchy) Engine.StartCoroutine(Runner(), Send(e), null);
			}
		}
		MonoBehaviour Runner() {
			MonoBehaviour runner = GetComponent<AnimationEventRunner>();
			return runner != null ? runner : gameObject.AddComponent<AnimationEventRunner>();
		}
		IEnumerator Send(AnimationEvent e) {
			yield return new WaitForSeconds(e.delay);
			if (e.parameter.Length > 0 && parameters.ContainsKey(e.parameter) && parameters[e.parameter] is bool && !(bool)parameters[e.parameter] && !e.always) yield break;
			gameObject.SendMessage(e.functionName, e.argument, SendMessageOptions.DontRequireReceiver);
		}
	}
	/// <summary>Runs an animator's pending events.</summary>
	public sealed class AnimationEventRunner : MonoBehaviour {}

	[Serializable]
	public class AnimationEvent {
		public string parameter, functionName;
		public float delay;
		/// <summary>What the function is called with (the event's int/enum, float, string or object parameter); none if null.</summary>
		public object argument;
		/// <summary>Sent even when the parameter was turned off again before the delay.</summary>
		public bool always = true;
	}
}
