// Stand-in for the Unity engine, not the engine itself: bodies that move by their velocity, collider
// shapes that can be tested for overlap, and the layer-ignore table. No physics simulation.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {

	public class Rigidbody2D : Component {
		public Vector2 velocity;
		public bool isKinematic;

		/// <summary>
		/// One physics step of a body of mass 1.
		/// </summary>
		public void AddForce (Vector2 force) {
			velocity += force * 0.02f;
		}
	}

	/// <summary>
	/// A collider of no other kind is a point at its object's position.
	/// </summary>
	public class Collider2D : Behaviour {
		internal virtual Vector2 halfSize => new Vector2 (0, 0);
		internal virtual float radius => 0;

		/// <summary>
		/// Distance between the two shapes, each a box of halfSize rounded by radius; 0 or less
		/// when they overlap.
		/// </summary>
		internal float Gap (Vector2 point, Vector2 half, float round) {
			Vector2 centre = transform.position;
			float dx = Math.Max (0, Math.Abs (centre.x - point.x) - halfSize.x - half.x);
			float dy = Math.Max (0, Math.Abs (centre.y - point.y) - halfSize.y - half.y);
			return (float)Math.Sqrt (dx * dx + dy * dy) - radius - round;
		}

		public bool IsTouching (Collider2D other) {
			return Gap (other.transform.position, other.halfSize, other.radius) <= 0;
		}
	}

	public class BoxCollider2D : Collider2D {
		public Vector2 size = new Vector2 (1, 1);
		internal override Vector2 halfSize => size * 0.5f;
	}

	public class CircleCollider2D : Collider2D {
		internal override float radius => 0.5f;
	}

	public class EdgeCollider2D : Collider2D {
	}

	public class PlatformEffector2D : Behaviour {
	}

	public static class Physics2D {
		internal static HashSet<(int, int)> ignored = new HashSet<(int, int)> ();

		public static void IgnoreLayerCollision (int layer1, int layer2) {
			ignored.Add ((Math.Min (layer1, layer2), Math.Max (layer1, layer2)));
		}

		public static bool GetIgnoreLayerCollision (int layer1, int layer2) {
			return ignored.Contains ((Math.Min (layer1, layer2), Math.Max (layer1, layer2)));
		}

		/// <summary>
		/// The first enabled collider on an active object of a layer in the mask that comes within
		/// radius of the point.
		/// </summary>
		public static Collider2D OverlapCircle (Vector2 point, float radius, int layerMask) {
			return Engine.objects.Where (go => go.activeInHierarchy && (layerMask & (1 << go.layer)) != 0)
				.SelectMany (go => go.GetComponents<Collider2D> ())
				.FirstOrDefault (c => c.enabled && c.Gap (point, new Vector2 (0, 0), radius) <= 0);
		}
	}
}
