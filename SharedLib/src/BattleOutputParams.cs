/*
 * Holds a battle's outcome: the fleets that took part, an optional winning team id, and per-key
 * loot and rating dictionaries. Its marked reference members are picked up by
 * ProtobufSerializer.AddTypeToModel.
 */
using System.Collections.Generic;

namespace SharedLib
{
    public class BattleOutputParams
    {
        [Entities.HasValueForSerialization]
        public List<RealtimeUserFleet> UserFleetsOfBattle { get; set; }

        public int? WinnerTeamId { get; set; }

        [Entities.HasValueForSerialization]
        public Dictionary<int, Loot> UsersLoot { get; set; }

        /// <summary>
        /// UserId as a key
        /// </summary>
        [Entities.HasValueForSerialization]
        public Dictionary<int, long> UsersFinalAdditionalRating { get; set; }

        /// <summary>
        /// All three collections start empty, so readers can enumerate them right after
        /// construction without null checks.
        /// </summary>
        public BattleOutputParams()
        {
            UserFleetsOfBattle = new List<RealtimeUserFleet>();

            UsersLoot = new Dictionary<int, Loot>();
            UsersFinalAdditionalRating = new Dictionary<int, long>();
        }
    }
}
