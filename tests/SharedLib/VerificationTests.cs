/*
 * Runs the Verification rules and Calculator capacity checks against a store seeded afresh for
 * each test. The constructor stores one user (id 1, at star 1, 1000 silver, 100 imperials) and a
 * technology researched to level 5 that every module type requires. It also stores components for
 * a station, a cross chamber and an embassy, and a level-1 station at the origin. Each test then
 * adds rows or changes the stored user, and asserts the verdict and, where one is given, the
 * message key.
 */
using System.Collections.Generic;
using System.Linq;
using Entities;
using SharedLib;
using TestSupport;
using Xunit;

namespace SharedLibTests
{
	/// <summary>
	/// Rules that read the store: module placement and building, ships, fleets, alliances,
	/// research and crafting, each run against an in-memory store.
	/// </summary>
	public class VerificationTests
	{
		private readonly MemoryDbWorker db = new MemoryDbWorker();
		/// <summary>
		/// This instance is the one the store holds, so changing its fields in a test changes what
		/// every rule reads.
		/// </summary>
		private readonly User user = new User { Id = 1, StarId = 1, Silver = 1000, Imperials = 100 };

		public VerificationTests()
		{
			db.With(user)
				.With(new Technology { Id = 1, Name = "Technology.Alliances", Type = TechnologyType.Diplomacy })
				.With(new UserResearchedTechnology { UserId = 1, TechnologyId = 1, Level = 5 })
				.With(new ModuleComponents { Type = ModuleType.SpaceStation, Connections = 4, InitMaxQuantity = 1, ReqTechnologyId = 1 },
					new ModuleComponents { Type = ModuleType.ConnectionChamberCross, Connections = 4, InitMaxQuantity = 3, ReqTechnologyId = 1 },
					new ModuleComponents { Type = ModuleType.Embassy, Connections = 1, InitMaxQuantity = 1, ReqTechnologyId = 1, ReqSilver = 100 })
				.With(new Module { UserId = 1, Type = ModuleType.SpaceStation, Level = 1 });
		}

		/// <summary>
		/// A new Verification is made on each access, so every check reads the store as it is at
		/// that moment.
		/// </summary>
		private Verification Verify { get { return new Verification(db.Repo); } }

		private ModuleComponents Components(ModuleType type)
		{
			return db.Repo.ModuleComponentsRepo.GetByType(type);
		}

		[Fact]
		public void ModuleIsBuiltOnlyWhereItFacesAModuleThatFacesBack()
		{
			string msg;
			// At (0,1) the embassy's downward connection meets the station at the origin.
			Assert.True(Verify.CanConstructModule(out msg, user, 0, 1, ModuleRotation.Deg0, ModuleType.Embassy, Components(ModuleType.Embassy), true));
			// An embassy's single connection points down; at (1,0) nothing is below it.
			Assert.False(Verify.CanConstructModule(out msg, user, 1, 0, ModuleRotation.Deg0, ModuleType.Embassy, Components(ModuleType.Embassy), true));
			Assert.Equal("ModuleInfo.CantConstractInThisPlace", msg);
			// Turned by 180 degrees the connection points up, so below the station it links.
			Assert.True(Verify.CanBuildModuleInPlace(0, -1, ModuleRotation.Deg180, ModuleType.Embassy, db.Repo.ModuleRepo.GetUserModules(1)));
		}

		[Fact]
		public void ModuleBuildIsRefusedForLimitResourcesAndResearch()
		{
			string msg;
			var embassy = Components(ModuleType.Embassy);
			user.Silver = 99;
			// Silver 99 is one short of the embassy's 100.
			Assert.False(Verify.CanConstructModule(out msg, user, 0, 1, ModuleRotation.Deg0, ModuleType.Embassy, embassy, false));
			Assert.Equal("ModuleInfo.CantConstractNotEnoughResources", msg);

			user.Silver = 1000;
			// Marking the required technology as still being researched makes it count as not
			// studied.
			db.Repo.UserResearchedTechnologyRepo.GetByUserAndTechId(1, 1).IsResearching = true;
			Assert.False(Verify.CanConstructModule(out msg, user, 0, 1, ModuleRotation.Deg0, ModuleType.Embassy, embassy, false));
			Assert.Equal("ModuleInfo.CantConstractNotStadiedScience", msg);

			db.With(new Module { UserId = 1, Type = ModuleType.Embassy, CoordY = 1 });
			// The technology is still marked as researching, yet the limit message comes back, so
			// the quantity limit is checked first; the embassy at (0,1) already uses the only one
			// allowed.
			Assert.False(Verify.CanConstructModule(out msg, user, 0, 2, ModuleRotation.Deg0, ModuleType.Embassy, embassy, false));
			Assert.Equal("Verification.CantConstructModuleMaxReached", msg);
		}

