namespace Entities
{
	/// <summary>
	/// Module built on a user's space station, keyed by Id; the hash is the Id, so a module must keep
	/// its Id while it is a dictionary key.
	/// </summary>
	[System.Serializable]
	public class Module : System.Collections.Generic.IEqualityComparer<Module>, System.IEquatable<Module>, IHasId
	{
		/// <summary>
		/// Id
		/// </summary>
		public int Id { get; set; }

		/// <summary>
		/// UserId
		/// </summary>
		public int UserId { get; set; }

		/// <summary>
		/// Type
		/// </summary>
		public ModuleType Type { get; set; }

		/// <summary>
		/// Level
		/// </summary>
		public int Level { get; set; }

		/// <summary>
		/// CoordX
		/// </summary>
		public int CoordX { get; set; }

		/// <summary>
		/// CoordY
		/// </summary>
		public int CoordY { get; set; }

		/// <summary>
		/// Rotation
		/// </summary>
		public ModuleRotation Rotation { get; set; }

		/// <summary>
		/// IsUnderConstruction
		/// </summary>
		public bool IsUnderConstruction { get; set; }

		/// <summary>
		/// ConstructionStartDate
		/// </summary>
		public System.DateTime ConstructionStartDate { get; set; }

		/// <summary>
		/// ConstructionEndDate
		/// </summary>
		public System.DateTime ConstructionEndDate { get; set; }

		public bool Equals(Module x, Module y)
		{
			// Null on either side yields false.
			if (x == null || y == null)
			{
				return false;
			}
			return x.Id == y.Id;
		}

		/// <summary>
		/// Hash is the Id, in step with Id-only equality.
		/// </summary>
		public int GetHashCode(Module obj)
		{
			return obj.Id;
		}

		public bool Equals(Module other)
		{
			return Equals(this, other);
		}

		public override int GetHashCode()
		{
			return GetHashCode(this);
		}

		public override bool Equals(object obj)
		{
			// A direct cast, so comparing with another type throws.
			return Equals(this, (Module)obj);
		}
	}
}
