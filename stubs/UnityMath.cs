// Stand-in for Unity's vector, quaternion and Mathf math, as Unity's documentation describes it.
// Quaternion work is handed on to System.Numerics; Unity's Euler order (z, then x, then y) is its
// yaw-pitch-roll order.
using System;
using N = System.Numerics;

namespace UnityEngine
{
	public struct Vector2
	{
		public float x, y;
		public Vector2(float x, float y) { this.x = x; this.y = y; }
		public float magnitude { get { return Mathf.Sqrt(x * x + y * y); } }
		public static Vector2 operator +(Vector2 a, Vector2 b) { return new Vector2(a.x + b.x, a.y + b.y); }
		public static Vector2 operator -(Vector2 a, Vector2 b) { return new Vector2(a.x - b.x, a.y - b.y); }
		public static implicit operator Vector3(Vector2 v) { return new Vector3(v.x, v.y, 0); }
		public static implicit operator Vector2(Vector3 v) { return new Vector2(v.x, v.y); }
		public override string ToString() { return string.Format("({0:F2}, {1:F2})", x, y); }
	}

	public struct Vector3
	{
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 right { get { return new Vector3(1, 0, 0); } }
		public static Vector3 up { get { return new Vector3(0, 1, 0); } }
		public float sqrMagnitude { get { return Dot(this, this); } }
		public float magnitude { get { return Mathf.Sqrt(sqrMagnitude); } }
		public Vector3 normalized { get { var m = magnitude; return m > 1e-5f ? this * (1 / m) : zero; } }
		public static float Dot(Vector3 a, Vector3 b) { return a.x * b.x + a.y * b.y + a.z * b.z; }

		/// <summary>Turns a toward b as directions, by the angle between them times t, and blends the lengths.</summary>
		public static Vector3 Slerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp(t, 0, 1);
			var length = a.magnitude + (b.magnitude - a.magnitude) * t;
			var from = a.normalized;
			var dot = Mathf.Clamp(Dot(from, b.normalized), -1, 1);
			var angle = (float)Math.Acos(dot) * t;
			var across = (b.normalized - from * dot).normalized;
			return (from * Mathf.Cos(angle) + across * Mathf.Sin(angle)) * length;
		}

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator -(Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator *(Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		public override string ToString() { return string.Format("({0:F2}, {1:F2}, {2:F2})", x, y, z); }
		internal N.Vector3 Sys { get { return new N.Vector3(x, y, z); } }
		internal static Vector3 U(N.Vector3 v) { return new Vector3(v.X, v.Y, v.Z); }
	}

	public struct Quaternion
	{
		public float x, y, z, w;
		Quaternion(N.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }
		N.Quaternion Sys { get { return new N.Quaternion(x, y, z, w); } }
		public static Quaternion identity { get { return new Quaternion(N.Quaternion.Identity); } }

		public static Quaternion Euler(float x, float y, float z)
		{
			return new Quaternion(N.Quaternion.CreateFromYawPitchRoll(y * Mathf.Deg2Rad, x * Mathf.Deg2Rad, z * Mathf.Deg2Rad));
		}

		/// <summary>Degrees about x, y and z, each in 0..360, that Euler turns back into this rotation.</summary>
		public Vector3 eulerAngles
		{
			get
			{
				var ex = (float)Math.Asin(Mathf.Clamp(2 * (w * x - y * z), -1, 1));
				var ey = Mathf.Atan2(2 * (w * y + x * z), 1 - 2 * (x * x + y * y));
				var ez = Mathf.Atan2(2 * (w * z + x * y), 1 - 2 * (x * x + z * z));
				return new Vector3(Wrap(ex), Wrap(ey), Wrap(ez));
			}
		}

		static float Wrap(float radians) { return (radians * Mathf.Rad2Deg % 360 + 360) % 360; }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			return axis.sqrMagnitude > 0 ? new Quaternion(N.Quaternion.CreateFromAxisAngle(axis.normalized.Sys, angle * Mathf.Deg2Rad)) : identity;
		}

		/// <summary>The rotation whose forward is forward and whose up is as near upwards as it can be.</summary>
		public static Quaternion LookRotation(Vector3 forward, Vector3 upwards)
		{
			// A zero forward gives NaN parts here, and so does one along upwards. For a zero
			// forward, Unity logs a message and returns the identity rotation instead.
			var z = N.Vector3.Normalize(forward.Sys);
			var x = N.Vector3.Normalize(N.Vector3.Cross(upwards.Sys, z));
			var y = N.Vector3.Cross(z, x);
			return new Quaternion(N.Quaternion.CreateFromRotationMatrix(new N.Matrix4x4(x.X, x.Y, x.Z, 0, y.X, y.Y, y.Z, 0, z.X, z.Y, z.Z, 0, 0, 0, 0, 1)));
		}

		public static Quaternion Lerp(Quaternion a, Quaternion b, float t) { return new Quaternion(N.Quaternion.Lerp(a.Sys, b.Sys, Mathf.Clamp(t, 0, 1))); }
		public static Quaternion Inverse(Quaternion q) { return new Quaternion(N.Quaternion.Inverse(q.Sys)); }
		public static Quaternion operator *(Quaternion a, Quaternion b) { return new Quaternion(a.Sys * b.Sys); }
		public static Vector3 operator *(Quaternion q, Vector3 v) { return Vector3.U(N.Vector3.Transform(v.Sys, q.Sys)); }
	}

	public static class Mathf
	{
		public const float Rad2Deg = 180 / MathF.PI, Deg2Rad = MathF.PI / 180;
		public static float Clamp(float value, float min, float max) { return value < min ? min : value > max ? max : value; }
		public static float Abs(float f) { return Math.Abs(f); }
		public static float Sign(float f) { return f >= 0 ? 1 : -1; }
		public static float Sqrt(float f) { return MathF.Sqrt(f); }
		public static float Atan2(float y, float x) { return MathF.Atan2(y, x); }
		public static float Cos(float f) { return MathF.Cos(f); }
		public static float Sin(float f) { return MathF.Sin(f); }

		/// <summary>The shortest signed step in degrees from current to target, in -180..180.</summary>
		public static float DeltaAngle(float current, float target)
		{
			var delta = ((target - current) % 360 + 360) % 360;
			return delta > 180 ? delta - 360 : delta;
		}

		public static float InverseLerp(float a, float b, float value) { return a != b ? Clamp((value - a) / (b - a), 0, 1) : 0; }

		/// <summary>A critically damped ease of current toward target that takes about smoothTime, over Time.deltaTime.</summary>
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
		{
			var omega = 2 / Math.Max(0.0001f, smoothTime);
			var k = omega * Time.deltaTime;
			var decay = 1 / (1 + k + 0.48f * k * k + 0.235f * k * k * k);
			var change = current - target;
			var temp = (currentVelocity + omega * change) * Time.deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * decay;
			var output = target + (change + temp) * decay;
			if ((target - current > 0) == (output > target))
			{
				output = target;
				currentVelocity = 0;
			}
			return output;
		}
	}
}
