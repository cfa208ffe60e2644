namespace Entities
{
	/// <summary>
	/// Fleet keyed by Id; position and cargo fields serialize, while the FollowFleet, Star, Galaxy,
	/// User and list links do not.
	/// </summary>
	[System.Serializable]
	public class Fleet : System.Collections.Generic.IEqualityComparer<Fleet>, System.IEquatable<Fleet>, IHasId
	{
		/// <summary>
		/// Id
		/// </summary>
		public int Id { get; set; }

		/// <summary>
		/// Name
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// CoordX
		/// </summary>
		public float CoordX { get; set; }

		/// <summary>
		/// CoordY
		/// </summary>
		public float CoordY { get; set; }

		/// <summary>
		/// InitCoordX
		/// </summary>
		public float? InitCoordX { get; set; }

		/// <summary>
		/// InitCoordY
		/// </summary>
		public float? InitCoordY { get; set; }

		/// <summary>
		/// DestCoordX
		/// </summary>
		public float? DestCoordX { get; set; }

		/// <summary>
		/// DestCoordY
		/// </summary>
		public float? DestCoordY { get; set; }

		/// <summary>
		/// Speed
		/// </summary>
		public long Speed { get; set; }

		/// <summary>
		/// IsReturnToInitialCoords
		/// </summary>
		public bool IsReturnToInitialCoords { get; set; }

		/// <summary>
		/// DarkMatterInWarehouse
		/// </summary>
		public double DarkMatterInWarehouse { get; set; }

		/// <summary>
		/// SilverInWarehouse
		/// </summary>
		public double SilverInWarehouse { get; set; }

		/// <summary>
		/// AlloysInWarehouse
		/// </summary>
		public double AlloysInWarehouse { get; set; }

		/// <summary>
		/// ElectronicsInWarehouse
		/// </summary>
		public double ElectronicsInWarehouse { get; set; }

		/// <summary>
		/// HeliumInWarehouse
		/// </summary>
		public double HeliumInWarehouse { get; set; }

		/// <summary>
		/// IsInBattle
		/// </summary>
		public bool IsInBattle { get; set; }

		/// <summary>
		/// MinedResource
		/// </summary>
		public ResourceType MinedResource { get; set; }

		/// <summary>
		/// FleetType
		/// </summary>
		public FleetType FleetType { get; set; }

		/// <summary>
		/// StarId
		/// </summary>
		public int? StarId { get; set; }

		/// <summary>
		/// FollowFleetId
		/// </summary>
		public int? FollowFleetId { get; set; }

		/// <summary>
		/// Only FollowFleetId persists; FollowFleet and the reverse FollowFleets list are both
		/// dropped on serialization.
		/// </summary>
		[System.NonSerialized]
		private Fleet followFleet = null;
		/// <summary>
		/// FollowFleet
		/// </summary>
		public Fleet FollowFleet
		{
			// FollowFleet, Star, Galaxy and User are not virtual, unlike Ships and FollowFleets,
			// so a proxy cannot override them for lazy loading.
			get
			{
				return followFleet;
			}
			set
			{
				followFleet = value;
			}
		}

		/// <summary>
		/// StarId is nullable, so a null Star is a valid state, not an unloaded one.
		/// </summary>
		[System.NonSerialized]
		private Star star = null;
		/// <summary>
		/// Star
		/// </summary>
		public Star Star
		{
			get
			{
				return star;
			}
			set
			{
				star = value;
			}
		}

		/// <summary>
		/// GalaxyId
		/// </summary>
		public int GalaxyId { get; set; }

		[System.NonSerialized]
		private Galaxy galaxy = null;
		/// <summary>
		/// Galaxy
		/// </summary>
		public Galaxy Galaxy
		{
			get
			{
				return galaxy;
			}
			set
			{
				galaxy = value;
			}
		}

		/// <summary>
		/// UserId
		/// </summary>
		public int UserId { get; set; }

		[System.NonSerialized]
		private User user = null;
		/// <summary>
		/// User
		/// </summary>
		public User User
		{
			get
			{
				return user;
			}
			set
			{
				user = value;
			}
		}

		/// <summary>
		/// Not serialized; a deserialized fleet has Ships equal to null.
		/// </summary>
		[System.NonSerialized]
		private System.Collections.Generic.List<Ship> ships = null;
		/// <summary>
		/// Ships
		/// </summary>
		public virtual System.Collections.Generic.List<Ship> Ships
		{
			get
			{
				return ships;
			}
			set
			{
				ships = value;
			}
		}

		[System.NonSerialized]
		private System.Collections.Generic.List<Fleet> followFleets = null;
		/// <summary>
		/// FollowFleets
		/// </summary>
		public virtual System.Collections.Generic.List<Fleet> FollowFleets
		{
			get
			{
				return followFleets;
			}
			set
			{
				followFleets = value;
			}
		}

		public bool Equals(Fleet x, Fleet y)
		{
			// Null on either side yields false.
			if (x == null || y == null)
			{
				return false;
			}
			return x.Id == y.Id;
		}

		/// <summary>
		/// Hash is Id, consistent with Id-only equality; a fleet must keep its Id while it sits in
		/// a hash set.
		/// </summary>
		public int GetHashCode(Fleet obj)
		{
			return obj.Id;
		}

		public bool Equals(Fleet other)
		{
			return Equals(this, other);
		}

		public override int GetHashCode()
		{
			return GetHashCode(this);
		}

		public override bool Equals(object obj)
		{
			// A direct cast, so a non-Fleet argument throws InvalidCastException.
			return Equals(this, (Fleet)obj);
		}
	}
}