		[Fact]
		public void DemolitionMustLeaveEveryNeighbourLinkedToTheStation()
		{
			var cross = new Module { UserId = 1, Type = ModuleType.ConnectionChamberCross, CoordY = 1 };
			var embassy = new Module { UserId = 1, Type = ModuleType.Embassy, CoordY = 2 };
			// The chain runs station (0,0), cross (0,1), embassy (0,2): removing the embassy cuts
			// nothing off, while removing the cross would strand the embassy.
			db.With(cross, embassy);
			var modules = db.Repo.ModuleRepo.GetUserModules(1).ToList();
			string msg;
			Assert.True(Verify.CanDemolishModule(user, Components(ModuleType.Embassy), embassy, modules, false, out msg));
			Assert.False(Verify.CanDemolishModule(user, Components(ModuleType.ConnectionChamberCross), cross, modules, false, out msg));
			Assert.Equal("Verification.CantDemolishModuleConnections", msg);
			// modules[0] is the station, which the constructor stored first, and as the base it is
			// refused.
			Assert.False(Verify.CanDemolishModule(user, Components(ModuleType.SpaceStation), modules[0], modules, false, out msg));
			Assert.Equal("Verification.CantDemolishModuleBase", msg);
		}

		[Fact]
		public void ShipsAreBuiltWithinShipyardResourcesAndAllianceBonusShips()
		{
			db.With(new Module { UserId = 1, Type = ModuleType.Spaceshipyard })
				.With(new ShipComponents { Type = ShipType.ScoutLS, ReqTechnologyId = 1, ReqCommandPoints = 1, ReqSilver = 10 },
					new ShipComponents { Type = ShipType.Whip, ReqTechnologyId = 1, ReqCommandPoints = 1 })
				.With(new Alliance { Id = 4, Type = AllianceType.Anarchy });
			var scout = db.Repo.ShipComponentsRepo.GetByType(ShipType.ScoutLS);
			var whip = db.Repo.ShipComponentsRepo.GetByType(ShipType.Whip);
			Assert.True(Verify.CanConstructShip(100, user, scout));
			// Scouts cost 10 silver each: 100 use exactly the user's 1000, while 101 would need
			// 1010.
			Assert.False(Verify.CanConstructShip(101, user, scout));

			// The Whip is the bonus ship of dictatorships only.
			Assert.False(Verify.CanConstructShip(1, user, whip));
			user.AllianceId = 4;
			Assert.False(Verify.CanConstructShip(1, user, whip));
			// The type is changed on the stored alliance instance, which the next check reads.
			db.Repo.AllianceRepo.GetById(4).Type = AllianceType.Dictatorship;
			Assert.True(Verify.CanConstructShip(1, user, whip));
		}

		[Fact]
		public void ShipsInFleetsAreCappedByTheBaseCapacity()
		{
			db.With(new ShipComponents { Type = ShipType.ScoutLS, ReqCommandPoints = 2 })
				.With(new Bonus { Id = 9, Type = BonusType.IncreaseNumOfCommanderPts })
				.With(new UserBonus { UserId = 1, BonusId = 9, CurrentBonusValue = 10 });
			// Base capacity: 500 points x 5 generals + 10 bonus points = 2510, i.e. 1255 scouts.
			Assert.True(Calculator.IsHaveNoMaxShips(db.Repo, 1, ShipType.ScoutLS, 1255));
			db.With(new Ship { UserId = 1, FleetId = 3, Type = ShipType.ScoutLS, Quantity = 0.5 });
			// Ships in fleets count whole: half a ship takes the points of one.
			Assert.False(Calculator.IsHaveNoMaxShips(db.Repo, 1, ShipType.ScoutLS, 1255));
			db.With(new Ship { UserId = 1, Type = ShipType.ScoutLS, Quantity = 100 });
			// 100 scouts at the station, in no fleet, are expected not to lower this cap: 1254
			// still fits.
			Assert.True(Calculator.IsHaveNoMaxShips(db.Repo, 1, ShipType.ScoutLS, 1254));
		}

