/*
 * Bundles a user with their rating position, ids of alliances that invited them, and their ships,
 * modules and bonuses.
 */
using System.Collections.Generic;

namespace SharedLib.RequestResults
{
	public class UserInfoResult
	{
		[HasValueForSerialization()]
		public Entities.User User { get; set; }
		public int PositionInRating { get; set; }

		/// <summary>
		/// Only ids are carried here, not alliance entities.
		/// </summary>
		[HasValueForSerialization()]
		public List<int> InvitedToAllianceIds { get; set; }

		[HasValueForSerialization()]
		public List<Entities.Ship> Ships { get; set; }

		[HasValueForSerialization()]
		public List<Entities.Module> Modules { get; set; }

		[HasValueForSerialization()]
		public List<Entities.UserBonus> UserBonuses { get; set; }
	}
}
