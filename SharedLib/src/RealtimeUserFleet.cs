/*
 * One user's fleet in a realtime battle: team, user and optional fleet id, control flags, loot,
 * rating points and its ship and module lists. Both constructors start with autopilot on,
 * IsWantData off and empty lists.
 */
using System.Collections.Generic;
using OpenTK;

namespace SharedLib
{
    public class RealtimeUserFleet
    {
        /// <summary>
        /// Unlike the other constructor, this one leaves Loot null.
        /// </summary>
        public RealtimeUserFleet()
        {
            IsAutopilot = true;
            IsWantData = false;
            RealtimeShips = new List<RealtimeShipInFleet>();
            RealtimeModules = new List<RealtimeModule>();
        }

        public RealtimeUserFleet(int userId, int? fleetId, int teamId)
        {
            TeamId = teamId;
            FleetId = fleetId;
            UserId = userId;
            IsAutopilot = true;
            IsWantData = false;
            RealtimeShips = new List<RealtimeShipInFleet>();
            RealtimeModules = new List<RealtimeModule>();
            Loot = new Loot();
        }

        public bool IsAutopilot { get; set; }
        public bool IsWantData { get; set; }
        public int TeamId { get; set; }
        public int UserId { get; set; }

        public int? FleetId { get; set; }

        [Entities.HasValueForSerialization]
        public Loot Loot { get; set; }
        public double AdditionalDamagedRatingPts { get; set; }
        public double NegativeDamagedRatingPts { get; set; }
        /// <summary>
        /// The setter is private, so callers change the list's contents, not the list itself; both
        /// constructors create it.
        /// </summary>
        [Entities.HasValueForSerialization]
        public List<RealtimeShipInFleet> RealtimeShips { get; private set; }
        [Entities.HasValueForSerialization]
        public List<RealtimeModule> RealtimeModules { get; private set; }
    }
}