		[Fact]
		public void FleetFormingNeedsTechGeneralsAndAFreeSlot()
		{
			string msg;
			// Without the bonus that unlocks the Company type, the refusal names the technology.
			Assert.False(Verify.CanFormFleet(user, FleetType.Company, out msg));
			Assert.Equal("Verification.TechNotOpened", msg);
			db.With(new Bonus { Id = 7, Type = BonusType.AbilityToCreateCompanyFleetType })
				.With(new UserBonus { UserId = 1, BonusId = 7, CurrentBonusValue = 1 });
			Assert.True(Verify.CanFormFleet(user, FleetType.Company, out msg));

			// A Division holds all 5 initial generals, so even a Company (1) no longer fits.
			db.With(new Fleet { UserId = 1, FleetType = FleetType.Division });
			Assert.False(Verify.CanFormFleet(user, FleetType.Company, out msg));
			Assert.Equal("Verification.CantFormFleet", msg);

			user.StarId = null;
			// With no star the user is refused even for the Base type, with its own message.
			Assert.False(Verify.CanFormFleet(user, FleetType.Base, out msg));
			Assert.Equal("Verification.NotInStar", msg);
		}

		[Fact]
		public void FleetWithShipsCannotBeDisbandedAndShipsMoveOnlyWithinCapacity()
		{
			var fleet = new Fleet { Id = 3, UserId = 1, StarId = 1, FleetType = FleetType.Company };
			db.With(fleet).With(new ShipComponents { Type = ShipType.ScoutLS, ReqCommandPoints = 100 })
				.With(new Ship { Id = 20, UserId = 1, FleetId = 3, Type = ShipType.ScoutLS, Quantity = 2 });
			string msg;
			// Fleet 3 holds 2 scouts, so disbanding is refused.
			Assert.False(Verify.CanDisbandFleet(user, fleet, out msg));
			Assert.Equal("Verification.CantDisbandFleetWithShips", msg);
			// A null fleet stands for the station's defence fleet, which cannot be disbanded.
			Assert.False(Verify.CanDisbandFleet(user, null, out msg));
			Assert.Equal("Verification.CantDisbandDefenceFleet", msg);

			var components = db.Repo.ShipComponentsRepo.GetAll().ToList();
			var none = new List<UserBonus>();
			// A Company holds 500 points: 2 ships (200) are in it, 3 more fit, 4 do not.
			Assert.True(Verify.CanAssignShipToFleet(user, ShipType.ScoutLS, new Fleet { StarId = 1 }, fleet, components, none, 3));
			Assert.False(Verify.CanAssignShipToFleet(user, ShipType.ScoutLS, new Fleet { StarId = 1 }, fleet, components, none, 4));
			// Ships sent back to the station are measured against the Base capacity.
			Assert.True(Verify.CanAssignShipToFleet(user, ShipType.ScoutLS, fleet, null, components, none, 2));
			// ...but only from a fleet at the station's star.
			Assert.False(Verify.CanAssignShipToFleet(user, ShipType.ScoutLS, new Fleet { StarId = 2 }, null, components, none, 2));
			fleet.IsInBattle = true;
			// A fleet in battle cannot hand ships back to the station, even from the station's
			// star.
			Assert.False(Verify.CanAssignShipToFleet(user, ShipType.ScoutLS, fleet, null, components, none, 2));
		}

