// Stand-in for the Unity engine (UnityEngine): bodies move by their velocity, colliders are
// axis-aligned boxes around their object, and overlaps send the trigger and collision messages.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody : Component
	{
		public Vector3 velocity;
	}

	public class Collider : Component
	{
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);

		/// <summary>
		/// Only a Rigidbody on the collider's own object counts. Unity also returns one found on a
		/// parent.
		/// </summary>
		public Rigidbody attachedRigidbody => GetComponent<Rigidbody>();

		internal bool Contains(Vector3 point)
		{
			for (int i = 0; i < 3; i++)
				if (Mathf.Abs(point[i] - transform.position[i]) * 2 >= size[i])
					return false;
			return true;
		}
	}

	public class Collision { }

	public struct RaycastHit
	{
		public Collider collider;
		public Transform transform;
		public Vector3 point;
		public float distance;
	}

	public static class Physics
	{
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders() => Object.FindObjectsOfType<Collider>().ToList();

		internal static void Step()
		{
			// Bodies only move by their velocity. Unity also applies gravity by default and pushes
			// overlapping solid bodies apart.
			foreach (var body in Object.FindObjectsOfType<Rigidbody>())
				body.transform.position += body.velocity * Time.deltaTime;
			var colliders = Colliders();
			var now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++)
				{
					Collider a = colliders[i], b = colliders[j];
					if (a.attachedRigidbody == null && b.attachedRigidbody == null || !Overlap(a, b))
						continue;
					now.Add((a, b));
					if (touching.Contains((a, b)) || touching.Contains((b, a)))
						continue;
					if (a.isTrigger || b.isTrigger)
					{
						Message(a, "OnTriggerEnter", b);
						Message(b, "OnTriggerEnter", a);
					}
					else
					{
						Message(a, "OnCollisionEnter", new Collision());
						Message(b, "OnCollisionEnter", new Collision());
					}
				}
			// No Stay messages and no OnCollisionExit are sent, and exits go only to trigger
			// pairs. Unity sends those too.
			foreach (var (a, b) in touching)
				if (!now.Contains((a, b)) && !now.Contains((b, a)) && (a.isTrigger || b.isTrigger) && colliders.Contains(a) && colliders.Contains(b))
				{
					Message(a, "OnTriggerExit", b);
					Message(b, "OnTriggerExit", a);
				}
			touching = now;
		}

		static bool Overlap(Collider a, Collider b)
		{
			for (int i = 0; i < 3; i++)
				if (Mathf.Abs(a.transform.position[i] - b.transform.position[i]) * 2 >= a.size[i] + b.size[i])
					return false;
			return true;
		}

		static void Message(Collider to, string message, object argument)
		{
			foreach (var behaviour in to.gameObject.components.OfType<MonoBehaviour>().ToList())
				Engine.Send(behaviour, message, argument);
		}

		// The nearest box on the ray; boxes that the ray starts in are ignored.
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance)
		{
			hit = default;
			var d = direction.normalized;
			foreach (var c in Colliders().Where(c => !c.Contains(origin)))
			{
				float near = 0, far = hit.collider == null ? maxDistance : hit.distance;
				for (int i = 0; i < 3 && near <= far; i++)
				{
					float low = c.transform.position[i] - c.size[i] / 2, high = low + c.size[i];
					if (Mathf.Abs(d[i]) < 1e-6f)
					{
						if (origin[i] < low || origin[i] > high)
							far = -1;
						continue;
					}
					float t1 = (low - origin[i]) / d[i], t2 = (high - origin[i]) / d[i];
					near = System.Math.Max(near, System.Math.Min(t1, t2));
					far = System.Math.Min(far, System.Math.Max(t1, t2));
				}
				if (near <= far)
					hit = new RaycastHit { collider = c, transform = c.transform, point = origin + d * near, distance = near };
			}
			return hit.collider != null;
		}
	}
}
