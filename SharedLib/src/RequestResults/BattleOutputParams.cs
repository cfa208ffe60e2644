/*
 * Collects a battle's outcome: both users and fleets, winner and loser, rating points, lost and
 * surviving counts per ship or module type, and loot amounts including a card.
 */
using System.Collections.Generic;

namespace SharedLib.RequestResults
{
	public class BattleOutputParams
	{
		/// <summary>
		/// Creates the three loss dictionaries empty so callers can add entries without null
		/// checks, while the other references stay null until set.
		/// </summary>
		public BattleOutputParams()
		{
			this.AttackerLostShips = new Dictionary<Entities.ShipType, LostAndSurivied>();
			this.DefenderLostShips = new Dictionary<Entities.ShipType, LostAndSurivied>();
			this.DefenderLostModules = new Dictionary<Entities.ModuleType, LostAndSurivied>();
		}

		public Entities.User AttackerUser { get; set; }
		public Entities.User DefenderUser { get; set; }
		public Entities.Fleet AttackerFleet { get; set; }
		public Entities.Fleet DefenderFleet { get; set; }
		public Entities.User WinnerUser { get; set; }
		public Entities.User LoserUser { get; set; }

		public long AttackerRatingPts { get; set; }
		public long DefenderRatingPts { get; set; }

		public Dictionary<Entities.ShipType, LostAndSurivied> AttackerLostShips { get; set; }
		public Dictionary<Entities.ShipType, LostAndSurivied> DefenderLostShips { get; set; }

		public Dictionary<Entities.ModuleType, LostAndSurivied> DefenderLostModules { get; set; }

		public long DarkMatterLoot { get; set; }
		public long SilverLoot { get; set; }
		public long AlloysLoot { get; set; }
		public long ElectronicsLoot { get; set; }
		public long HeliumLoot { get; set; }
		public Entities.Card CardLoot { get; set; }
		public long CardLootQuantity { get; set; }

		/// <summary>
		/// Pairs lost and surviving amounts as doubles.
		/// </summary>
		public struct LostAndSurivied
		{
			/// <summary>
			/// Chains to this() so both auto-properties are initialized before being assigned in a
			/// struct constructor.
			/// </summary>
			public LostAndSurivied(double lost, double survived) : this()
			{
				this.Lost = lost;
				this.Survived = survived;
			}
			public double Lost { get; set; }
			public double Survived { get; set; }
		}
	}
}
