/*
 * Checks shared-library code that reads or keeps state: repository queries and permanent-bonus
 * recomputation over an in-memory store, the task queue's ordering and failure handling, enum and
 * lookup helpers, request-code attributes, and the clock offset. Stores are seeded with chained
 * With calls and read back through their RepoContainer.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entities;
using SharedLib;
using SharedLib.Attributes;
using TestSupport;
using Xunit;

namespace SharedLibTests
{
	/// <summary>
	/// Repository queries and the recomputation of permanent bonuses over the store.
	/// </summary>
	public class RepositoryTests
	{
		private readonly MemoryDbWorker db = new MemoryDbWorker();

		[Fact]
		public void QueriesFilterTheStore()
		{
			// User 1 sits on star 2, so of galaxy 1's two yellow giants only star 1 is expected
			// free; star 3 is another type and star 4 is in another galaxy.
			db.With(new User { Id = 1, GalaxyId = 1, StarId = 2 }, new User { Id = 2, IsDeleted = true })
				.With(new Star { Id = 1, GalaxyId = 1, Type = StarType.YellowGiant }, new Star { Id = 2, GalaxyId = 1, Type = StarType.YellowGiant },
					new Star { Id = 3, GalaxyId = 1, Type = StarType.RedDwarf }, new Star { Id = 4, GalaxyId = 2, Type = StarType.YellowGiant })
				.With(new Ship { Id = 5, UserId = 1, Quantity = 1 }, new Ship { Id = 6, UserId = 1, FleetId = 3, Quantity = 1 })
				.With(new Fleet { Id = 7, DestCoordX = 1, DestCoordY = 1 }, new Fleet { Id = 8, StarId = 1, DestCoordX = 1, DestCoordY = 1 }, new Fleet { Id = 9 });
			var repo = db.Repo;

			Assert.Null(repo.UserRepo.GetById(2));
			Assert.Equal(new[] { 1 }, repo.StarRepo.GetNotOccupiedYellowGiantsInGalaxy(1).Select(s => s.Id));
			// Fleet id 0 stands for the station's ships, like null.
			Assert.Equal(new[] { 5 }, repo.ShipRepo.GetUserShipsInFleet(1, 0).Select(s => s.Id));
			// Ship 6 is in fleet 3 and ship 5 is in no fleet, so each query picks out one of them.
			Assert.Equal(new[] { 6 }, repo.ShipRepo.GetUserShipsNotInBaseDefenceFleet(1).Select(s => s.Id));
			// Fleet 7 has a destination and no star, fleet 8 has a destination but sits at star 1,
			// and fleet 9 has no destination; only 7 counts as moving.
			Assert.Equal(new[] { 7 }, repo.FleetRepo.GetMovingFleets().Select(f => f.Id));
		}

		[Fact]
		public void PermanentBonusesAreRebuiltFromModulesTechsAndAlliance()
		{
			var user = new User { Id = 1, AllianceId = 4 };
			var stale = new UserBonus { Id = 50, UserId = 1, BonusId = 1, CurrentBonusValue = 99 };
			db.With(user).With(new Alliance { Id = 4, Type = AllianceType.Dictatorship }).With(stale)
				.With(new Bonus { Id = 1, Type = BonusType.IncreaseResourcesMining, Value = 5 },
					new Bonus { Id = 2, Type = BonusType.IncreaseShipsSpeed, Value = 3 },
					new Bonus { Id = 3, Type = BonusType.IncreaseShipsHitpoints, Value = 20, IsForAlliance = true, DurationHour = 24 },
					new Bonus { Id = 4, Type = BonusType.IncreaseWeaponsDamage, Value = 2, IsForAlliance = true })
				.With(new ModuleComponents { Type = ModuleType.SilverMinerDrone, ProvidedBonusId = 1 })
				.With(new Module { UserId = 1, Type = ModuleType.SilverMinerDrone }, new Module { UserId = 1, Type = ModuleType.SilverMinerDrone, Level = 2 })
				.With(new Technology { Id = 6, ProvidedBonusId = 2 })
				.With(new UserResearchedTechnology { UserId = 1, TechnologyId = 6, Level = 3 });

			// Rows already stored come back with their Id (50) and are changed in place, while new
			// rows have Id 0, which is how the test tells them apart.
			var bonuses = Calculator.RecalculateUserPermamentBonusesAndGetChanged(db.Repo, user);

			// Modules at levels 0 and 2 give 5 x 1 + 5 x 2; the stale value is dropped.
			Assert.Equal(15, stale.CurrentBonusValue);
			// The store holds the same instance, so the repository row shows the new value too.
			Assert.Equal(15, db.Repo.UserBonusRepo.GetById(50).CurrentBonusValue);
			var added = bonuses.Where(b => b.Id == 0).OrderBy(b => b.BonusId).ToList();
			// Bonus 1 comes from the modules and already had row 50; bonus 2 comes from the
			// technology, and 3 and 4 are the alliance's.
			Assert.Equal(new[] { 2, 3, 4 }, added.Select(b => b.BonusId));
			// Tech level 3 gives 3 x 3; the dictatorship's own bonuses come at their stored value.
			Assert.Equal(new double[] { 9, 20, 2 }, added.Select(b => b.CurrentBonusValue));
			Assert.Null(added[0].ExpirationDate);
			// A timed bonus becomes a new row that expires after its duration.
			Assert.InRange(added[1].ExpirationDate.Value, SharedTime.Now.AddHours(23.9), SharedTime.Now.AddHours(24));
		}
	}

	public class QueueAndProtocolTests
	{
		[Fact]
		public void TasksRunInOrderIncludingThoseAddedWhileRunning()
		{
			var queue = new TasksQueue();
			var log = new List<string>();
			queue.Add(() => log.Add("a"));
			// The extra arguments "b" and 2 are handed to the delegate, and the task queues a
			// third one while the queue is running.
			queue.Add((s, n) => { log.Add(s + n); queue.Add(() => log.Add("c")); }, "b", 2);
			Assert.Empty(log);
			queue.Execute();
			// The task added mid-pass still runs within the same Execute call.
			Assert.Equal(new[] { "a", "b2", "c" }, log);
		}

		[Fact]
		public void FailingTaskStopsThePassAndLeavesTheRestQueued()
		{
			var queue = new TasksQueue();
			var log = new List<string>();
			queue.Add<string>(s => { throw new InvalidOperationException(s); }, "boom");
			queue.Add(() => log.Add("after"));
			// The task's exception arrives wrapped in TargetInvocationException, with the original
			// as its inner exception.
			var error = Assert.Throws<System.Reflection.TargetInvocationException>(() => queue.Execute());
			Assert.Equal("boom", error.InnerException.Message);
			Assert.Empty(log);
			queue.Execute();
			// The second pass runs only the remaining task; had the failed one stayed queued, it
			// would have thrown again.
			Assert.Equal(new[] { "after" }, log);
		}

		[Fact]
		public void EnumHelpersReadDescriptionKeysAndPickItems()
		{
			Assert.Equal("ShipType.Whip", ShipType.Whip.GetLName());
			Assert.Equal("ShipType.Whip.Description", ShipType.Whip.GetDescription());
			Assert.Equal("ShipType.Whip.Deep", ShipType.Whip.GetDeepDescription());
			// BanType.Chat is expected to have no key, which gives an empty string.
			Assert.Equal(string.Empty, BanType.Chat.GetLName());
			Assert.Equal(FleetType.Army, "army".ToEnum<FleetType>());
			Assert.Equal(typeof(Card), "Card".GetTypeByName());
			Assert.Null("NoSuchEntity".GetTypeByName());
			Assert.Equal(0, Utils.IncrementEnumIndex<ResourceType>(4));
			var items = new[] { "a", "b", "c", "d" };
			Assert.Equal(Utils.GetRandomItemByProgressionFunction(items, 7), Utils.GetRandomItemByProgressionFunction(items, 7));
			// Only the last item has a non-negative weight, so it is the one picked; when every
			// weight is -1 the call throws a plain Exception, since Assert.Throws needs the exact
			// type.
			Assert.Equal("d", Utils.GetRandomItem(items, new double[] { -1, -1, -1, 0 }, 3));
			Assert.Throws<Exception>(() => Utils.GetRandomItem(items, new double[] { -1, -1, -1, -1 }, 3));
		}

		[Fact]
		public void RequestCodesCarryTheirAccessAttributes()
		{
			Assert.True(RequestCode.Ping.IsHasAttribute<ReadOnlyRequestAttribute>());
			Assert.True(RequestCode.Ping.IsHasAttribute<NotAuthorizatedUserAttribute>());
			Assert.True(RequestCode.GetUser.IsHasAttribute<ReadOnlyRequestAttribute>());
			Assert.False(RequestCode.GetUser.IsHasAttribute<NotAuthorizatedUserAttribute>());
			// Cast<byte> unboxes each value, which needs byte as the underlying type; equal counts
			// before and after Distinct mean no two codes share a value.
			Assert.Equal(Enum.GetValues(typeof(RequestCode)).Length, Enum.GetValues(typeof(RequestCode)).Cast<byte>().Distinct().Count());
			Assert.Empty(SharedSettings.FixedEntities.Intersect(SharedSettings.UserRelatedEntities));
		}
	}

	/// <summary>
	/// The shared clock's offset is process-wide, so this runs in the shared-state collection.
	/// </summary>
	[Collection(SharedStateCollection.Name)]
	public class SharedTimeTests
	{
		[Fact]
		public void OffsetMovesNowForwardAndStoredTimesBack()
		{
			var stored = new DateTime(2020, 1, 1, 12, 0, 0);
			try
			{
				SharedTime.OffsetSec = 3600;
				// A one-hour offset puts Now about 60 minutes ahead; the 59 to 61 minute range
				// absorbs the time between the two clock reads.
				Assert.InRange(SharedTime.Now - DateTime.Now, TimeSpan.FromMinutes(59), TimeSpan.FromMinutes(61));
				Assert.Equal(stored.AddHours(-1), stored.FromDbTime());
				// A poll is finished once its duration has passed on the shared clock.
				var db = new MemoryDbWorker().With(new Poll { Id = 1, StartDate = DateTime.Now.AddHours(-1.5) });
				// The poll started 1.5 hours before the local clock, which is 2.5 hours before the
				// shifted shared clock.
				Assert.Single(db.Repo.PollRepo.GetFinishedPolls());
			}
			finally
			{
				// Reset in finally so that a failed assertion does not leave the shifted clock to
				// later tests in the collection.
				SharedTime.OffsetSec = 0;
			}
			Assert.Equal(stored, stored.FromDbTime());
		}
	}
}
