namespace Entities
{
	/// <summary>
	/// Group of ships of one type owned by a user, keyed by Id; FleetId is null while the ships are
	/// not in a fleet.
	/// </summary>
	[System.Serializable]
	public class Ship : System.Collections.Generic.IEqualityComparer<Ship>, System.IEquatable<Ship>, IHasId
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
		/// FleetId
		/// </summary>
		public int? FleetId { get; set; }

		/// <summary>
		/// Type
		/// </summary>
		public ShipType Type { get; set; }

		/// <summary>
		/// Quantity
		/// </summary>
		public double Quantity { get; set; }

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

		public bool Equals(Ship x, Ship y)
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
		public int GetHashCode(Ship obj)
		{
			return obj.Id;
		}

		public bool Equals(Ship other)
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
			return Equals(this, (Ship)obj);
		}
	}
}
