/*
 * One rating row, flagged as alliance or not and overall or not, with position, name, and current
 * and last-week ratings.
 */
using System;

namespace SharedLib.RequestResults
{
	[Serializable()]
	public class HonoursItemResult
	{
		public int Id { get; set; }
		public bool IsAlliance { get; set; }
		public bool IsOverall { get; set; }
		public int Position { get; set; }
		public string Name { get; set; }
		public long CurrentRating { get; set; }
		public long LastWeekRating { get; set; }
	}
}
