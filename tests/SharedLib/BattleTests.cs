/*
 * Runs the server-side wave battle on an in-memory database until it finishes and checks what it
 * wrote back: winner, losses, removed fleets, ships and modules, cleared battle flags, ratings and
 * log entries. The ServerBattle subclass marks both sides ready after every round, so the battle
 * advances with no clients. Two tests call the static tactics-grid filler directly. They check
 * where it puts ships by class, and that it stops once its rows are full.
 */
using System.Collections.Generic;
using System.Linq;
using Entities;
using SharedLib;
using SharedLib.Data;
using TestSupport;
using Xunit;

namespace SharedLibTests
{
	/// <summary>
	/// The wave battle as the server runs it, and the tactics grid it fills.
	/// </summary>
	public class BattleTests
	{
		/// <summary>
		/// The server side: both users report ready as soon as a round is over.
		/// </summary>
		private class ServerBattle : Battle
		{
			/// <summary>
			/// The second test passes null for the defender fleet. There, user 2 fights only with
			/// modules.
			/// </summary>
			public ServerBattle(IDbWorker db, int? defenderFleetId = 20) : base(true, db, 1, 2, defenderFleetId, 1, 10, 1) { }

			protected override void SetUserReadyState()
			{
				// Setting both flags lets the next round start at once instead of waiting for
				// players.
				IsAttackerReadyToNextRound = IsDefenderReadyToNextRound = true;
			}
		}

		[Fact]
		public void FleetBattleEndsWithTheWeakerAttackerDestroyed()
		{
			// The scouts deal 1 damage and the fighters deal 1000 against 10 hit points each, so
			// the attacker must lose.
			var db = new MemoryDbWorker()
				.With(new User { Id = 1, RatingOverall = 1000, IsInBattle = true }, new User { Id = 2, RatingOverall = 1000 })
				.With(new ShipComponents { Type = ShipType.ScoutLS, HitPoints = 10, PrimaryDmg = 1, PrimaryArmamentType = ArmamentType.Laser, Speed = 1000, RatingPts = 10 },
					new ShipComponents { Type = ShipType.FighterLS_ES, HitPoints = 10, PrimaryDmg = 1000, PrimaryArmamentType = ArmamentType.Laser, Speed = 1000 })
				.With(new Fleet { Id = 10, UserId = 1, IsInBattle = true }, new Fleet { Id = 20, UserId = 2, IsInBattle = true })
				// The attacker's line is mirrored, so its centre cell faces the defender's second stack.
				.With(new Ship { Id = 11, UserId = 1, FleetId = 10, Type = ShipType.ScoutLS, Quantity = 10 },
					new Ship { Id = 21, UserId = 2, FleetId = 20, Type = ShipType.FighterLS_ES, Quantity = 12 },
					new Ship { Id = 22, UserId = 2, FleetId = 20, Type = ShipType.FighterLS_ES, Quantity = 12 });
			var battle = new ServerBattle(db);
			bool finished = false;
			// The finish event is the only signal the loop stops on.
			battle.OnFinishEvent += b => finished = true;

			battle.Start();
			// At most 20000 steps of 0.05 seconds, which is 1000 simulated seconds, before the
			// test fails on the next assert.
			for (int i = 0; i < 20000 && !finished; i++)
				battle.Update(0.05f);

			Assert.True(finished);
			var result = battle.BattleResult;
			Assert.Equal(2, result.WinnerUser.Id);
			// Lost is fractional, so it is compared to six decimal places. All 10 scouts are gone.
			Assert.Equal(10, result.AttackerLostShips[ShipType.ScoutLS].Lost, 6);
			// The destroyed fleet and ship are deleted from the repository, not kept at zero.
			Assert.Null(db.Repo.FleetRepo.GetById(10));
			Assert.Null(db.Repo.ShipRepo.GetById(11));
			// The surviving defender fleet and the attacker both leave battle state.
			Assert.False(db.Repo.FleetRepo.GetById(20).IsInBattle);
			Assert.False(db.Repo.UserRepo.GetById(1).IsInBattle);
			// The attacker loses 10 ships x 10 points; the winner gains what the loser lost.
			Assert.Equal(900, db.Repo.UserRepo.GetById(1).RatingOverall);
			Assert.Equal(1100, db.Repo.UserRepo.GetById(2).RatingOverall);
			// The winner gets exactly one log entry, of the loot type.
			Assert.Equal(LogActionType.BattleWinLoot, db.Repo.LogEntryRepo.GetAll().Single(x => x.UserId == 2).Type);
			// The stack the attacker's centre faced took losses.
			Assert.True(db.Repo.ShipRepo.GetById(22).Quantity < 12);
		}

