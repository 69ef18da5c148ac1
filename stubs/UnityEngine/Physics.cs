// Stand-in for Unity's 2D physics types: no simulation; the host reports contacts and moves bodies.
using System;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode2D { Impulse }

	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float gravityScale = 1;

		// Mass 1: the force is added to the velocity.
		public void AddForce(Vector2 force, ForceMode2D mode)
		{
			velocity += force;
		}
	}

	// A box of size centred on its transform.
	public class Collider2D : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);
	}

	public class CircleCollider2D : Collider2D { }

	public struct ContactPoint2D
	{
		public Vector2 point, normal;

		public ContactPoint2D(Vector2 point, Vector2 normal)
		{
			this.point = point;
			this.normal = normal;
		}
	}

	public class Collision2D
	{
		public readonly GameObject gameObject;
		public readonly ContactPoint2D[] contacts;

		public Collision2D(GameObject other, ContactPoint2D[] contacts)
		{
			gameObject = other;
			this.contacts = contacts;
		}

		public Transform transform => gameObject.transform;
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
	}

	public static class Physics2D
	{
		// The nearest enabled collider of an active object that the ray meets; an origin inside a box hits it there.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction)
		{
			var hit = new RaycastHit2D();
			float best = float.MaxValue;
			foreach (var box in Engine.objects.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<Collider2D>()).Where(c => c.enabled)) {
				Vector2 centre = box.transform.position;
				float near = 0, far = float.MaxValue;
				if (Slab(origin.x, direction.x, centre.x, box.size.x / 2, ref near, ref far) && Slab(origin.y, direction.y, centre.y, box.size.y / 2, ref near, ref far) && near < best) {
					best = near;
					hit.collider = box;
					hit.point = origin + direction * near;
				}
			}
			return hit;
		}

		// Narrows the ray's span [near, far] to where it lies within the box along one axis.
		static bool Slab(float origin, float direction, float centre, float half, ref float near, ref float far)
		{
			if (direction == 0)
				return Math.Abs(origin - centre) <= half;
			float t1 = (centre - half - origin) / direction, t2 = (centre + half - origin) / direction;
			near = Math.Max(near, Math.Min(t1, t2));
			far = Math.Min(far, Math.Max(t1, t2));
			return near <= far;
		}
	}
}
