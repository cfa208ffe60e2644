/*
 * Checks the shared Calculator and entity extension methods with small hand-built entities and no
 * server. Each assertion pins a formula to concrete numbers, so a change in a rule shows up as a
 * changed result. The Bonus helper supplies the bonus lists, and its value means seconds taken off
 * in some formulas and a percentage added in others.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entities;
using SharedLib;
using TestSupport;
using Xunit;

namespace SharedLibTests
{
	using PackageItem = Entities.PackageItem;

	/// <summary>
	/// Cost, time, stat and rating formulas of ships, modules and technologies, and the map
	/// movement the client and server share.
	/// </summary>
	public class FormulaTests
	{
		private static List<UserBonus> Bonus(double value)
		{
			// Only CurrentBonusValue is set. At 553, 30 takes 30 s off; at 560, 50 adds 50 % to
			// speed.
			return new List<UserBonus> { new UserBonus { CurrentBonusValue = value } };
		}

		[Fact]
		public void ShipCostsTimesAndStats()
		{
			var comp = new ShipComponents { ReqDarkMatter = 200, ConstructionTimeSec = 600, RatingPts = 10, Speed = 100, HitPoints = 40 };
			var urt = new UserResearchedTechnology { Level = 5 };
			// With no module and technology level 5, the dark-matter cost stays at the blueprint's
			// 200.
			Assert.Equal(200, Calculator.CalcShipConstructionReqDarkMatter(null, comp, urt));
			// Bonuses shorten construction in whole seconds, never below 10 s.
			Assert.Equal(570, Calculator.CalcShipConstructionTimeSec(null, comp, urt, Bonus(30)));
			Assert.Equal(10, Calculator.CalcShipConstructionTimeSec(null, comp, urt, Bonus(600)));
			// 2 ships x 600 s = 20 min at 5 imperials a minute.
			Assert.Equal(100, Calculator.CalcShipConstructionCostImperials(null, 2, comp, null));
			// A fractional quantity of 0.4 ships costs nothing.
			Assert.Equal(0, Calculator.CalcShipConstructionCostImperials(null, 0.4, comp, null));
			// Tech level 5 multiplies by 1.05 x 6 = 6.3: 6.3 x 10 x 1.2 = 75.6, truncated per ship.
			Assert.Equal(225, Calculator.CalcShipAddedRatingPts(null, 3, comp, urt, Bonus(20)));
			// Speed goes from 100 to 150 through the +50 % bonus alone; the technology level
			// leaves it as it is.
			Assert.Equal(150, Calculator.CalcShipSpeed(null, comp, urt, Bonus(50)));
			// With no bonuses, hit points stay at the blueprint's 40.
			Assert.Equal(40, Calculator.CalcShipHitPoints(null, comp, urt, null));
		}

		[Fact]
		public void ModuleCostsGrowPeriodicallyWithTheTrueLevel()
		{
			var mc = new ModuleComponents { ReqDarkMatter = 8, ReqSilver = 3, ConstructionTimeSec = 100, HitPoints = 100, InitMaxQuantity = 2, AdditionalPerLevelMaxQuantity = 1 };
			// With no module, the base requirements come back unchanged.
			Assert.Equal(8, Calculator.CalcModuleReqDarkMatter(null, mc));
			Assert.Equal(3, Calculator.CalcModuleReqSilver(null, mc));
			// Under construction the level already holds the target, so level 3 counts as 2.
			var module = new Module { Level = 3, IsUnderConstruction = true };
			Assert.Equal(2, module.GetModuleTrueLevel());
			// At true level 2, dark matter rises from 8 to 18, which is 2.25 times the base.
			Assert.Equal(18, Calculator.CalcModuleReqDarkMatter(module, mc));
			Assert.Equal(843.75, Calculator.CalcModuleConstructionOrUpgradeTimeSec(mc, 4));
			// A 90-second bonus against 100 s at level 0 would leave 10, which is also the floor.
			Assert.Equal(10, Calculator.CalcModuleConstructionOrUpgradeTimeSec(mc, 0, Bonus(90)));
			// Hit points at level 10 come to 1300 from a base of 100.
			Assert.Equal(1300, Calculator.CalcModuleHitPoints(new Module { Level = 10 }, mc, null));
			// The maximum count is 2 initially plus 1 for each of 3 levels, which gives 5.
			Assert.Equal(5, Calculator.GetModulesMaxCounts(3, mc));
		}

		[Fact]
		public void TechResearchTimeCostAndParameters()
		{
			var tech = new Technology { ResearchTimeSec = 100, ReqSilver = 100 };
			var researching = new UserResearchedTechnology { Level = 2, IsResearching = true };
			// With no research record, the base time of 100 s applies.
			Assert.Equal(100, Calculator.CalcTechResearchTimeSec(tech, null, null));
			Assert.Equal(150, Calculator.CalcTechResearchTimeSec(tech, researching, null));
			// A bonus larger than the 150 s still leaves 10 s.
			Assert.Equal(10, Calculator.CalcTechResearchTimeSec(tech, researching, Bonus(500)));
			// The cost is 2.25 times the base of 100, the same factor the module's dark matter
			// shows at true level 2 (8 to 18).
			Assert.Equal(225, Calculator.CalcTechResearchReqSilver(tech, new UserResearchedTechnology { Level = 2 }));
			// 600 s is 10 minutes, at the 5 imperials a minute seen in the ship costs.
			Assert.Equal(50, Calculator.CalcTechResearchCostImperials(new Technology { ResearchTimeSec = 600 }, null));
			// A level below zero keeps the base of 100, level 0 already gives 102, and levels 9 to
			// 10 jump from 1025 to 1155.
			Assert.Equal(new long[] { 100, 102, 1025, 1155 }, new[] { -1, 0, 9, 10 }.Select(l => Calculator.CalcTechAnyParamByLevel(100, l)));
			// With the same requirement of 2 and technology level 3, a base level of 4 fails and 5
			// passes.
			Assert.False(Calculator.IsHasRequiredBaseLvl(new Technology { ReqBaseLvl = 2 }, new UserResearchedTechnology { Level = 3 }, 4));
			Assert.True(Calculator.IsHasRequiredBaseLvl(new Technology { ReqBaseLvl = 2 }, new UserResearchedTechnology { Level = 3 }, 5));
		}

		[Fact]
		public void MiningFillsOnlyTheFreeCargoAndWarehousesProtectPerResource()
		{
			var comps = new List<ShipComponents> { new ShipComponents { Type = ShipType.MiningBarge, MiningPower = 600, Warehouse = 20 } };
			var ships = new List<Ship> { new Ship { Type = ShipType.MiningBarge, Quantity = 1.5 } };
			var urts = new List<UserResearchedTechnology>();
			// 1.5 barges mine 1.5 x 600 / 60 = 15 a step, while cargo counts whole barges: 2 x 20 = 40.
			Assert.Equal(15, new Fleet { SilverInWarehouse = 5 }.CalcMinedResourceQuantity(ships, comps, urts, null), 6);
			// 30 silver and 6 helium together fill 36 of the 40, so only 4 more fit; the free
			// space is shared across resources.
			Assert.Equal(4, new Fleet { SilverInWarehouse = 30, HeliumInWarehouse = 6 }.CalcMinedResourceQuantity(ships, comps, urts, null), 6);
			// A cargo already at 40 takes nothing more.
			Assert.Equal(0, new Fleet { AlloysInWarehouse = 40 }.CalcMinedResourceQuantity(ships, comps, urts, null), 6);

			var modules = new List<Module> { new Module { Type = ModuleType.SilverDepository }, new Module { Type = ModuleType.SilverDepository, Level = 1 } };
			var mcs = new List<ModuleComponents> { new ModuleComponents { Type = ModuleType.SilverDepository, WarehouseForSilver = 100 } };
			// The 250 protected comes from two depositories of 100 each, with the level-1 one
			// counting more.
			Assert.Equal(250, Calculator.CalcProtectedUserWarehouse(modules, mcs, ResourceType.Silver, null));
			// 300 silver minus 250 protected leaves 50 exposed.
			Assert.Equal(50, Calculator.CalcNotProtectedUserWarehouseResourcesCount(new User { Silver = 300 }, ResourceType.Silver, modules, mcs, null));
			// Silver under the protected amount gives 0, not a negative number.
			Assert.Equal(0, Calculator.CalcNotProtectedUserWarehouseResourcesCount(new User { Silver = 200 }, ResourceType.Silver, modules, mcs, null));
		}

		[Fact]
		public void UserRatingAddsModulesTechsShipsAndBattles()
		{
			var user = new User { RatingPVP = 3, RatingPVE = 4 };
			// The lookup groups both records under technology 1. The first, at level 0, gives 102,
			// the value CalcTechAnyParamByLevel(100, 0) shows above.
			var urts = new[] { new UserResearchedTechnology { TechnologyId = 1, Level = 0 }, new UserResearchedTechnology { TechnologyId = 1, Level = 9 } }.ToLookup(x => x.TechnologyId);
			long rating = Calculator.CalcUserRating(user,
				new List<Module> { new Module { Type = ModuleType.Embassy } },
				urts,
				new List<Ship> { new Ship { Type = ShipType.ScoutLS, Quantity = 2 } },
				new Dictionary<ModuleType, ModuleComponents> { { ModuleType.Embassy, new ModuleComponents { RatingPts = 10 } } },
				new Dictionary<int, Technology> { { 1, new Technology { RatingPts = 100 } } },
				new Dictionary<ShipType, ShipComponents> { { ShipType.ScoutLS, new ShipComponents { ReqTechnologyId = 1, RatingPts = 5 } } },
				null);
			// Only the first record of a technology counts: module 10 + tech 102 + ships 2 x 5.25 (truncated to 5) + 7.
			Assert.Equal(10 + 102 + 10 + 7, rating);
		}

		[Fact]
		public void ShopPricesDiscountsAndPurchasePeriods()
		{
			var cards = new List<Card> { new Card { Id = 1, CostImp = 20 }, new Card { Id = 2, CostImp = 30 } };
			// 4 × 20 + 4 × 30 gives 200.
			Assert.Equal(200, Calculator.CalcPackageBaseCost(new List<PackageItem> { new PackageItem { CardId = 1, Quantity = 4 }, new PackageItem { CardId = 2, Quantity = 4 } }, cards));
			// A price of 150 against a base of 200 is 25 % off.
			Assert.Equal(25, Calculator.CalcPackageDiscountPercentage(200, 150));
			// A base cost of 0 gives 0 % rather than a division by zero.
			Assert.Equal(0, Calculator.CalcPackageDiscountPercentage(0, 150));
			Assert.False(Calculator.IsInFirstPeriod(3, 3, 1));
			Assert.True(Calculator.IsInFirstPeriod(4, 3, 1));
			float minute;
			// 62 minutes is 2 minutes into the second 60-minute cycle, inside its 30-minute
			// purchase part. 45 minutes falls 15 minutes into the pause.
			Assert.True(Calculator.IsPackageNowInNotPausePeriod(new Package { StartDate = DateTime.Now.AddMinutes(-62), PurchaseTimeMin = 30, PurchasePauseTimeMin = 30 }, out minute));
			Assert.False(Calculator.IsPackageNowInNotPausePeriod(new Package { StartDate = DateTime.Now.AddMinutes(-45), PurchaseTimeMin = 30, PurchasePauseTimeMin = 30 }, out minute));
			// A purchase this month keeps the count of 3; a month earlier, the count starts again
			// at 0.
			Assert.Equal(3, Calculator.CalcUserPurchasesCountInThisMonth(new UserPackagePurchase { LastPurchaseDateTime = DateTime.Now, PackagePurchasesCountPerMonth = 3 }));
			Assert.Equal(0, Calculator.CalcUserPurchasesCountInThisMonth(new UserPackagePurchase { LastPurchaseDateTime = DateTime.Now.AddMonths(-1), PackagePurchasesCountPerMonth = 3 }));
			// The card's name is read as a ShipType member.
			Assert.Equal(ShipType.Whip, Calculator.GetCardShipType(new Card { Name = "ShipType.Whip" }));
		}

		[Fact]
		public void SpaceObjectsMoveTowardTheirDestinationAndStopOnIt()
		{
			float x = 0, y = 0;
			// Speed is in thousandths of a map unit per second.
			Assert.False(Calculator.CalcSpaceObjectNewCoords(1, 1000, ref x, ref y, 3, 4));
			Assert.Equal(0.6f, x, 4);
			Assert.Equal(0.8f, y, 4);
			// Ten seconds would cover 10 units against the 4 left, so it stops on (3, 4) and
			// reports arrival.
			Assert.True(Calculator.CalcSpaceObjectNewCoords(10, 1000, ref x, ref y, 3, 4));
			Assert.Equal(new[] { 3f, 4f }, new[] { x, y });
			// With no destination, nothing moves and false is returned.
			Assert.False(Calculator.CalcSpaceObjectNewCoords(10, 1000, ref x, ref y, null, null));
			Assert.Equal(new[] { 3f, 4f }, new[] { x, y });
			// A target at (10, 10) going up at 1 is met, at a speed of 2 from (0, 0), on its course where both arrive together.
			Assert.True(Calculator.GetInterceptPos(new OpenTK.Vector3d(10, 10, 0), new OpenTK.Vector3d(0, 1, 0), new OpenTK.Vector3d(), 2, out var meet));
			Assert.Equal(10f, meet.X, 2);
			// The meeting point's distance from the origin equals speed 2 times the target's
			// travel time, meet.Y − 10.
			Assert.Equal(2 * (meet.Y - 10), OpenTK.Vector3d.Distance(meet, new OpenTK.Vector3d()), 2);

			// 5 units at 1 unit a second take 5 s.
			Assert.Equal(TimeSpan.FromSeconds(5), Calculator.GetDestinationTimeSec(0, 0, 3, 4, 1000));
			var galaxies = new List<Galaxy> { new Galaxy { Id = 1 }, new Galaxy { Id = 2, OffsetX = 5000 } };
			// Galaxy 2 starts at x 5000, so x 6000 falls in it and x 4000 in galaxy 1.
			Assert.Equal(2, Calculator.GetGalaxyByCoords(galaxies, 6000, 100).Id);
			Assert.Equal(1, Calculator.GetGalaxyByCoords(galaxies, 4000, 100).Id);
		}

		[Fact]
		public void FleetSpeedIsItsSlowestShipAndGeneralsAreCapped()
		{
			var comps = new List<ShipComponents> { new ShipComponents { Type = ShipType.ScoutLS, Speed = 300 }, new ShipComponents { Type = ShipType.MiningBarge, Speed = 80 } };
			// The barge's speed of 80 is below the scout's 300, so the fleet moves at 80.
			Assert.Equal(80, Calculator.CalcFleetSpeed(new List<Ship> { new Ship { Type = ShipType.ScoutLS }, new Ship { Type = ShipType.MiningBarge } }, comps, null, null));
			Assert.Equal(SharedConstants.fleetSpeedWithoutShips, Calculator.CalcFleetSpeed(new List<Ship>(), comps, null, null));
			// A bonus of 10 gives 15 generals; a huge one is held at the maximum.
			Assert.Equal(15, Calculator.CalcMaxGenerals(Bonus(10)));
			Assert.Equal(SharedConstants.MaxGeneralsCount, Calculator.CalcMaxGenerals(Bonus(10000)));
			// A Company and a Division together need 6 generals.
			Assert.Equal(6, Calculator.CalcCurrentGeneralsCount(new List<Fleet> { new Fleet { FleetType = FleetType.Company }, new Fleet { FleetType = FleetType.Division } }));
			// Every fleet type has its creation bonus and generals count, so none throws.
			foreach (FleetType type in Enum.GetValues(typeof(FleetType)))
				Assert.True(type.GetFleetTypeGeneralsRequired() > 0 && type.GetBonusTypeOfFleetType() >= BonusType.AbilityToCreateCompanyFleetType);
		}

		[Fact]
		public void AllianceNumbersAddMembersAndTheirTypesBonuses()
		{
			var db = new MemoryDbWorker();
			var alliance = new Alliance { Id = 2, Type = AllianceType.Socialism };
			var users = new List<User> { new User { Id = 1, AllianceId = 2, RatingOverall = 100 }, new User { Id = 2, AllianceId = 2, RatingOverall = 50 }, new User { Id = 3, RatingOverall = 1000 } };
			var socialism = new List<UserBonus> { new UserBonus { UserId = 1, CurrentBonusValue = 7 }, new UserBonus { UserId = 3, CurrentBonusValue = 9 } };
			// 157 matches the two members' 100 and 50 plus member 1's socialism bonus of 7. User 3
			// has no alliance, and the other three lists, at 1000 each, add nothing here.
			Assert.Equal(157, alliance.CalcRatingPts(users, Bonus(1000), Bonus(1000), socialism, Bonus(1000)));
			Assert.Equal(8, alliance.CalcMaxNumberOfMembers(Bonus(3)));
			Assert.True(Calculator.IsUserFromOneAlliance(users[0], users[1]));
			// Two users without an alliance do not count as sharing one.
			Assert.False(Calculator.IsUserFromOneAlliance(users[2], new User()));

			// Both stored bonuses are flagged for alliances, so GetAllianceBonuses returns them in
			// the order shown.
			db.With(new Bonus { Id = 1, Type = BonusType.IncreaseWeaponsDamage, IsForAlliance = true },
				new Bonus { Id = 2, Type = BonusType.IncreaseShipsSpeed, IsForAlliance = true, Value = 10 });
			Assert.Equal(new[] { BonusType.IncreaseWeaponsDamage, BonusType.IncreaseShipsSpeed },
				db.Repo.BonusRepo.GetAllianceBonuses(AllianceType.Socialism).Select(b => b.Type));
			// The democratic speed bonus is fixed at 50 whatever is stored.
			Assert.Equal(50, db.Repo.BonusRepo.GetAllianceBonuses(AllianceType.Democratic).Last().Value);
		}
	}
}
