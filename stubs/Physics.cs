// Engine stand-in (UnityEngine): plain physics. Colliders are spheres of their radius around the
// object; triggers, OverlapSphere and Linecast use them. No dynamics: a Rigidbody keeps its values.
using System.Collections.Generic;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }
	public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		public float radius = 0.5f;
		public Vector3 center;
		internal Vector3 WorldCenter { get { return transform.position + center; } }
	}
	public class CapsuleCollider : Collider { public float height = 2f; }
	public class SphereCollider : Collider { }

	public class CharacterController : Collider
	{
		public float height = 2f;
		public bool isGrounded;
		/// <summary>
		/// The motion is applied whole, with no blocking or step handling, and the result is always
		/// None, whereas Unity stops at colliders and reports Sides, Above or Below. isGrounded is
		/// never set here.
		/// </summary>
		public CollisionFlags Move(Vector3 motion)
		{
			if (!enabled) return CollisionFlags.None;
			transform.position = transform.position + motion;
			return CollisionFlags.None;
		}
	}

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public float drag;
		public float mass = 1f;
		public bool isKinematic;
		public bool useGravity = true;
		public void AddForce(Vector3 force, ForceMode mode)
		{
			// Force is treated like Acceleration, as force times fixedDeltaTime with no division
			// by mass, whereas Unity's Force mode divides by mass.
			if (!isKinematic) velocity = velocity + (mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? force / (mode == ForceMode.Impulse ? mass : 1f) : force * Time.fixedDeltaTime);
		}
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
	}

	public static class Physics
	{
		static List<Collider> Enabled()
		{
			List<Collider> r = new List<Collider>();
			foreach (GameObject go in Engine.Live())
			{
				if (!go.activeInHierarchy) continue;
				foreach (Component c in go.components) if (c is Collider && ((Collider)c).enabled && !c.destroyed) r.Add((Collider)c);
			}
			return r;
		}

		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			List<Collider> r = new List<Collider>();
			foreach (Collider c in Enabled()) if (Vector3.Distance(c.WorldCenter, position) <= radius + c.radius) r.Add(c);
			return r.ToArray();
		}

		// A segment that starts inside a collider does not hit it, as in Unity.
		public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo)
		{
			hitInfo = new RaycastHit();
			Vector3 d = end - start;
			float len = d.magnitude, best = float.MaxValue;
			if (len < 1e-6f) return false;
			Vector3 dir = d / len;
			foreach (Collider c in Enabled())
			{
				Vector3 m = start - c.WorldCenter;
				float b = Vector3.Dot(m, dir), cc = Vector3.Dot(m, m) - c.radius * c.radius;
				if (cc <= 0) continue;
				float disc = b * b - cc;
				if (disc < 0) continue;
				float t = -b - Mathf.Sqrt(disc);
				if (t < 0 || t > len || t >= best) continue;
				best = t;
				hitInfo.collider = c; hitInfo.distance = t; hitInfo.point = start + dir * t;
			}
			return hitInfo.collider != null;
		}

		// Runs after each fixed step: pairs of objects whose spheres overlap, one of them a trigger.
		internal static void Triggers()
		{
			List<Collider> all = Enabled();
			List<Collider[]> overlapping = new List<Collider[]>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || !(a.isTrigger || b.isTrigger)) continue;
					if (Vector3.Distance(a.WorldCenter, b.WorldCenter) <= a.radius + b.radius) overlapping.Add(new Collider[] { a, b });
				}
			}
			Engine.UpdateTriggers(overlapping);
		}
	}
}
