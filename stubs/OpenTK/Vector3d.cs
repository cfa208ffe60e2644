// Replacement for the OpenTK types this project uses (OpenTK's own Vector3d is double-based and
// has no Distance; SVector2/SVector3/SQuaternion are not in the package). Float-based, holding only
// the members that SharedLib, the precompiled protobuf model and the client call.
using System;

namespace OpenTK
{
	/// <summary>
	/// Mutable float 3D vector used for positions and directions in battle and map movement.
	/// </summary>
	public struct Vector3d
	{
		public float X;
		public float Y;
		public float Z;

		public Vector3d(float x, float y, float z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		/// <summary>
		/// Scales this vector in place to length 1; a zero vector stays zero.
		/// </summary>
		public void Normalize()
		{
			float length = (float)Math.Sqrt(X * X + Y * Y + Z * Z);
			if (length == 0)
				return;
			X /= length;
			Y /= length;
			Z /= length;
		}

		/// <summary>
		/// Euclidean distance between two points.
		/// </summary>
		public static float Distance(Vector3d a, Vector3d b)
		{
			float dx = a.X - b.X, dy = a.Y - b.Y, dz = a.Z - b.Z;
			return (float)Math.Sqrt(dx * dx + dy * dy + dz * dz);
		}

		public static Vector3d operator +(Vector3d a, Vector3d b)
		{
			return new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
		}

		public static Vector3d operator -(Vector3d a, Vector3d b)
		{
			return new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
		}

		public static Vector3d operator *(Vector3d a, float scale)
		{
			return new Vector3d(a.X * scale, a.Y * scale, a.Z * scale);
		}
	}
}
