/*
 * Holds an alliance's statistics: its entity, star system, rating and rank, member counts, member
 * users, and bonuses alongside a list of float values.
 */
using System.Collections.Generic;

namespace SharedLib.RequestResults
{
	public class AllianceStatResult
	{
		[HasValueForSerialization()]
		public Entities.Alliance Alliance { get; set; }
		/// <summary>
		/// StarSystem is a plain int value, not an entity reference like Alliance.
		/// </summary>
		public int StarSystem { get; set; }
		public long OverallRating { get; set; }
		public int PositionInRating { get; set; }
		public int MembersCurrent { get; set; }
		public long MembersMax { get; set; }

		[HasValueForSerialization()]
		public List<Entities.User> Users { get; set; }

		[HasValueForSerialization()]
		public List<Entities.Bonus> Bonuses { get; set; }

		[HasValueForSerialization()]
		public List<float> BonusValues { get; set; }
	}
}
