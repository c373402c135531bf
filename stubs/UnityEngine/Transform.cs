// Stand-in for Unity's Transform and vector maths (UnityEngine): position, rotation in Euler
// degrees and the parent hierarchy, without scale. Not Unity: a plain replacement.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) { this.x = x; this.y = y; }

		public static Vector2 zero { get { return new Vector2(0, 0); } }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y); } }

		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }

		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }

		public static Vector2 operator *(Vector2 a, float d) { return new Vector2(a.x * d, a.y * d); }

		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }

		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }

		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public Vector3 normalized { get { float m = magnitude; return m > 1e-6f ? this / m : new Vector3(0, 0, 0); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }

		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }

		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }

		public static Vector3 operator /(Vector3 a, float d) { return new Vector3(a.x / d, a.y / d, a.z / d); }

		/// <summary>
		/// Dot is an internal instance method here; Unity offers it as the public static
		/// Vector3.Dot.
		/// </summary>
		internal float Dot(Vector3 b) { return x * b.x + y * b.y + z * b.z; }
	}

	/// <summary>A rotation as its three turned axes; Euler angles apply Z, then X, then Y.</summary>
	internal struct Basis
	{
		public Vector3 x, y, z;

		public static Vector3 operator *(Basis b, Vector3 v) { return b.x * v.x + b.y * v.y + b.z * v.z; }

		public static Basis operator *(Basis a, Basis b) { return new Basis { x = a * b.x, y = a * b.y, z = a * b.z }; }

		public Vector3 Inverse(Vector3 v) { return new Vector3(x.Dot(v), y.Dot(v), z.Dot(v)); }

		public Basis Inverse() { return new Basis { x = Inverse(new Vector3(1, 0, 0)), y = Inverse(new Vector3(0, 1, 0)), z = Inverse(new Vector3(0, 0, 1)) }; }

		public static Basis Euler(Vector3 e)
		{
			double r = Math.PI / 180, sx = Math.Sin(e.x * r), cx = Math.Cos(e.x * r), sy = Math.Sin(e.y * r), cy = Math.Cos(e.y * r), sz = Math.Sin(e.z * r), cz = Math.Cos(e.z * r);
			return new Basis
			{
				x = new Vector3((float)(cy * cz + sy * sx * sz), (float)(cx * sz), (float)(-sy * cz + cy * sx * sz)),
				y = new Vector3((float)(-cy * sz + sy * sx * cz), (float)(cx * cz), (float)(sy * sz + cy * sx * cz)),
				z = new Vector3((float)(sy * cx), (float)-sx, (float)(cy * cx))
			};
		}

		public Vector3 ToEuler()
		{
			double d = 180 / Math.PI, ax = Math.Asin(Math.Max(-1, Math.Min(1, -z.y)));
			bool locked = Math.Abs(Math.Cos(ax)) < 1e-5;
			double ay = locked ? Math.Atan2(-x.z, x.x) : Math.Atan2(z.x, z.z), az = locked ? 0 : Math.Atan2(x.y, y.y);
			return new Vector3(Degrees(ax * d), Degrees(ay * d), Degrees(az * d));
		}

		static float Degrees(double a)
		{
			float n = (float)(((a % 360) + 360) % 360);
			return n >= 359.9999f ? 0 : n;
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 euler;
		Basis local = Basis.Euler(new Vector3(0, 0, 0));

		public Vector3 localPosition { get; set; }

		/// <summary>
		/// The getter returns the angles exactly as last set, so 370 stays 370, while Unity reads
		/// them back from the rotation within 0 to 360.
		/// </summary>
		public Vector3 localEulerAngles { get { return euler; } set { euler = value; local = Basis.Euler(value); } }

		/// <summary>
		/// Rotation is an internal Basis here, not Unity's public Quaternion, so code outside this
		/// assembly reaches it only through the Euler-angle properties.
		/// </summary>
		internal Basis rotation { get { return parentTransform == null ? local : parentTransform.rotation * local; } }

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.position + parentTransform.rotation * localPosition; }
			set { localPosition = parentTransform == null ? value : parentTransform.rotation.Inverse(value - parentTransform.position); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.ToEuler(); }
			set { localEulerAngles = parentTransform == null ? value : (parentTransform.rotation.Inverse() * Basis.Euler(value)).ToEuler(); }
		}

		/// <summary>Setting the parent keeps the world position and rotation.</summary>
		public Transform parent { get { return parentTransform; } set { SetParent(value); } }

		public void SetParent(Transform p)
		{
			Vector3 at = position;
			Basis turned = rotation;
			Attach(p);
			position = at;
			localEulerAngles = (p == null ? turned : p.rotation.Inverse() * turned).ToEuler();
		}

		internal void Attach(Transform p)
		{
			parentTransform?.children.Remove(this);
			parentTransform = p;
			p?.children.Add(this);
		}

		/// <summary>Moves along the object's own axes.</summary>
		public void Translate(Vector3 v) { position = position + rotation * v; }

		/// <summary>Turns +Z to the point.</summary>
		public void LookAt(Vector3 point)
		{
			Vector3 f = (point - position).normalized;
			double d = 180 / Math.PI;
			eulerAngles = new Vector3((float)(-Math.Asin(f.y) * d), (float)(Math.Atan2(f.x, f.z) * d), 0);
		}
	}
}
