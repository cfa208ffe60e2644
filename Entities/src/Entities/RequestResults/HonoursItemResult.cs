/*
 * One row of a ratings table, used for both alliances and commanders and for weekly or overall
 * lists as IsAlliance and IsOverall say, with its position, name and rating totals split by
 * source.
 */
using System;

namespace Entities.RequestResults
{
    [Serializable]
    public class HonoursItemResult
    {
        public int Id { get; set; }
        public int UserStationLevel { get; set; }
        public bool IsAlliance { get; set; }
        public bool IsOverall { get; set; }
        public int Position { get; set; }
        public string Name { get; set; }
        public long CurrentRating { get; set; }
        public long LastWeekRating { get; set; }
        public long ShipRating { get; set; }
        public long ModuleRating { get; set; }
        public long TechRating { get; set; }
        public long PVERating { get; set; }
        public long PVPRating { get; set; }
    }
}
