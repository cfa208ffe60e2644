namespace Entities
{
	/// <summary>
	/// Technology level a user has reached or is researching.
	/// Composite unique key (userId + technologyId).
	/// </summary>
	[System.Serializable]
	public class UserResearchedTechnology : System.Collections.Generic.IEqualityComparer<UserResearchedTechnology>, System.IEquatable<UserResearchedTechnology>
	{
		/// <summary>
		/// UserId
		/// </summary>
		public int UserId { get; set; }

		/// <summary>
		/// TechnologyId
		/// </summary>
		public int TechnologyId { get; set; }

		/// <summary>
		/// Level
		/// </summary>
		public int Level { get; set; }

		/// <summary>
		/// IsResearching
		/// </summary>
		public bool IsResearching { get; set; }

		/// <summary>
		/// ResearchStartDate
		/// </summary>
		public System.DateTime ResearchStartDate { get; set; }

		/// <summary>
		/// ResearchEndDate
		/// </summary>
		public System.DateTime ResearchEndDate { get; set; }

		public bool Equals(UserResearchedTechnology x, UserResearchedTechnology y)
		{
			// Null on either side yields false.
			if (x == null || y == null)
			{
				return false;
			}
			return x.UserId == y.UserId && x.TechnologyId == y.TechnologyId;
		}

		/// <summary>
		/// Hashes the same key fields Equals compares.
		/// </summary>
		public int GetHashCode(UserResearchedTechnology obj)
		{
			return EntityHelper.GetHashOfIntegers(new int[] { obj.UserId, obj.TechnologyId });
		}

		public bool Equals(UserResearchedTechnology other)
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
			return Equals(this, (UserResearchedTechnology)obj);
		}
	}
}
