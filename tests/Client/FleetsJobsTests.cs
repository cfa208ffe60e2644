using System;
using System.Linq;
using Entities;
using SharedLib;
using TestSupport;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

namespace Tests.Client
{
    /// <summary>
    /// The fleet, tactics, map and battle jobs as the start program runs them, typed in, against the game
    /// server stand-in. Its data holds two players: Alice with ships at her station, the bonus for a
    /// Company fleet and one that makes her ships a hundred times faster (Bob's star is a moment away),
    /// and Bob, whose fleet is at Alice's star and whose station's protection is over.
    /// </summary>
    [Collection("Client")]
    public class FleetsJobsTests : IDisposable
    {
        readonly GameServerRun run;

        public FleetsJobsTests()
        {
            // A battle of 15 minutes lasts 9 seconds.
            Environment.SetEnvironmentVariable("GAME_SERVER_TIME_SCALE", "100");
            run = new GameServerRun(Seed);
            IUMobileApp.CurrentFleetId = 0;
            run.LoadLogin("Alice");
            run.StartGame();
        }

        public void Dispose()
        {
            run.Dispose();
            Environment.SetEnvironmentVariable("GAME_SERVER_TIME_SCALE", null);
            // The client keeps battle results by id, and the next run's battle has the same id.
            IUMobileApp.battleResults.Clear();
        }

        static void Seed(GameServer.MemoryDbWorker db)
        {
            var star = db.Table<Star>()[0];
            foreach (var name in new[] { "Alice", "Bob" })
            {
                var id = db.Table<User>().Count + 1;
                var home = db.Table<Star>()[id - 1];
                db.Table<User>().Add(new User { Id = id, Name = name, GalaxyId = home.GalaxyId, StarId = home.Id, CoordX = home.CoordX, CoordY = home.CoordY,
                    ProtectionEndDate = name == "Alice" ? DateTime.Now.AddDays(1) : DateTime.Now, RegistrationDate = DateTime.Now, LastLoginDate = DateTime.Now });
                db.Table<Module>().Add(new Module { Id = id, UserId = id, Type = ModuleType.SpaceStation, Level = 1 });
            }
            db.Table<Ship>().Add(new Ship { Id = 1, UserId = 1, Type = ShipType.ScoutLS, Quantity = 10 });
            db.Table<UserBonus>().Add(new UserBonus { Id = 1, UserId = 1, BonusId = db.Table<Bonus>().First(x => x.Type == BonusType.AbilityToCreateCompanyFleetType).Id, CurrentBonusValue = 1 });
            db.Table<UserBonus>().Add(new UserBonus { Id = 2, UserId = 1, BonusId = db.Table<Bonus>().First(x => x.Type == BonusType.IncreaseShipsSpeed).Id, CurrentBonusValue = 9900 });
            db.Table<UserBonus>().Add(new UserBonus { Id = 3, UserId = 1, BonusId = 11, CurrentBonusValue = 100 });
            db.Table<Fleet>().Add(new Fleet { Id = 1, UserId = 2, Name = "Raiders", FleetType = FleetType.Company, GalaxyId = star.GalaxyId, StarId = star.Id, CoordX = star.CoordX, CoordY = star.CoordY, Speed = 100 });
            db.Table<Ship>().Add(new Ship { Id = 2, UserId = 2, FleetId = 1, Type = ShipType.ScoutBL, Quantity = 2 });
        }

        static string Label(string path)
        {
            return GameObject.Find(path).GetComponentInChildren<Text>(true).text;
        }

