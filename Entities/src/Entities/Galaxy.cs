namespace Entities
{
	/// <summary>
	/// Galaxy keyed by Id with per-resource coefficients and map offsets; star and fleet lists are
	/// NonSerialized.
	/// </summary>
	[System.Serializable]
	public class Galaxy : System.Collections.Generic.IEqualityComparer<Galaxy>, System.IEquatable<Galaxy>, IHasId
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
		/// Type
		/// </summary>
		public GalaxyType Type { get; set; }

		/// <summary>
		/// AllResourcesKoeff
		/// </summary>
		public float AllResourcesKoeff { get; set; }

		/// <summary>
		/// DarkMatterKoeff
		/// </summary>
		public float DarkMatterKoeff { get; set; }

		/// <summary>
		/// SilverKoeff
		/// </summary>
		public float SilverKoeff { get; set; }

		/// <summary>
		/// AlloysKoeff
		/// </summary>
		public float AlloysKoeff { get; set; }

		/// <summary>
		/// ElectronicsKoeff
		/// </summary>
		public float ElectronicsKoeff { get; set; }

		/// <summary>
		/// HeliumKoeff
		/// </summary>
		public float HeliumKoeff { get; set; }

		/// <summary>
		/// OffsetX
		/// </summary>
		public int OffsetX { get; set; }

		/// <summary>
		/// OffsetY
		/// </summary>
		public int OffsetY { get; set; }

		/// <summary>
		/// IsForNewUsers
		/// </summary>
		public bool IsForNewUsers { get; set; }

		/// <summary>
		/// Not serialized; Stars is null after deserialization.
		/// </summary>
		[System.NonSerialized]
		private System.Collections.Generic.List<Star> stars = null;
		/// <summary>
		/// Stars
		/// </summary>
		public virtual System.Collections.Generic.List<Star> Stars
		{
			get
			{
				return stars;
			}
			set
			{
				stars = value;
			}
		}

		[System.NonSerialized]
		private System.Collections.Generic.List<Fleet> fleets = null;
		/// <summary>
		/// Fleets
		/// </summary>
		public virtual System.Collections.Generic.List<Fleet> Fleets
		{
			get
			{
				return fleets;
			}
			set
			{
				fleets = value;
			}
		}

		public bool Equals(Galaxy x, Galaxy y)
		{
			// Null on either side yields false.
			if (x == null || y == null)
			{
				return false;
			}
			return x.Id == y.Id;
		}

		public int GetHashCode(Galaxy obj)
		{
			return obj.Id;
		}

		/// <summary>
		/// Explicit interface implementation: a call with a Galaxy-typed argument on a Galaxy
		/// variable resolves to Equals(object), which ends up in the same Id comparison.
		/// </summary>
		bool System.IEquatable<Galaxy>.Equals(Galaxy other)
		{
			return Equals(this, other);
		}

		public override int GetHashCode()
		{
			return GetHashCode(this);
		}

		public override bool Equals(object obj)
		{
			// A direct cast, so a non-Galaxy argument throws.
			return Equals(this, (Galaxy)obj);
		}
	}
}