		[Fact]
		public void AllianceMembershipFollowsTechModulesAndImperials()
		{
			Assert.False(Verify.CanJoinAlliance(user));
			db.With(new Module { UserId = 1, Type = ModuleType.Embassy });
			// Joining needs an embassy.
			Assert.True(Verify.CanJoinAlliance(user));
			Assert.False(Verify.CanCreateAlliance(user));
			db.With(new Module { UserId = 1, Type = ModuleType.Congress, IsUnderConstruction = true });
			// A Congress still under construction does not count towards creating an alliance.
			Assert.False(Verify.CanCreateAlliance(user));
			db.Repo.ModuleRepo.GetUserModulesOfType(1, ModuleType.Congress).Single().IsUnderConstruction = false;
			Assert.True(Verify.CanCreateAlliance(user));
			db.Repo.UserResearchedTechnologyRepo.GetByUserAndTechId(1, 1).Level = 4;
			// Creating also needs the technology at level 5; at level 4 it is refused.
			Assert.False(Verify.CanCreateAlliance(user));

			user.AllianceId = 2;
			// A member of an alliance cannot join another, but may leave while holding enough
			// imperials: 100 pass and 49 do not.
			Assert.False(Verify.CanJoinAlliance(user));
			Assert.True(Verify.CanLeaveAlliance(user));
			user.Imperials = 49;
			Assert.False(Verify.CanLeaveAlliance(user));
		}

		[Fact]
		public void ResearchRulesReadTheUsersTechnologies()
		{
			var tech = new Technology { Id = 2, ReqTechnologyId = 1, ReqSilver = 100 };
			db.With(tech);
			// Tech 2 requires tech 1, which the user has at level 5.
			Assert.True(Verify.IsUserResearchedReqTechnologyToLevel(user, tech));
			// The only technology row, tech 1, is not marked as researching.
			Assert.False(Verify.IsUserResearchingTech(user));
			db.With(new UserResearchedTechnology { UserId = 1, TechnologyId = 2, Level = 6, IsResearching = true });
			// Level 6 while researching is really level 5, which is not below the prerequisite's 5.
			Assert.False(Verify.IsUserResearchedReqTechnologyToLevel(user, tech));
			Assert.True(Verify.IsUserResearchingTech(user));

			// Level 5 costs 100 x 1.5 x 1.5 x 1.5 x 2.5 x 1.5 = 1265 silver.
			var urt = db.Repo.UserResearchedTechnologyRepo.GetByUserAndTechId(1, 2);
			user.Silver = 1265;
			// The product is 1265.625, yet 1265 is enough and 1264 is not, so the fractional part
			// is expected to be dropped.
			Assert.True(Verify.IsEnoughResourcesForTechnology(tech, user, urt));
			user.Silver = 1264;
			Assert.False(Verify.IsEnoughResourcesForTechnology(tech, user, urt));
		}

		[Fact]
		public void CraftingNeedsALabAFreeQueueSlotAndTheRecipeItems()
		{
			var item = new CraftItem { Id = 5, Type = CraftItemType.Card };
			db.With(item, new CraftItem { Id = 6, Type = CraftItemType.Silver })
				.With(new CraftItemReceipt { CraftItemId = 5, ReqCraftItemId = 6, Quantity = 300 });
			string msg;
			// Without a science lab, the module check fails first.
			Assert.False(Verify.CanCraft(db.Repo, user, item, 1, out msg));
			Assert.Equal("Craft.NoModule", msg);

			db.With(new Module { UserId = 1, Type = ModuleType.ScienceLab, Level = 9 });
			// Item 5 takes 300 of item 6, a silver-type item, per unit, and is expected to draw on
			// the user's silver: 3 units need 900 of the 1000, while 4 would need 1200.
			Assert.True(Verify.CanCraft(db.Repo, user, item, 3, out msg));
			Assert.False(Verify.CanCraft(db.Repo, user, item, 4, out msg));
			Assert.Equal("Craft.CantCraftNotEnoughItems", msg);

			// Below lab level 10 the queue holds one item, and an item is never queued twice.
			db.With(new UserCraftItem { UserId = 1, CraftItemId = 6, UnderConstructionQuantity = 1 });
			Assert.False(Verify.CanCraft(db.Repo, user, item, 1, out msg));
			// Item 6 now occupies the single slot of a level-9 lab.
			Assert.Equal("Craft.LevelError", msg);
			db.With(new UserCraftItem { UserId = 1, CraftItemId = 5, UnderConstructionQuantity = 1 });
			Assert.False(Verify.CanCraft(db.Repo, user, item, 1, out msg));
			// With item 5 itself queued, the duplicate message wins over the full-queue one, so
			// that check comes first.
			Assert.Equal("Craft.ItemAlreadyCrafting", msg);
		}
	}
}
