namespace Entities
{
	/// <summary>
	/// Fixed data of one ship type, keyed by Type; there is no Id. Only PrimaryArmamentType is
	/// required, the other armament and armour types may be null.
	/// </summary>
	[System.Serializable]
	public class ShipComponents : System.Collections.Generic.IEqualityComparer<ShipComponents>, System.IEquatable<ShipComponents>
	{
		/// <summary>
		/// Type
		/// </summary>
		public ShipType Type { get; set; }

		/// <summary>
		/// ModelIndex
		/// </summary>
		public int ModelIndex { get; set; }

		/// <summary>
		/// DiameterPerc
		/// </summary>
		public int DiameterPerc { get; set; }

		/// <summary>
		/// ReqTechnologyId
		/// </summary>
		public int ReqTechnologyId { get; set; }

		/// <summary>
		/// ReqCommandPoints
		/// </summary>
		public long ReqCommandPoints { get; set; }

		/// <summary>
		/// ConstructionTimeSec
		/// </summary>
		public long ConstructionTimeSec { get; set; }

		/// <summary>
		/// HitPoints
		/// </summary>
		public long HitPoints { get; set; }

		/// <summary>
		/// Speed
		/// </summary>
		public long Speed { get; set; }

		/// <summary>
		/// SpeedInBattle
		/// </summary>
		public float SpeedInBattle { get; set; }

		/// <summary>
		/// MiningPower
		/// </summary>
		public double MiningPower { get; set; }

		/// <summary>
		/// Warehouse
		/// </summary>
		public long Warehouse { get; set; }

		/// <summary>
		/// MaintenanceCostHelium
		/// </summary>
		public long MaintenanceCostHelium { get; set; }

		/// <summary>
		/// RatingPts
		/// </summary>
		public long RatingPts { get; set; }

		/// <summary>
		/// PrimaryArmamentType
		/// </summary>
		public ArmamentType PrimaryArmamentType { get; set; }

		/// <summary>
		/// PrimaryDmg
		/// </summary>
		public int PrimaryDmg { get; set; }

		/// <summary>
		/// PrimaryWeaponShootsMin
		/// </summary>
		public int PrimaryWeaponShootsMin { get; set; }

		/// <summary>
		/// SecondaryArmamentType
		/// </summary>
		public ArmamentType? SecondaryArmamentType { get; set; }

		/// <summary>
		/// SecondaryDmg
		/// </summary>
		public int SecondaryDmg { get; set; }

		/// <summary>
		/// SecondaryWeaponShootsMin
		/// </summary>
		public int SecondaryWeaponShootsMin { get; set; }

		/// <summary>
		/// ExtraArmamentType
		/// </summary>
		public ArmamentType? ExtraArmamentType { get; set; }

		/// <summary>
		/// ExtraDmg
		/// </summary>
		public int ExtraDmg { get; set; }

		/// <summary>
		/// ExtraWeaponShootsMin
		/// </summary>
		public int ExtraWeaponShootsMin { get; set; }

		/// <summary>
		/// PrimaryArmourType
		/// </summary>
		public ArmourType? PrimaryArmourType { get; set; }

		/// <summary>
		/// SecondaryArmourType
		/// </summary>
		public ArmourType? SecondaryArmourType { get; set; }

		/// <summary>
		/// ExtraArmourType
		/// </summary>
		public ArmourType? ExtraArmourType { get; set; }

		/// <summary>
		/// ReqDarkMatter
		/// </summary>
		public long ReqDarkMatter { get; set; }

		/// <summary>
		/// ReqSilver
		/// </summary>
		public long ReqSilver { get; set; }

		/// <summary>
		/// ReqAlloys
		/// </summary>
		public long ReqAlloys { get; set; }

		/// <summary>
		/// ReqElectronics
		/// </summary>
		public long ReqElectronics { get; set; }

		/// <summary>
		/// ReqHelium
		/// </summary>
		public long ReqHelium { get; set; }

		public bool Equals(ShipComponents x, ShipComponents y)
		{
			// Null on either side yields false.
			if (x == null || y == null)
			{
				return false;
			}
			return x.Type == y.Type;
		}

		/// <summary>
		/// Hash is the Type, in step with Type-only equality.
		/// </summary>
		public int GetHashCode(ShipComponents obj)
		{
			return (int)obj.Type;
		}

		public bool Equals(ShipComponents other)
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
			return Equals(this, (ShipComponents)obj);
		}
	}
}