        /// <summary>Forms a Company fleet "Alpha", picks it and moves six scouts into it.</summary>
        void FormAlphaWithSixScouts()
        {
            GameServerRun.Do("click MainCanvas/menu/ShipsBtn");
            GameServerRun.Do("click MainCanvas/Ships/formFleetBtn");
            GameServerRun.Do("type MainCanvas/formFleet/fleetNameInp Alpha");
            GameServerRun.Do("click MainCanvas/formFleet/formBtn");
            run.Settle();
            GameServerRun.Do("set MainCanvas/Ships/fleetDropdown 1");
            GameServerRun.Do("set MainCanvas/Ships/fleetShipsContent/ShipInFleetItem/quantitySlider 6");
            GameServerRun.Do("tap MainCanvas/Ships/fleetShipsContent/ShipInFleetItem/quantitySlider");
            run.Settle();
        }

        [Fact]
        public void ShipsMoveIntoAFormedFleet_WhichIsDisbandedOnlyOnceEmpty()
        {
            FormAlphaWithSixScouts();
            Assert.Equal(1, run.Logged("-> FormFleet True"));
            Assert.Equal(1, run.Logged("<- AssignShipToFleet {0: \"" + PhotonClient.Instance.SessionGuid + "\", 1: 0, 2: 2, 3: 6}"));
            Assert.Equal("6", Label("MainCanvas/Ships/shipValTxt"));
            // A fleet with ships in it: CanDisbandFleet refuses, and the button says why.
            Assert.False(GameObject.Find("MainCanvas/Ships/disbandFleedBtn").GetComponent<Button>().interactable);
            Assert.Equal(UnityUtils.Localize("Verification.CantDisbandFleetWithShips"), Label("MainCanvas/Ships/disbandFleedBtn"));

            // Back from the map, where the station was picked, the sliders and the button still act on Alpha.
            GameServerRun.Do("click MainCanvas/menu/MapBtn");
            run.Settle();
            GameServerRun.Do("click Map/spaceObjects/spaceObjectItemPrefab(Clone)#0");
            GameServerRun.Do("click MainCanvas/menu/ShipsBtn");
            GameServerRun.Do("set MainCanvas/Ships/fleetShipsContent/ShipInFleetItem/quantitySlider 0");
            GameServerRun.Do("tap MainCanvas/Ships/fleetShipsContent/ShipInFleetItem/quantitySlider");
            run.Settle();
            GameServerRun.Do("click MainCanvas/Ships/disbandFleedBtn");
            run.Settle();
            Assert.Equal(1, run.Logged("-> DisbandFleet True"));
            Assert.Empty(IUMobileApp.Repo.FleetRepo.GetUserFleets(IUMobileApp.User.Id));
            Assert.Equal(10, IUMobileApp.Repo.ShipRepo.GetById(1).Quantity);
        }

        [Fact]
        public void TacticsArePlacedAutomatically_ThenMovedAndCut()
        {
            // The world has no armour bonus: the client is given one for the player's seeded bonus 11.
            IUMobileApp.Repo.BonusRepo.AddOrUpdate(new Bonus { Id = 11, Type = BonusType.IncreaseShipsArmourPower, Value = 100 });
            FormAlphaWithSixScouts();
            GameServerRun.Do("click MainCanvas/Ships/changeFleetTacticsBtn");
            GameServerRun.Do("click MainCanvas/shipsTactics/autoTacticsBtn");
            run.Settle();
            Assert.Equal("6", Label("MainCanvas/shipsTactics/WavesRows/Cell4/quantityTxt"));

            // A press on the cell and a release on another moves the ships there.
            GameServerRun.Do("tap MainCanvas/shipsTactics/WavesRows/Cell4");
            GameServerRun.Do("press MainCanvas/shipsTactics/WavesRows/Cell4");
            GameServerRun.Do("release MainCanvas/shipsTactics/WavesRows/Cell10");
            run.Settle();
            GameServerRun.Do("set MainCanvas/shipsTactics/slider 4");
            GameServerRun.Do("tap MainCanvas/shipsTactics/slider");
            run.Settle();
            var position = IUMobileApp.Repo.ShipTacticsPositionRepo.GetShipsTacticsByFleet(IUMobileApp.User.Id, IUMobileApp.CurrentFleetId).Single();
            Assert.Equal(new[] { 1, 2, 4 }, new[] { position.WaveRowIndex, position.WaveColumnIndex, (int)position.Quantity });
            Assert.Null(GameObject.Find("MainCanvas/shipsTactics/WavesRows/Cell4/img"));
            Assert.Equal("2", Label("MainCanvas/shipsTactics/shipsInFleetPanel/" + position.ShipId + "/quantityTxt"));
            // The cell's armour is its hit points under the armour bonus of 100 %.
            Assert.Equal(UnityUtils.NumToShortStr(4 * 2 * IUMobileApp.Repo.ShipComponentsRepo.GetByType(ShipType.ScoutLS).HitPoints), Label("MainCanvas/shipsTactics/ArmourValueTxt"));
        }

