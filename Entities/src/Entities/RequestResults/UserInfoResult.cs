/*
 * Profile data for one user sent in a single reply: the user, their rating place, the Ids of
 * alliances that invited them, and their ships, modules and bonuses.
 */
using System.Collections.Generic;

namespace Entities.RequestResults
{
    public class UserInfoResult
    {
        [HasValueForSerialization] public User User { get; set; }
        public int PositionInRating { get; set; }
        [HasValueForSerialization] public List<int> InvitedToAllianceIds { get; set; }
        [HasValueForSerialization] public List<Ship> Ships { get; set; }
        [HasValueForSerialization] public List<Module> Modules { get; set; }
        [HasValueForSerialization] public List<UserBonus> UserBonuses { get; set; }
    }
}