		[Fact]
		public void ABeatenBaseLosesItsDestroyedModules_AndMovesWithinTheMap()
		{
			var db = new MemoryDbWorker()
				.With(new User { Id = 1, IsInBattle = true }, new User { Id = 2, IsInBattle = true })
				.With(new ShipComponents { Type = ShipType.FighterLS_ES, HitPoints = 10, PrimaryDmg = 1000, PrimaryArmamentType = ArmamentType.Laser, Speed = 100 })
				.With(new ModuleComponents { Type = ModuleType.LaserArmament, HitPoints = 100 })
				.With(new Fleet { Id = 10, UserId = 1, IsInBattle = true })
				.With(new Ship { Id = 11, UserId = 1, FleetId = 10, Type = ShipType.FighterLS_ES, Quantity = 12 })
				// The attacker's line is mirrored: its last column flies down the line of the modules.
				.With(new ShipTacticsPosition { ShipId = 11, WaveRowIndex = 0, WaveColumnIndex = 7, Quantity = 12 })
				.With(new Module { Id = 1, UserId = 2, Type = ModuleType.LaserArmament, Level = 1 }, new Module { Id = 2, UserId = 2, Type = ModuleType.LaserArmament, Level = 1 });
			// Null defender fleet: the attacker fights user 2's two laser modules.
			var battle = new ServerBattle(db, null);
			bool finished = false;
			battle.OnFinishEvent += b => finished = true;

			battle.Start();
			for (int i = 0; i < 20000 && !finished; i++)
				battle.Update(0.05f);

			Assert.True(finished);
			Assert.Equal(1, battle.BattleResult.WinnerUser.Id);
			// Both modules had 100 hit points against 1000 damage, and the destroyed ones are
			// removed.
			Assert.Empty(db.Repo.ModuleRepo.GetUserModulesOfType(2, ModuleType.LaserArmament));
			// No free yellow giant is left, so the station moves to a point of the map.
			Assert.InRange(db.Repo.UserRepo.GetById(2).CoordX, 0, SharedConstants.GalaxyMapSize);
		}

		[Fact]
		public void TacticsGridFillsFromTheCentreByShipClass()
		{
			// Ship 5 already holds cell (0,4) with 2 ships.
			var existing = new List<ShipTacticsPosition> { new ShipTacticsPosition { ShipId = 5, WaveRowIndex = 0, WaveColumnIndex = 4, Quantity = 2 } };
			var ships = new List<Ship>
			{
				new Ship { Id = 5, Type = ShipType.ScoutLS, Quantity = 5 },
				new Ship { Id = 1, Type = ShipType.ScoutBL, Quantity = 1 },
				new Ship { Id = 2, Type = ShipType.BattleshipLSBLGN_ESTH, Quantity = 1 },
				new Ship { Id = 3, Type = ShipType.CruiserLSGN_ESTH, Quantity = 1 },
				new Ship { Id = 4, Type = ShipType.FighterLS_ES, Quantity = 1 },
			};

			var cells = Battle.AssignShipsAutoTacticsPositions(existing, ships);

			// Ship 5 keeps its cell, and its quantity grows to its full 5. Light ships fill row 0
			// from the centre: column 3, then column 5. The cruiser goes to row 1, column 4, and
			// the battleship to row 2, column 4.
			Assert.Equal(new[] { "5:0:4:5", "1:0:3:1", "2:2:4:1", "3:1:4:1", "4:0:5:1" },
				cells.Select(c => c.ShipId + ":" + c.WaveRowIndex + ":" + c.WaveColumnIndex + ":" + c.Quantity));
		}

		[Fact]
		public void TacticsGridStopsWhenARowAndItsFallbacksAreFull()
		{
			// Twenty-five single light ships, one more than the grid holds.
			var ships = Enumerable.Range(1, 25).Select(i => new Ship { Id = i, Type = ShipType.ScoutLS, Quantity = 1 }).ToList();
			var cells = Battle.AssignShipsAutoTacticsPositions(new List<ShipTacticsPosition>(), ships);
			// Three rows of eight give 24 cells, so the 25th ship is left out.
			Assert.Equal(24, cells.Count);
			// Light ships fill row 0, then spill into rows 1 and 2.
			Assert.Equal(new[] { 8, 8, 8 }, cells.GroupBy(c => c.WaveRowIndex).OrderBy(g => g.Key).Select(g => g.Count()));
		}
	}
}
