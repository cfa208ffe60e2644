/*
 * Gathers an alliance's statistics for one reply: the alliance itself, its star system, rating and
 * place, and current and maximum member counts. Alongside these come the member list, online flags
 * and the alliance bonuses. Reference and collection properties carry HasValueForSerialization,
 * while plain numbers do not.
 */
using System.Collections.Generic;

namespace Entities.RequestResults
{
    public class AllianceStatResult
    {
        [HasValueForSerialization] public Alliance Alliance { get; set; }
        public int StarSystem { get; set; }
        public long OverallRating { get; set; }
        public int PositionInRating { get; set; }
        public int MembersCurrent { get; set; }
        public long MembersMax { get; set; }
        [HasValueForSerialization] public Dictionary<int, bool> IsUserOnline { get; set; }
        [HasValueForSerialization] public List<User> Users { get; set; }
        [HasValueForSerialization] public List<Bonus> Bonuses { get; set; }
        [HasValueForSerialization] public List<float> BonusValues { get; set; }
    }
}
