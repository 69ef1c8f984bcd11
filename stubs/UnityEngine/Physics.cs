// A plain stand-in for the Unity engine's 2D physics: bodies that move under gravity and forces, circle
// colliders, and OnCollisionEnter2D when two bodies' colliders start to overlap. Nothing bounces or blocks.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public enum ForceMode2D { Force, Impulse }

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public float mass = 1;
		public float gravityScale = 1;
		internal Vector2 force;

		/// <summary>A force acts over the next physics step; an impulse changes velocity at once.</summary>
		public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) {
			if (mode == ForceMode2D.Impulse) {
				velocity += force * (1 / mass);
			} else {
				this.force += force;
			}
		}
	}

	public class Collider2D : Component {
		/// <summary>The body on its own object or on the nearest parent.</summary>
		public Rigidbody2D attachedRigidbody => GetComponentInParent<Rigidbody2D>();
	}

	public class CircleCollider2D : Collider2D {
		public float radius = 0.5f;

		internal bool Touches(Vector2 point, float otherRadius) => ((Vector2)transform.position - point).magnitude <= radius + otherRadius;
	}

	public class Collision2D {
		/// <summary>The other collider's body's object.</summary>
		public GameObject gameObject { get; internal set; }
	}

	public static class Physics2D {
		public static Vector2 gravity = new Vector2(0, -9.81f);
		private static HashSet<(CircleCollider2D, CircleCollider2D)> contacts = new HashSet<(CircleCollider2D, CircleCollider2D)>();

		public static Collider2D[] OverlapCircleAll(Vector2 point, float radius) =>
			Object.FindObjectsOfType<CircleCollider2D>().Where(c => c.Touches(point, radius)).ToArray();

		internal static void Step(float deltaTime) {
			foreach (var body in Object.FindObjectsOfType<Rigidbody2D>()) {
				body.velocity += gravity * (body.gravityScale * deltaTime) + body.force * (deltaTime / body.mass);
				body.force = Vector2.zero;
				body.transform.position += (Vector3)(body.velocity * deltaTime);
			}
			var colliders = Object.FindObjectsOfType<CircleCollider2D>();
			var bodies = colliders.Select(c => c.attachedRigidbody).ToArray();
			var touching = new HashSet<(CircleCollider2D, CircleCollider2D)>();
			for (int i = 0; i < colliders.Length; i++) {
				for (int j = i + 1; j < colliders.Length; j++) {
					var (a, b) = (colliders[i], colliders[j]);
					if (bodies[i] != bodies[j] && a.Touches(b.transform.position, b.radius)) {
						touching.Add((a, b));
					}
				}
			}
			foreach (var (a, b) in touching.Except(contacts).ToList()) {
				Enter(a, b);
				Enter(b, a);
			}
			contacts = touching;
		}

		private static void Enter(Collider2D collider, Collider2D other) {
			var collision = new Collision2D { gameObject = (other.attachedRigidbody ?? (Component)other).gameObject };
			foreach (var behaviour in collider.gameObject.components.OfType<MonoBehaviour>().ToList()) {
				behaviour.Send("OnCollisionEnter2D", collision);
			}
		}
	}
}
