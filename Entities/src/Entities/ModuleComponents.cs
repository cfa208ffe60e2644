namespace Entities
{
	/// <summary>
	/// Fixed data of one module type, keyed by Type; there is no Id.
	/// </summary>
	[System.Serializable]
	public class ModuleComponents : System.Collections.Generic.IEqualityComparer<ModuleComponents>, System.IEquatable<ModuleComponents>
	{
		/// <summary>
		/// Type
		/// </summary>
		public ModuleType Type { get; set; }

		/// <summary>
		/// ModelIndex
		/// </summary>
		public int ModelIndex { get; set; }

		/// <summary>
		/// ReqTechnologyId
		/// </summary>
		public int ReqTechnologyId { get; set; }

		/// <summary>
		/// ProvidedBonusId
		/// </summary>
		public int? ProvidedBonusId { get; set; }

		/// <summary>
		/// InitMaxQuantity
		/// </summary>
		public int InitMaxQuantity { get; set; }

		/// <summary>
		/// AdditionalPerLevelMaxQuantity
		/// </summary>
		public int AdditionalPerLevelMaxQuantity { get; set; }

		/// <summary>
		/// Connections
		/// </summary>
		public int Connections { get; set; }

		/// <summary>
		/// ConstructionTimeSec
		/// </summary>
		public long ConstructionTimeSec { get; set; }

		/// <summary>
		/// HitPoints
		/// </summary>
		public long HitPoints { get; set; }

		/// <summary>
		/// RatingPts
		/// </summary>
		public long RatingPts { get; set; }

		/// <summary>
		/// ArmamentType
		/// </summary>
		public ArmamentType? ArmamentType { get; set; }

		/// <summary>
		/// ArmourType
		/// </summary>
		public ArmourType? ArmourType { get; set; }

		/// <summary>
		/// WeaponPower
		/// </summary>
		public double WeaponPower { get; set; }

		/// <summary>
		/// ProductionPower
		/// </summary>
		public double ProductionPower { get; set; }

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

		/// <summary>
		/// WarehouseForDarkMatter
		/// </summary>
		public long WarehouseForDarkMatter { get; set; }

		/// <summary>
		/// WarehouseForSilver
		/// </summary>
		public long WarehouseForSilver { get; set; }

		/// <summary>
		/// WarehouseForAlloys
		/// </summary>
		public long WarehouseForAlloys { get; set; }

		/// <summary>
		/// WarehouseForElectronics
		/// </summary>
		public long WarehouseForElectronics { get; set; }

		/// <summary>
		/// WarehouseForHelium
		/// </summary>
		public long WarehouseForHelium { get; set; }

		public bool Equals(ModuleComponents x, ModuleComponents y)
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
		public int GetHashCode(ModuleComponents obj)
		{
			return (int)obj.Type;
		}

		public bool Equals(ModuleComponents other)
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
			return Equals(this, (ModuleComponents)obj);
		}
	}
}
