// Plain stand-in of the Unity engine: 2D physics on axis-aligned boxes, and the camera.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Rigidbody2D : Component
	{
		public Vector2 velocity;
		public float mass = 1;
		public bool isKinematic;
		/// <summary>
		/// Changes the velocity at once by force / mass * Time.deltaTime, unlike Unity, which
		/// gathers forces and applies them at the next physics step.
		/// </summary>
		public void AddForce(Vector2 force) { velocity += force / mass * Time.deltaTime; }
	}

	// A box of the given size on its object's pose.
	public class Collider2D : Behaviour
	{
		public Vector2 size = new Vector2(1, 1);
		public bool isTrigger;

		internal Vector2 Center { get { return transform.position; } }
		// Half extents of the turned box's axis-aligned bounds.
		internal Vector2 Extents
		{
			get
			{
				Vector3 r = transform.rotation * Vector3.right, u = transform.rotation * Vector3.up;
				return new Vector2(Math.Abs(r.x) * size.x + Math.Abs(u.x) * size.y, Math.Abs(r.y) * size.x + Math.Abs(u.y) * size.y) / 2;
			}
		}
		internal Vector2 Overlap(Collider2D o)
		{
			Vector2 d = Center - o.Center, e = Extents + o.Extents;
			return new Vector2(e.x - Math.Abs(d.x), e.y - Math.Abs(d.y));
		}
	}

	public class AreaEffector2D : Behaviour
	{
		public float forceAngle;
		public float forceMagnitude;
	}

	public struct ContactPoint2D
	{
		public Vector2 normal;
	}

	public class Collision2D
	{
		public Collider2D collider;
		public ContactPoint2D[] contacts;
		public Transform transform { get { return collider.transform; } }
		public GameObject gameObject { get { return collider.gameObject; } }
	}

	public struct RaycastHit2D
	{
		public Collider2D collider;
		public Vector2 point;
		public float distance;
		public Transform transform { get { return collider == null ? null : collider.transform; } }
		public static implicit operator bool(RaycastHit2D hit) { return hit.collider != null; }
	}

	public static class Physics2D
	{
		public static Vector2 gravity = new Vector2(0, -9.81f);
		static readonly HashSet<Tuple<Collider2D, Collider2D>> touching = new HashSet<Tuple<Collider2D, Collider2D>>();

		internal static void Clear() { touching.Clear(); }

		static Collider2D[] Colliders()
		{
			return Engine.objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<Collider2D>()).Where(c => c.enabled).ToArray();
		}

		// Gravity and velocity move each body; overlaps then push bodies out or set off triggers.
		internal static void Step()
		{
			Collider2D[] colliders = Colliders();
			HashSet<Tuple<Collider2D, Collider2D>> now = new HashSet<Tuple<Collider2D, Collider2D>>();
			foreach (Rigidbody2D body in Engine.objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null).ToArray())
			{
				if (!body.isKinematic)
				{
					body.velocity += gravity * Time.deltaTime;
					body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
				}
				Collider2D own = body.GetComponent<Collider2D>();
				if (own == null || !own.enabled) continue;
				foreach (Collider2D other in colliders)
				{
					if (other.transform.root == own.transform.root) continue;
					Vector2 overlap = own.Overlap(other);
					if (overlap.x <= 0 || overlap.y <= 0) continue;
					if (own.isTrigger || other.isTrigger)
					{
						Tuple<Collider2D, Collider2D> pair = own.GetInstanceID() < other.GetInstanceID() ? Tuple.Create(own, other) : Tuple.Create(other, own);
						if (now.Add(pair) && !touching.Contains(pair))
						{
							// Only the enter message is sent, to both sides, unlike Unity, which
							// also sends OnTriggerStay2D and OnTriggerExit2D.
							own.SendMessage("OnTriggerEnter2D", other, SendMessageOptions.DontRequireReceiver);
							other.SendMessage("OnTriggerEnter2D", own, SendMessageOptions.DontRequireReceiver);
						}
						AreaEffector2D effector = other.GetComponent<AreaEffector2D>();
						if (effector != null && other.isTrigger && !body.isKinematic)
						{
							float a = effector.forceAngle * Mathf.Deg2Rad;
							body.AddForce(new Vector2((float)Math.Cos(a), (float)Math.Sin(a)) * effector.forceMagnitude);
						}
						continue;
					}
					if (body.isKinematic) continue;
					Vector2 d = own.Center - other.Center, normal;
					if (overlap.x < overlap.y) { normal = new Vector2(Math.Sign(d.x) >= 0 ? 1 : -1, 0); body.velocity.x = 0; }
					else { normal = new Vector2(0, Math.Sign(d.y) >= 0 ? 1 : -1); body.velocity.y = 0; }
					body.transform.position += (Vector3)new Vector2(normal.x * overlap.x, normal.y * overlap.y);
					ContactPoint2D contact = new ContactPoint2D { normal = normal };
					// Only the body that moved gets a message, and only OnCollisionStay2D, unlike
					// Unity, which also sends OnCollisionEnter2D and OnCollisionExit2D to both
					// sides.
					body.SendMessage("OnCollisionStay2D", new Collision2D { collider = other, contacts = new[] { contact } }, SendMessageOptions.DontRequireReceiver);
				}
			}
			touching.Clear();
			touching.UnionWith(now);
		}

		// The nearest hit along the ray, among colliders on the mask's layers; a start inside a box hits there.
		public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction, float distance, int layerMask = -1)
		{
			RaycastHit2D best = new RaycastHit2D { distance = float.MaxValue };
			direction = direction.normalized;
			foreach (Collider2D c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
			{
				Vector2 lo = c.Center - c.Extents, hi = c.Center + c.Extents;
				float enter = 0, exit = distance;
				if (!Slab(origin.x, direction.x, lo.x, hi.x, ref enter, ref exit) || !Slab(origin.y, direction.y, lo.y, hi.y, ref enter, ref exit)) continue;
				if (enter < best.distance) best = new RaycastHit2D { collider = c, distance = enter, point = origin + direction * enter };
			}
			return best.collider == null ? new RaycastHit2D() : best;
		}

		static bool Slab(float o, float d, float lo, float hi, ref float enter, ref float exit)
		{
			if (Math.Abs(d) < 1e-8f) return o >= lo && o <= hi;
			float t1 = (lo - o) / d, t2 = (hi - o) / d;
			enter = Math.Max(enter, Math.Min(t1, t2));
			exit = Math.Min(exit, Math.Max(t1, t2));
			return enter <= exit;
		}

		public static RaycastHit2D Linecast(Vector2 start, Vector2 end, int layerMask = -1)
		{
			return Raycast(start, end - start, (end - start).magnitude, layerMask);
		}
	}

	// A perspective camera looking along its transform's forward; screen and world points map exactly both ways.
	public class Camera : Behaviour
	{
		public float fieldOfView = 60;
		public float orthographicSize = 5;
		public float aspect { get { return Screen.width / (float)Screen.height; } }
		public static Camera main
		{
			get
			{
				GameObject g = GameObject.FindGameObjectsWithTag("MainCamera").FirstOrDefault(o => o.GetComponent<Camera>() != null);
				return g == null ? null : g.GetComponent<Camera>();
			}
		}
		float TanHalf { get { return (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2); } }

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 local = new Vector3((p.x / Screen.width * 2 - 1) * TanHalf * aspect, (p.y / Screen.height * 2 - 1) * TanHalf, 1);
			return new Ray(transform.position, transform.rotation * local);
		}

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (p - transform.position);
			return new Vector3((local.x / (local.z * TanHalf * aspect) + 1) / 2 * Screen.width, (local.y / (local.z * TanHalf) + 1) / 2 * Screen.height, local.z);
		}
	}
}
