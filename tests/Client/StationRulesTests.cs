/*
 * Checks the client's Verification rules for modules, ships and research against a tiny world held
 * in IUMobileApp's static entity lists. The constructor saves the real static lists and user,
 * installs fresh ones and fills them with one technology, three module kinds, one ship kind and
 * the user's station and embassy. Dispose puts the saved statics back. Because xUnit creates a new
 * instance for each test, the user and modules in the field initializers are rebuilt every time,
 * so one test's changes to them never reach another.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Entities;
using SharedLib;
using Xunit;

namespace Tests.Client
{
    /// <summary>
    /// The rules the station, module, ship and technology panels rest on, read through the client's own
    /// IUMobileApp.Repo as the panels call them (the placing, limit and connection cases
    /// tests/SharedLib/VerificationTests.cs already covers are not repeated).
    /// </summary>
    [Collection("Client")]
    public class StationRulesTests : IDisposable
    {
        /// <summary>
        /// The real statics are captured before the constructor replaces them, so Dispose can
        /// restore them.
        /// </summary>
        readonly Dictionary<Type, IList> fixedEntities = IUMobileApp.FixedEntities;
        readonly Dictionary<Type, IList> userEntities = IUMobileApp.UserRelatedEntities;
        readonly User oldUser = IUMobileApp.User;
        /// <summary>
        /// Silver 1000 is enough for every cost below, so a refusal comes from the condition under
        /// test unless a test lowers it.
        /// </summary>
        readonly User user = new User { Id = 1, StarId = 1, Silver = 1000, Imperials = 100 };
        /// <summary>
        /// The station sits at the origin, because its coordinates keep their defaults. The embassy
        /// is one cell above it.
        /// </summary>
        readonly Module station = new Module { Id = 1, UserId = 1, Type = ModuleType.SpaceStation, Level = 1 };
        readonly Module embassy = new Module { Id = 2, UserId = 1, Type = ModuleType.Embassy, Level = 1, CoordY = 1 };

        public StationRulesTests()
        {
            IUMobileApp.FixedEntities = new Dictionary<Type, IList>();
            IUMobileApp.UserRelatedEntities = new Dictionary<Type, IList>();
            IUMobileApp.User = user;
            // Technology 1 is the requirement of every module and ship kind defined here.
            Fixed(new Technology { Id = 1, Type = TechnologyType.Modules, ReqSilver = 100 });
            // The shipyard allows two at first and one more per level. The station and embassy are
            // limited to one each.
            Fixed(new ModuleComponents { Type = ModuleType.SpaceStation, Connections = 4, InitMaxQuantity = 1, ReqTechnologyId = 1 },
                new ModuleComponents { Type = ModuleType.Embassy, Connections = 1, InitMaxQuantity = 1, ReqTechnologyId = 1, ReqSilver = 100 },
                new ModuleComponents { Type = ModuleType.Spaceshipyard, Connections = 1, InitMaxQuantity = 2, AdditionalPerLevelMaxQuantity = 1, ReqTechnologyId = 1 });
            Fixed(new ShipComponents { Type = ShipType.ScoutLS, ReqTechnologyId = 1, ReqCommandPoints = 1, ReqSilver = 10 });
            // Researched to level 2, which is above the level-1 modules.
            Mine(new UserResearchedTechnology { UserId = 1, TechnologyId = 1, Level = 2 });
            Mine(station, embassy);
        }

        public void Dispose()
        {
            IUMobileApp.FixedEntities = fixedEntities;
            IUMobileApp.UserRelatedEntities = userEntities;
            IUMobileApp.User = oldUser;
        }

        /// <summary>
        /// Replaces the whole list for T. ToList gives a new mutable list, which later AddOrUpdate
        /// and Clear calls change in place.
        /// </summary>
        static void Fixed<T>(params T[] rows)
        {
            IUMobileApp.FixedEntities[typeof(T)] = rows.ToList();
        }

        static void Mine<T>(params T[] rows)
        {
            IUMobileApp.UserRelatedEntities[typeof(T)] = rows.ToList();
        }

        /// <summary>
        /// A new Verification is built on each access, so it always reads the current repository.
        /// </summary>
        static Verification Verify
        {
            get { return new Verification(IUMobileApp.Repo); }
        }

        static ModuleComponents Components(ModuleType type)
        {
            return IUMobileApp.Repo.ModuleComponentsRepo.GetByType(type);
        }

        [Fact]
        public void NewModuleIsRefusedOutsideTheGridWhileAnotherIsBuiltAndInBattle()
        {
            string msg;
            var yard = Components(ModuleType.Spaceshipyard);
            var modules = IUMobileApp.Repo.ModuleRepo.GetUserModules(1);
            // A shipyard rotated 90 degrees at (1,0) is next to the station at the origin, which
            // is a valid place.
            Assert.True(Verify.CanBuildModuleInPlace(1, 0, ModuleRotation.Deg90, ModuleType.Spaceshipyard, modules));
            Assert.True(Verify.CanConstructModule(out msg, user, 1, 0, ModuleRotation.Deg90, ModuleType.Spaceshipyard, yard, true));
            // Only the upper bound of the grid (50 / 2) is checked.
            Assert.False(Verify.CanBuildModuleInPlace(26, 0, ModuleRotation.Deg0, ModuleType.Spaceshipyard, modules));

            // With the embassy still being built, a second construction is refused with the queue
            // message.
            embassy.IsUnderConstruction = true;
            Assert.False(Verify.CanConstructModule(out msg, user, 0, 2, ModuleRotation.Deg0, ModuleType.Spaceshipyard, yard, false));
            Assert.Equal("Verification.CantConstructAlreadyHaveUnderConst", msg);
            // With both the queue busy and the user in battle, the generic error key is what gets
            // reported.
            user.IsInBattle = true;
            Assert.False(Verify.CanConstructModule(out msg, user, 0, 2, ModuleRotation.Deg0, ModuleType.Spaceshipyard, yard, false));
            Assert.Equal("Common.VerificationError", msg);
        }

        [Fact]
        public void UpgradeNeedsTheOwnerResourcesAFreeQueueAndATechAboveTheModule()
        {
            // Embassy level 1 to 2 with 1000 silver, a free queue and technology level 2 is
            // allowed.
            Assert.True(Verify.CanUpgradeModule(user, embassy));
            // User 2 does not own the embassy (its UserId is 1), so the upgrade is refused despite
            // enough silver.
            Assert.False(Verify.CanUpgradeModule(new User { Id = 2, Silver = 1000 }, embassy));

            // Level 1 to 2 costs 150 silver.
            user.Silver = 149;
            Assert.False(Verify.CanUpgradeModule(user, embassy));
            user.Silver = 1000;

            // A construction on any of the user's modules, here the station, blocks the embassy's
            // upgrade.
            station.IsUnderConstruction = true;
            Assert.False(Verify.CanUpgradeModule(user, embassy));
            station.IsUnderConstruction = false;

            // The technology (level 2, or 1 while researching its next level) must stay above the module.
            IUMobileApp.Repo.UserResearchedTechnologyRepo.GetByUserAndTechId(1, 1).IsResearching = true;
            // While researching, the technology counts as level 1, which is not above the
            // embassy's level 1.
            Assert.False(Verify.CanUpgradeModule(user, embassy));
        }

        [Fact]
        public void PermanentAndUnfinishedModulesCannotBeDemolished()
        {
            string msg;
            // ToList hands the check a list snapshot of the user's modules.
            var modules = IUMobileApp.Repo.ModuleRepo.GetUserModules(1).ToList();
            // The embassy is limited to one: permanent when the panel asks, not when placing.
            Assert.False(Verify.CanDemolishModule(user, Components(ModuleType.Embassy), embassy, modules, true, out msg));
            Assert.Equal("Verification.CantDemolishThisModule", msg);
            // The same embassy with the panel flag false can be demolished.
            Assert.True(Verify.CanDemolishModule(user, Components(ModuleType.Embassy), embassy, modules, false, out msg));

            // An unfinished module gets the generic error whatever the flag.
            embassy.IsUnderConstruction = true;
            Assert.False(Verify.CanDemolishModule(user, Components(ModuleType.Embassy), embassy, modules, false, out msg));
            Assert.Equal("Common.VerificationError", msg);
        }

        [Fact]
        public void ShipsNeedAFinishedShipyardAndTheirTechnology()
        {
            var scout = IUMobileApp.Repo.ShipComponentsRepo.GetByType(ShipType.ScoutLS);
            // The user has no shipyard yet, so the scout cannot be built.
            Assert.False(Verify.CanConstructShip(1, user, scout));

            var yard = new Module { Id = 3, UserId = 1, Type = ModuleType.Spaceshipyard, Level = 1, CoordX = 1, IsUnderConstruction = true };
            // AddOrUpdate adds the yard to the static user list, so every later check sees it.
            IUMobileApp.Repo.ModuleRepo.AddOrUpdate(yard);
            Assert.False(Verify.CanConstructShip(1, user, scout));
            yard.IsUnderConstruction = false;
            // Only after the yard is finished may ships be built.
            Assert.True(Verify.CanConstructShip(1, user, scout));

            // With no researched technology left, the scout's required technology 1 is missing.
            IUMobileApp.UserRelatedEntities[typeof(UserResearchedTechnology)].Clear();
            Assert.False(Verify.CanConstructShip(1, user, scout));
        }

        [Fact]
        public void FirstResearchCostsTheTechnologysBaseResources()
        {
            var tech = IUMobileApp.Repo.TechnologyRepo.GetById(1);
            user.Silver = 100;
            // The third argument is null because this is a first research. Silver equal to
            // ReqSilver (100) is enough, and 99 is not.
            Assert.True(Verify.IsEnoughResourcesForTechnology(tech, user, null));
            user.Silver = 99;
            Assert.False(Verify.IsEnoughResourcesForTechnology(tech, user, null));
        }
    }
}
