// Stand-in for Unity's physics, camera and input (UnityEngine): boxes that overlap, rigidbodies
// that fall and move with no collision response, rays, and host-fed mouse and touches. Not Unity.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public enum ForceMode { Force, Acceleration, Impulse, VelocityChange }

	public struct Ray
	{
		public Vector3 origin, direction;

		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Transform transform;
	}

	public struct LayerMask
	{
		public int value;

		public static implicit operator int(LayerMask mask) { return mask.value; }

		public static implicit operator LayerMask(int value) { return new LayerMask { value = value }; }
	}

	public class Collision { }

	/// <summary>An axis-aligned box at its object's position, one unit unless a BoxCollider says otherwise.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;

		/// <summary>The Rigidbody on this object or its nearest parent.</summary>
		public Rigidbody attachedRigidbody
		{
			get
			{
				for (Transform t = transform; t != null; t = t.parent)
				{
					Rigidbody body = t.GetComponent<Rigidbody>();
					if (body != null) { return body; }
				}
				return null;
			}
		}

		internal virtual Vector3 half { get { return new Vector3(0.5f, 0.5f, 0.5f); } }
	}

	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);

		internal override Vector3 half { get { return size * 0.5f; } }
	}

	public class MeshCollider : Collider { }

	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public Vector3 angularVelocity;
		public bool isKinematic;

		/// <summary>Pushes away from the position lowered by upwardsModifier, less with distance when radius > 0. Mass 1.</summary>
		public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode)
		{
			Vector3 away = transform.position - (explosionPosition - new Vector3(0, upwardsModifier, 0));
			float scale = explosionRadius > 0 ? Math.Max(0, 1 - away.magnitude / explosionRadius) : 1;
			velocity = velocity + Scaled(away.normalized * (explosionForce * scale), mode);
		}

		/// <summary>Adds the torque along the body's own axes.</summary>
		public void AddRelativeTorque(Vector3 torque, ForceMode mode)
		{
			angularVelocity = angularVelocity + Scaled(transform.rotation * torque, mode);
		}

		static Vector3 Scaled(Vector3 v, ForceMode mode)
		{
			return mode == ForceMode.Impulse || mode == ForceMode.VelocityChange ? v : v * Time.deltaTime;
		}
	}

	public class HingeJoint : Component
	{
		public Rigidbody connectedBody;
		public bool useSpring;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
		internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

		static List<Collider> Colliders() { return Engine.Live<Collider>().Where(c => c.enabled).ToList(); }

		/// <summary>The nearest enabled collider in the mask that the ray enters; a box holding the origin is passed over.</summary>
		public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance, int layerMask)
		{
			hit = new RaycastHit();
			float best = maxDistance;
			Collider nearest = null;
			foreach (Collider c in Colliders().Where(c => (layerMask & (1 << c.gameObject.layer)) != 0))
			{
				float near = float.MinValue, far = float.MaxValue;
				Vector3 centre = c.transform.position, h = c.half;
				for (int axis = 0; axis < 3; axis++)
				{
					float o = Get(ray.origin, axis), d = Get(ray.direction, axis), lo = Get(centre, axis) - Get(h, axis), hi = Get(centre, axis) + Get(h, axis);
					if (Math.Abs(d) < 1e-9f)
					{
						if (o < lo || o > hi) { far = -1; }
						continue;
					}
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					near = Math.Max(near, Math.Min(t1, t2));
					far = Math.Min(far, Math.Max(t1, t2));
				}
				if (near <= far && near >= 0 && near <= best)
				{
					best = near;
					nearest = c;
				}
			}
			if (nearest == null) { return false; }
			hit.point = ray.origin + ray.direction * best;
			Rigidbody body = nearest.attachedRigidbody;
			hit.transform = body != null ? body.transform : nearest.transform;
			return true;
		}

		/// <summary>The colliders whose box comes within the radius of the centre.</summary>
		public static Collider[] OverlapSphere(Vector3 position, float radius)
		{
			return Colliders().Where(c =>
			{
				Vector3 gap = c.transform.position - position, h = c.half;
				Vector3 outside = new Vector3(Math.Max(0, Math.Abs(gap.x) - h.x), Math.Max(0, Math.Abs(gap.y) - h.y), Math.Max(0, Math.Abs(gap.z) - h.z));
				return outside.magnitude <= radius;
			}).ToArray();
		}

		static float Get(Vector3 v, int axis) { return axis == 0 ? v.x : axis == 1 ? v.y : v.z; }

		/// <summary>One fixed step: bodies fall and move, then new overlaps send their messages to both sides.</summary>
		internal static void Simulate()
		{
			foreach (Rigidbody body in Engine.Live<Rigidbody>().Where(b => !b.isKinematic))
			{
				body.velocity = body.velocity + gravity * Time.deltaTime;
				body.transform.position = body.transform.position + body.velocity * Time.deltaTime;
			}
			List<Collider> all = Colliders();
			Vector3[] at = all.Select(c => c.transform.position).ToArray();
			Rigidbody[] bodies = all.Select(c => c.attachedRigidbody).ToArray();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
			{
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					Vector3 gap = at[i] - at[j], reach = a.half + b.half;
					if (bodies[i] != null && bodies[i] == bodies[j] || Math.Abs(gap.x) >= reach.x || Math.Abs(gap.y) >= reach.y || Math.Abs(gap.z) >= reach.z) { continue; }
					now.Add((a, b));
					if (contacts.Contains((a, b)) || !a.enabled || !b.enabled) { continue; }
					if (a.isTrigger || b.isTrigger)
					{
						Engine.Send(a.gameObject, "OnTriggerEnter", b);
						Engine.Send(b.gameObject, "OnTriggerEnter", a);
					}
					else
					{
						Engine.Send(a.gameObject, "OnCollisionEnter", new Collision());
						Engine.Send(b.gameObject, "OnCollisionEnter", new Collision());
					}
				}
			}
			contacts = now;
		}
	}

	public class Camera : Behaviour
	{
		public float farClipPlane = 1000;
		public float fieldOfView = 60;

		/// <summary>The enabled camera on an active object tagged MainCamera.</summary>
		public static Camera main { get { return Engine.Live<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera"); } }

		/// <summary>A perspective ray from the camera through that pixel of the screen.</summary>
		public Ray ScreenPointToRay(Vector3 point)
		{
			float t = (float)Math.Tan(fieldOfView * Math.PI / 360), aspect = (float)Screen.width / Screen.height;
			Vector3 d = new Vector3((point.x / Screen.width * 2 - 1) * t * aspect, (point.y / Screen.height * 2 - 1) * t, 1);
			return new Ray(transform.position, transform.rotation * d);
		}

		bool Sees(Vector3 point)
		{
			Vector3 p = transform.rotation.Inverse(point - transform.position);
			float t = (float)Math.Tan(fieldOfView * Math.PI / 360) * p.z;
			return p.z > 0 && p.z <= farClipPlane && Math.Abs(p.y) <= t && Math.Abs(p.x) <= t * Screen.width / Screen.height;
		}

		/// <summary>OnBecameVisible and OnBecameInvisible as renderers come into and leave the main camera's view.</summary>
		internal static void Visibility()
		{
			Camera cam = main;
			foreach (Renderer r in Engine.Live<Renderer>().Where(r => r.enabled))
			{
				bool seen = cam != null && cam.Sees(r.transform.position);
				if (seen == r.isVisible) { continue; }
				r.isVisible = seen;
				Engine.Send(r.gameObject, seen ? "OnBecameVisible" : "OnBecameInvisible");
			}
		}
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
	}

	public struct Touch
	{
		public Vector2 position;
	}

	/// <summary>The host sets mousePosition, mouseHeld and touches.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool mouseHeld;
		public static Touch[] touches = new Touch[0];
		static bool wasHeld;
		static GameObject pressed;

		public static int touchCount { get { return touches.Length; } }

		/// <summary>A press sends OnMouseDown to the object under the mouse; the release sends it OnMouseUp.</summary>
		internal static void MouseEvents()
		{
			if (mouseHeld && !wasHeld)
			{
				Camera cam = Camera.main;
				pressed = cam != null && Physics.Raycast(cam.ScreenPointToRay(mousePosition), out RaycastHit hit, cam.farClipPlane, ~0) ? hit.transform.gameObject : null;
				if (pressed != null) { Engine.Send(pressed, "OnMouseDown"); }
			}
			if (!mouseHeld && wasHeld && pressed != null)
			{
				Engine.Send(pressed, "OnMouseUp");
			}
			wasHeld = mouseHeld;
		}
	}
}
