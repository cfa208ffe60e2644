// Replacement for the serializable OpenTK-namespace structs the realtime battle sends
// (SVector2, SVector3, SQuaternion). Public get/set properties, because both the precompiled
// protobuf model and ProtobufSerializer's runtime model map properties by name.
namespace OpenTK
{
	/// <summary>
	/// Float 2D vector.
	/// </summary>
	public struct SVector2
	{
		public float X { get; set; }

		public float Y { get; set; }

		/// <summary>
		/// X*X + Y*Y. Settable only so that serializers can map it; the value follows from X and Y,
		/// so a set is ignored.
		/// </summary>
		public float LengthSquared
		{
			get { return X * X + Y * Y; }
			set { }
		}
	}

	/// <summary>
	/// Float 3D vector.
	/// </summary>
	public struct SVector3
	{
		public SVector3(float x, float y, float z)
		{
			X = x;
			Y = y;
			Z = z;
		}

		public float X { get; set; }

		public float Y { get; set; }

		public float Z { get; set; }

		public static SVector3 operator /(SVector3 v, float divisor)
		{
			return new SVector3(v.X / divisor, v.Y / divisor, v.Z / divisor);
		}
	}

	/// <summary>
	/// Rotation quaternion; Xyz is its vector part (X, Y, Z).
	/// </summary>
	public struct SQuaternion
	{
		public float W { get; set; }

		public float X { get; set; }

		public float Y { get; set; }

		public float Z { get; set; }

		public SVector3 Xyz
		{
			get { return new SVector3(X, Y, Z); }
			set
			{
				X = value.X;
				Y = value.Y;
				Z = value.Z;
			}
		}
	}
}
