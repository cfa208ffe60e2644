namespace Entities
{
	/// <summary>
	/// Technology keyed by Id; ReqTechnologyId, ReqBaseLvl and ProvidedBonusId are null when there
	/// is no requirement or bonus.
	/// </summary>
	[System.Serializable]
	public class Technology : System.Collections.Generic.IEqualityComparer<Technology>, System.IEquatable<Technology>, IHasId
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
		public TechnologyType Type { get; set; }

		/// <summary>
		/// ReqTechnologyId
		/// </summary>
		public int? ReqTechnologyId { get; set; }

		/// <summary>
		/// ReqBaseLvl
		/// </summary>
		public int? ReqBaseLvl { get; set; }

		/// <summary>
		/// ProvidedBonusId
		/// </summary>
		public int? ProvidedBonusId { get; set; }

		/// <summary>
		/// ResearchTimeSec
		/// </summary>
		public long ResearchTimeSec { get; set; }

		/// <summary>
		/// RatingPts
		/// </summary>
		public long RatingPts { get; set; }

		/// <summary>
		/// InstantResearchCostImp
		/// </summary>
		public long InstantResearchCostImp { get; set; }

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

		public bool Equals(Technology x, Technology y)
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
		public int GetHashCode(Technology obj)
		{
			return obj.Id;
		}

		public bool Equals(Technology other)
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
			return Equals(this, (Technology)obj);
		}
	}
}