        [Fact]
        public void TheStationIsSentToATappedPoint_AndAStarShowsItsDetails()
        {
            GameServerRun.Do("click MainCanvas/menu/MapBtn");
            run.Settle();
            GameServerRun.Do("tapat 700 400");
            GameServerRun.Do("click MainCanvas/okNotificationDialog/bnOK");
            // At the time scale of 100 the station flies the 10 units in a second or two: its course is read as pushed.
            GameServerRun.RunUntil(() => IUMobileApp.User.DestCoordX != null);
            Assert.NotNull(IUMobileApp.User.DestCoordX);
            Assert.Null(IUMobileApp.User.StarId);

            var star = IUMobileApp.Repo.StarRepo.GetById(1);
            GameServerRun.Do("tap Map/uiPlaceForStarNames/" + star.Id);
            run.Settle();
            Assert.Equal(UnityUtils.Localize("StarInfo.Title") + " \"" + star.Name + "\"", Label("MainCanvas/starInfo/titleTxt"));
            Assert.Equal(1, run.Logged("-> SetDestinationToSpaceStation True"));

            // Back on the map, a tap half a map unit off the star's centre, within its drawn disc, opens it too.
            GameServerRun.Do("click MainCanvas/starInfo/backBtn");
            run.Settle();
            var map = UnityEngine.Object.FindObjectOfType<Map>();
            var at = map.mapCamera.WorldToScreenPoint(new Vector3(star.CoordX / map.starsDistanceShrinkCoef + 0.5f, star.CoordY / map.starsDistanceShrinkCoef, 0));
            GameServerRun.Do("tapat " + (int)at.x + " " + (int)at.y);
            run.Settle();
            Assert.Equal(UnityUtils.Localize("StarInfo.Title") + " \"" + star.Name + "\"", Label("MainCanvas/starInfo/titleTxt"));
        }

