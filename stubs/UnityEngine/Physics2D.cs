// Stand-in for Unity's 2D physics: a body's velocity moves its object each frame (scaled time); enabled
// colliders that overlap (taken as boxes) send trigger or collision messages to both objects.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	public sealed class Rigidbody2D : Component {
		public Vector2 velocity;
		public float angularVelocity;
	}

	public class Collider2D : Behaviour {
		public bool isTrigger;
		public Vector2 offset;
		internal virtual Vector2 Extent { get { return Vector2.zero; } }

		public Bounds bounds { get { Rect b = Box; return new Bounds(b.center, new Vector3(b.width, b.height, 0f)); } }

		internal Rect Box {
			get {
				Vector3 s = transform.lossyScale;
				Vector2 p = (Vector2)transform.position + new Vector2(offset.x * s.x, offset.y * s.y);
				Vector2 e = new Vector2(Extent.x * Math.Abs(s.x), Extent.y * Math.Abs(s.y));
				return new Rect(p.x - e.x, p.y - e.y, 2 * e.x, 2 * e.y);
			}
		}
		internal bool Overlaps(Collider2D other) {
			Rect a = Box, b = other.Box;
			return a.x < b.x + b.width && b.x < a.x + a.width && a.y < b.y + b.height && b.y < a.y + a.height;
		}
	}
	public sealed class BoxCollider2D : Collider2D {
		public Vector2 size = Vector2.one;
		internal override Vector2 Extent { get { return size / 2f; } }
	}
	public sealed class CircleCollider2D : Collider2D {
		public float radius = 0.5f;
		/// <summary>
		/// The circle is tested as its bounding square, so two circles can touch at their corners
		/// here where Unity's circle test finds no contact.
		/// </summary>
		internal override Vector2 Extent { get { return new Vector2(radius, radius); } }
	}

	public struct Bounds {
		public Vector3 center, size;
		public Bounds(Vector3 center, Vector3 size) { this.center = center; this.size = size; }
	}

	public class Collision2D {
		public Collider2D collider;
		public Rigidbody2D rigidbody;
		/// <summary>The incoming body's object, or the collider's when it has no body, as in Unity.</summary>
		public GameObject gameObject { get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; } }
		public Transform transform { get { return gameObject.transform; } }
	}

	public static class Physics2D {
		static HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();

		internal static void Step(List<Behaviour> live) {
			foreach (GameObject go in Engine.SceneObjects().Where(o => o.activeInHierarchy)) {
				Rigidbody2D rb = go.GetComponent<Rigidbody2D>();
				// Only velocity moves the object and angularVelocity never turns it, unlike Unity,
				// which applies both.
				if (rb != null) go.transform.position += (Vector3)(rb.velocity * Time.deltaTime);
			}
			List<Collider2D> colliders = live.OfType<Collider2D>().Where(c => c.isActiveAndEnabled && !c.destroyed).ToList();
			var now = new HashSet<Tuple<Collider2D, Collider2D>>();
			for (int i = 0; i < colliders.Count; i++) {
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider2D a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || (Body(a) == null && Body(b) == null) || !a.Overlaps(b)) continue;
					var pair = Tuple.Create(a, b);
					now.Add(pair);
					bool entered = !touching.Contains(pair);
					if (a.isTrigger || b.isTrigger) {
						string message = entered ? "OnTriggerEnter2D" : "OnTriggerStay2D";
						Send(a, message, b);
						Send(b, message, a);
					} else if (entered) {
						Send(a, "OnCollisionEnter2D", new Collision2D { collider = b, rigidbody = Body(b) });
						Send(b, "OnCollisionEnter2D", new Collision2D { collider = a, rigidbody = Body(a) });
					}
				}
			}
			foreach (var pair in touching.Where(p => !now.Contains(p) && (p.Item1.isTrigger || p.Item2.isTrigger))) {
				if (!pair.Item1.destroyed) Send(pair.Item1, "OnTriggerExit2D", pair.Item2);
				if (!pair.Item2.destroyed) Send(pair.Item2, "OnTriggerExit2D", pair.Item1);
			}
			touching = now;
		}

		static Rigidbody2D Body(Collider2D c) { return c.GetComponentInParent<Rigidbody2D>(); }

		static void Send(Collider2D to, string message, object arg) {
			if (to.gameObject.activeInHierarchy) to.gameObject.Deliver(message, arg);
		}
	}
}
