/*
 * Checks the rules for moving, disbanding, filling and forming fleets through IUMobileApp.Repo,
 * over two fleets, one ScoutLS component and no bonuses. The constructor runs IUMobileApp.Init,
 * saves the stores Init leaves, and swaps in its own lists and user; Dispose restores the saved
 * ones. The user and fleet 3 are fields whose objects sit in those lists. The tests therefore flip
 * StarId, IsInBattle or Speed in place, and the next Verify call sees the change.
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
    /// The rules the fleet, map and tactics screens call, read through the client's IUMobileApp.Repo
    /// over small data (the cases tests/SharedLib already covers are left out).
    /// </summary>
    [Collection("Client")]
    public class FleetsRulesTests : IDisposable
    {
        readonly Dictionary<Type, IList> fixedEntities, userRelatedEntities;
        readonly User loggedIn;
        readonly User user = new User { Id = 1, StarId = 1, CoordX = 100, CoordY = 100 };
        /// <summary>
        /// Fleet 3 belongs to user 1 and sits at the user's star 1.
        /// </summary>
        readonly Fleet fleet = new Fleet { Id = 3, UserId = 1, StarId = 1, CoordX = 100, CoordY = 100, FleetType = FleetType.Base };

        public FleetsRulesTests()
        {
            // Init runs before the stores are saved, so Dispose puts back what Init left.
            IUMobileApp.Init();
            fixedEntities = IUMobileApp.FixedEntities;
            userRelatedEntities = IUMobileApp.UserRelatedEntities;
            loggedIn = IUMobileApp.User;
            IUMobileApp.User = user;
            IUMobileApp.FixedEntities = new Dictionary<Type, IList>
            {
                { typeof(ShipComponents), new List<ShipComponents> { new ShipComponents { Type = ShipType.ScoutLS, ReqCommandPoints = 1 } } },
                { typeof(Bonus), new List<Bonus>() }
            };
            // Fleet 4 belongs to user 2 and sits at star 2.
            IUMobileApp.UserRelatedEntities = new Dictionary<Type, IList>
            {
                { typeof(User), new List<User> { new User { Id = 2 } } },
                { typeof(Fleet), new List<Fleet> { fleet, new Fleet { Id = 4, UserId = 2, StarId = 2 } } },
                { typeof(Ship), new List<Ship>() },
                { typeof(UserBonus), new List<UserBonus>() }
            };
        }

        /// <summary>The client's stores go back as they were, for the tests that run the client.</summary>
        public void Dispose()
        {
            IUMobileApp.FixedEntities = fixedEntities;
            IUMobileApp.UserRelatedEntities = userRelatedEntities;
            IUMobileApp.User = loggedIn;
        }

        /// <summary>
        /// Each access builds a new Verification over the current Repo.
        /// </summary>
        static Verification Verify { get { return new Verification(IUMobileApp.Repo); } }

        [Fact]
        public void FleetsAreSentOnlyByTheirOwnerAndTheStationOnlyWithItsFleetsHome()
        {
            Assert.True(Verify.CanSetDestinationToFleet(user, IUMobileApp.Repo.FleetRepo.GetById(3), 500, 500));
            // Another user's fleet is refused, and so is an id found in no list.
            Assert.False(Verify.CanSetDestinationToFleet(user, IUMobileApp.Repo.FleetRepo.GetById(4), 500, 500));
            Assert.False(Verify.CanSetDestinationToFleet(user, IUMobileApp.Repo.FleetRepo.GetById(9), 500, 500));

            // ToList copies the sequence but not the fleets, so clearing StarId afterwards still
            // reaches the copy.
            var userFleets = IUMobileApp.Repo.FleetRepo.GetUserFleets(1).ToList();
            Assert.True(Verify.CanSetDestinationToSpaceStation(user, userFleets, 500, 500));
            // With its fleet away from star 1, the station may not be sent.
            fleet.StarId = null;
            Assert.False(Verify.CanSetDestinationToSpaceStation(user, userFleets, 500, 500));

            // Under way, as the map moves it: 1000 thousandths a second for 3 s, then on to the point.
            fleet.Speed = 1000;
            fleet.DestCoordX = 110;
            fleet.DestCoordY = 100;
            float x = fleet.CoordX, y = fleet.CoordY;
            Assert.False(Calculator.CalcSpaceObjectNewCoords(3, fleet.Speed, ref x, ref y, fleet.DestCoordX, fleet.DestCoordY));
            // The third argument is the number of decimal places compared.
            Assert.Equal(103, x, 3);
            Assert.True(Calculator.CalcSpaceObjectNewCoords(10, fleet.Speed, ref x, ref y, fleet.DestCoordX, fleet.DestCoordY));
            Assert.Equal(110, x);
        }

        [Fact]
        public void FleetsAreNotFormedDisbandedOrFilledInBattleOrAwayFromTheStar()
        {
            string msg;
            Assert.True(Verify.CanDisbandFleet(user, fleet, out msg));
            // IsInBattle stays true through the first assignment check below, which is refused
            // because of it.
            fleet.IsInBattle = true;
            Assert.False(Verify.CanDisbandFleet(user, fleet, out msg));
            Assert.Equal("Common.VerificationError", msg);

            var components = IUMobileApp.Repo.ShipComponentsRepo.GetAll().ToList();
            // The station is passed as a fleet that carries only the user's star.
            var station = new Fleet { StarId = user.StarId };
            Assert.False(Verify.CanAssignShipToFleet(user, ShipType.ScoutLS, station, fleet, components, new List<UserBonus>(), 1));
            fleet.IsInBattle = false;
            Assert.True(Verify.CanAssignShipToFleet(user, ShipType.ScoutLS, station, fleet, components, new List<UserBonus>(), 1));
            // Once the fleet's star differs from the station's star 1, assignment is refused
            // again.
            fleet.StarId = 2;
            Assert.False(Verify.CanAssignShipToFleet(user, ShipType.ScoutLS, station, fleet, components, new List<UserBonus>(), 1));

            // A user in battle may not form even a base fleet.
            user.IsInBattle = true;
            Assert.False(Verify.CanFormFleet(user, FleetType.Base, out msg));
            Assert.Equal("Common.VerificationError", msg);
        }
    }
}