        [Fact]
        public void AFleetSentAfterAnotherFightsIt_AndTheReportShowsTheWinner()
        {
            FormAlphaWithSixScouts();
            GameServerRun.Do("click MainCanvas/menu/MapBtn");
            run.Settle();
            // Bob's fleet on the map opens it in the fleet window, which attacks it (past the protection warning).
            GameServerRun.Do("tap Map/uiPlaceForFleetItem/1/1");
            GameServerRun.Do("click MainCanvas/Ships/attackBtn");
            GameServerRun.Do("click MainCanvas/okNotificationDialog/bnOK");
            GameServerRun.RunUntil(() => run.Logged("Battle 1: fleet 2 attacks fleet 1") > 0);
            run.Settle();
            // Alpha's row in the map's list enters its battle (the camera is on it already).
            GameServerRun.Do("click Map/spaceObjects/spaceObjectItemPrefab(Clone)#1");
            GameServerRun.RunUntil(() => run.Logged("-> IWantBattleData True") > 0);
            GameServerRun.Do("tap RealtimeBattleScript/bnChangeAutopilot");
            // Alice's scouts (her fleet's row, ship 3) are picked and sent at Bob's (ship 2).
            GameServerRun.RunUntil(() => GameObject.Find("RealtimeBattleScript/ShipsPlace/2") != null);
            GameServerRun.Do("tap RealtimeBattleScript/ShipsPlace/3/ShipScoutLS(Clone)");
            GameServerRun.Do("tap RealtimeBattleScript/ShipsPlace/2/ShipScoutBL(Clone)");
            GameServerRun.RunUntil(() => IUMobileApp.battleResults.ContainsKey("1"));
            run.Settle();

            Assert.Equal(1, run.Logged("-> ChangeAutopilotInBattle True"));
            Assert.Equal(1, run.Logged("1: \"1\", 2: 3, 3: 0, 4: 4, 5: 2, 6: 0, 7: 4}"));
            Assert.Equal("'Alice' " + UnityUtils.Localize("BattleResult.WinsTheBattle"), Label("MainCanvas/battleResult/winnerTxt"));
            // Alice, the attacker, won: her name is green, over the list of her own ships.
            var report = UnityEngine.Object.FindObjectOfType<BattleResult>();
            Assert.Equal(UnityConstants.GreenIconColor, report.attackerNameTxt.color);
            Assert.Equal(UnityUtils.Localize(ShipType.ScoutLS.GetLName()), report.attackerLossContent.GetComponentInChildren<BattleLossItem>().nameTxt.text);
            Assert.Empty(IUMobileApp.Repo.ShipRepo.GetUserShipsInFleet(2, 1));
        }

        [Fact]
        public void AFleetSentToAStationFightsItsModules_AndTheReportShowsTheWinner()
        {
            FormAlphaWithSixScouts();
            // Bob's profile (his row in the honours table) attacks: Alpha flies to his star (past the protection warning).
            GameServerRun.Do("click MainCanvas/menu/HonoursBtn");
            run.Settle();
            GameServerRun.Do("click MainCanvas/Honours/commandersTableContent/honoursItemPrefab(Clone)#1/posBtn");
            GameServerRun.RunUntil(() => run.Logged("<- GetUserInfo {0: 2}") > 0);
            run.Settle();
            GameServerRun.Do("click MainCanvas/UserInfo/attackBtn");
            GameServerRun.Do("click MainCanvas/okNotificationDialog/bnOK");
            GameServerRun.RunUntil(() => run.Logged("Battle 1: fleet 2 attacks the station of user 2") > 0);
            run.Settle();
            Assert.True(IUMobileApp.Repo.UserRepo.GetById(2).IsInBattle);
            // The attack opened the map on Bob's star, where Alpha is: once the camera rests there, Alpha's row enters its battle.
            GameServerRun.Do("wait 1");
            GameServerRun.Do("click Map/spaceObjects/spaceObjectItemPrefab(Clone)#1");
            GameServerRun.RunUntil(() => GameObject.Find("RealtimeBattleScript/ModulesPlace/2") != null);
            GameServerRun.Do("tap RealtimeBattleScript/bnChangeAutopilot");
            // Bob's station alone (5500 hit points) outweighs the six scouts (600) until they lower it.
            GameServerRun.Do("tap RealtimeBattleScript/ShipsPlace/3/ShipScoutLS(Clone)");
            GameServerRun.Do("tap RealtimeBattleScript/ModulesPlace/2");
            GameServerRun.RunUntil(() => IUMobileApp.battleResults.ContainsKey("1"));
            run.Settle();

            Assert.Equal(1, run.Logged("1: \"1\", 2: 3, 3: 0, 4: 4, 5: 2}"));
            Assert.Equal(1, run.Logged("Battle 1 ended: hit points 0 (team 0) to 600 (team 1), winner team 1"));
            Assert.Equal("'Alice' " + UnityUtils.Localize("BattleResult.WinsTheBattle"), Label("MainCanvas/battleResult/winnerTxt"));
            Assert.False(IUMobileApp.Repo.UserRepo.GetById(2).IsInBattle);
        }
    }
}
