/*
 * Drives the client through station, module, technology and ship tasks by typed commands sent
 * through GameServerRun.Do, then checks the screen, the client's repository and the server log.
 * Each fact starts with Register, which creates a fresh player and sets canvas; every helper reads
 * canvas, so none may run before Register. The usual rhythm is to send a command, wait with
 * RunUntil for a condition, call Settle, then assert. The helpers build on one another:
 * BuyShipyard opens the blueprint, buys it and turns it with Turn, and Answered waits on the log
 * after a request.
 */
using System;
using System.Linq;
using Entities;
using TestSupport;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests.Client
{
    /// <summary>
    /// The station, module, object panel and technology jobs as the start program runs them against the game
    /// server stand-in: a new player, then the commands a player types.
    /// </summary>
    [Collection("Client")]
    public class StationJobsTests : IDisposable
    {
        /// <summary>
        /// Prefix of the object panel's path; button names such as bnMake or bnDel are appended to
        /// it.
        /// </summary>
        const string Panel = "MainCanvas/objectInfo/";
        /// <summary>
        /// xUnit builds a new instance for each fact, so each test gets its own run, and Dispose
        /// releases it.
        /// </summary>
        readonly GameServerRun run = new GameServerRun();
        /// <summary>
        /// Null until Register assigns it.
        /// </summary>
        MainCanvas canvas;

        public void Dispose()
        {
            run.Dispose();
        }

        void Register()
        {
            // The "N" format gives 32 hex digits with no dashes; taking 8 gives a name such as
            // Cmdr followed by 8 hex digits, different in each test.
            var name = "Cmdr" + Guid.NewGuid().ToString("N").Substring(0, 8);
            run.LoadLogin(string.Empty);
            run.Register(name);
            run.Settle();
            // Found only after the registration has settled; all later panel checks go through
            // this reference.
            canvas = UnityEngine.Object.FindObjectOfType<MainCanvas>();
            GameServerRun.Do("click MainCanvas/introduction/startPlayBtn");
        }

        /// <summary>Runs until every request sent so far is answered and the pushed rows are in.</summary>
        void Answered(string request)
        {
            // The trailing space means "-> ConstructModule True" and "-> ConstructModule False
            // ..." both count. This also matches answers logged earlier, so a second wait for the
            // same request name returns at once and only Settle waits.
            GameServerRun.RunUntil(() => run.Logged("-> " + request + " ") > 0);
            run.Settle();
        }

        void OpenTechnology(TechnologyType type)
        {
            // The path runs through the tech menu, the category tab named by the enum value, and
            // that category's depth-0 node.
            GameServerRun.Do("click MainCanvas/menu/TechBtn");
            GameServerRun.Do("click MainCanvas/Tech/techTypes/" + type);
            GameServerRun.Do("click MainCanvas/Tech/techTreeScrollView/techTree/Depth0/Technology." + type + "/btn");
            // Both checks are needed, because the object panel may already be open and still
            // showing an earlier object.
            GameServerRun.RunUntil(() => canvas.objectInfo.gameObject.activeInHierarchy && canvas.objectInfo.objectToShow is Technology);
            run.Settle();
        }

        void ResearchAtOnce(TechnologyType type)
        {
            OpenTechnology(type);
            // Buys the research outright and confirms the dialog. No answer is awaited beyond
            // Settle, so calling this twice, as some tests do, repeats the purchase on the same
            // technology.
            GameServerRun.Do("click " + Panel + "bnBuyCompleted");
            GameServerRun.Do("click MainCanvas/okNotificationDialog/bnOK");
            run.Settle();
        }

        void OpenShipyardBlueprint()
        {
            GameServerRun.Do("click MainCanvas/menu/ModulesBtn");
            // Checks that the list's count label equals the number of the player's modules in the
            // client repository.
            Assert.Equal(IUMobileApp.Repo.ModuleRepo.GetUserModules(IUMobileApp.User.Id).Count().ToString(), canvas.modules.GetComponent<Modules>().modulesValTxt.text);
            GameServerRun.Do("click MainCanvas/Modules/constructNewModuleBtn");
            // The selector item with suffix #12 is the one whose panel the first fact shows
            // captioned "Shipyard".
            GameServerRun.Do("click MainCanvas/moduleSelector/moduleTypesContent/ModuleItem#12/btn");
            // Waits for ModuleComponents, which is the blueprint, and not for a built Module.
            GameServerRun.RunUntil(() => canvas.objectInfo.gameObject.activeInHierarchy && canvas.objectInfo.objectToShow is ModuleComponents);
            run.Settle();
        }

        /// <summary>A shipyard bought at once, turned to face the station on its right.</summary>
        Module BuyShipyard()
        {
            OpenShipyardBlueprint();
            GameServerRun.Do("click " + Panel + "bnBuyCompleted");
            GameServerRun.Do("click MainCanvas/okNotificationDialog/bnOK");
            // One quarter turn is needed because, unturned at its spot, the module's only link
            // points away from the station and the build is refused.
            Turn();
            GameServerRun.Do("click SpaceStation/BuildButton");
            Answered("ConstructModule");
            // Single throws unless there is exactly one shipyard, so this may be called only once
            // per test.
            return IUMobileApp.Repo.ModuleRepo.GetUserModulesOfType(IUMobileApp.User.Id, ModuleType.Spaceshipyard).Single();
        }

        /// <summary>Once the station shows the module being placed or moved, a quarter turn.</summary>
        void Turn()
        {
            // The selection only becomes active once the station shows the module being placed or
            // moved; rotating before that would have nothing to act on.
            GameServerRun.RunUntil(() => UnityEngine.Object.FindObjectOfType<SpaceStation>().Selection.gameObject.activeSelf);
            run.Settle();
            GameServerRun.Do("click SpaceStation/SpaceStationUI/BuildingsUIPlace/RotateButtonPrefab(Clone)");
            GameServerRun.Do("wait 0.5");
        }

        static Module Module(int id)
        {
            // Reads the client's repository, so it shows only what has been pushed to the client,
            // which is why callers settle first.
            return IUMobileApp.Repo.ModuleRepo.GetById(id);
        }

        [Fact]
        public void ModulesListAndSelector_OpenABlueprint_WhoseBuildIsOffUntilItsTechnologyIsResearched()
        {
            Register();
            OpenShipyardBlueprint();

            Assert.Equal("Shipyard", canvas.objectInfo.lbCaption.text);
            // Before the technology is researched, both the ordinary build and the buy-at-once
            // button are off, and the build button's text gives the reason.
            Assert.False(canvas.objectInfo.bnMake.interactable);
            Assert.Equal("Research the technology first", canvas.objectInfo.bnMake.GetComponentInChildren<UnityEngine.UI.Text>().text);
            Assert.False(canvas.objectInfo.bnBuyCompleted.interactable);
        }

        [Fact]
        public void TechnologyTree_ShowsACategory_AndItsPanelQueuesTheResearch()
        {
            Register();
            OpenTechnology(TechnologyType.Ships);
            // "Level: -" marks a technology with no level yet.
            Assert.Equal("Ships technology (Level: -)", canvas.objectInfo.lbCaption.text);

            GameServerRun.Do("click " + Panel + "bnMake");
            Answered("ResearchTechnology");
            Assert.Equal(1, run.Logged(", 1: 3, 2: False}"));
            Assert.True(IUMobileApp.Repo.UserResearchedTechnologyRepo.GetByUserAndTechId(IUMobileApp.User.Id, (int)TechnologyType.Ships).IsResearching);
            Assert.True(canvas.objectInfo.progressBar.gameObject.activeSelf);
            // Silver left after queueing the research.
            Assert.Equal(9000, IUMobileApp.User.Silver);
        }

        [Fact]
        public void AQueuedResearch_FinishesAtItsEnd_WithNoOtherRequestThanPing()
        {
            Register();
            // The player's boosters take all but 5 of the research's 600 seconds off.
            run.Data.UserBonusRepo.AddOrUpdate(new UserBonus { Id = 1, UserId = IUMobileApp.User.Id, BonusId = 1, CurrentBonusValue = 595 });
            OpenTechnology(TechnologyType.Ships);
            GameServerRun.Do("click " + Panel + "bnMake");
            Answered("ResearchTechnology");
            Assert.True(canvas.objectInfo.progressBar.gameObject.activeSelf);
            // Counts every request except Ping before the research ends; the equality at the end
            // shows the finish came with no other request.
            var others = run.Logged("<- ") - run.Logged("<- Ping");

            GameServerRun.RunUntil(() => !canvas.objectInfo.progressBar.gameObject.activeSelf);
            Assert.False(IUMobileApp.Repo.UserResearchedTechnologyRepo.GetByUserAndTechId(IUMobileApp.User.Id, (int)TechnologyType.Ships).IsResearching);
            Assert.Equal(others, run.Logged("<- ") - run.Logged("<- Ping"));
            // Exactly one timer event is expected, and it brings the finished research.
            Assert.Equal(1, run.Logged("[timer] -> event UserObjectChanged {0: \"UserResearchedTechnology\""));
            Assert.Equal("Ships technology (Level: 1)", canvas.objectInfo.lbCaption.text);
        }

        [Fact]
        public void PlacingAModule_IsRefusedWhereItLinksToNothing_AndBuildsWhereItDoes()
        {
            Register();
            ResearchAtOnce(TechnologyType.Modules);
            OpenShipyardBlueprint();
            GameServerRun.Do("click " + Panel + "bnMake");
            // Waits for the placement without a Turn, so the first build tries the unturned
            // position.
            GameServerRun.RunUntil(() => UnityEngine.Object.FindObjectOfType<SpaceStation>().Selection.gameObject.activeSelf);

            // At (1, 0) unturned, its one link points away from the station.
            GameServerRun.Do("click SpaceStation/BuildButton");
            Answered("ConstructModule");
            Assert.Equal(1, run.Logged("-> ConstructModule False \"ModuleInfo.CantConstractInThisPlace\""));
            Assert.Equal("It cannot be built here", canvas.objectWithErrorText.txt.text);

            // After one quarter turn, the link faces the station and the same spot is accepted.
            Turn();
            GameServerRun.Do("click SpaceStation/BuildButton");
            // Answered would return at once here because a ConstructModule answer (the refusal) is
            // already logged, so the wait targets the True answer.
            GameServerRun.RunUntil(() => run.Logged("-> ConstructModule True") > 0);
            run.Settle();
            // After one quarter turn, the logged parameters end in 90.
            Assert.Equal(1, run.Logged("1: 12, 2: False, 3: 1, 4: 0, 5: 90}"));
            // An ordinary build (bnMake) leaves the module under construction, unlike
            // BuyShipyard's bought one.
            var yard = IUMobileApp.Repo.ModuleRepo.GetUserModuleUnderConstruction(IUMobileApp.User.Id);
            Assert.Equal(ModuleType.Spaceshipyard, yard.Type);
            Assert.NotNull(GameObject.Find("SpaceStation/SpaceStationUI/BuildingsUIPlace/ProgressBarPrefab(Clone)"));
        }

        [Fact]
        public void AModule_TappedOpensItsPanel_LongPressedMovesWhereItStillLinks()
        {
            Register();
            ResearchAtOnce(TechnologyType.Modules);
            var yard = BuyShipyard();
            // A shipyard bought at once is finished and not under construction.
            Assert.False(yard.IsUnderConstruction);

            GameServerRun.Do("tap SpaceStation/modulesPlace/" + yard.Id);
            GameServerRun.RunUntil(() => canvas.objectInfo.gameObject.activeInHierarchy);
            Assert.Equal("Shipyard #" + yard.Id + " (Level: 1)", canvas.objectInfo.lbCaption.text);
            GameServerRun.Do("click " + Panel + "bnBack");

            // Holding the press for 0.7 s before release makes it a long press, which starts the
            // move. A plain tap only opens the panel.
            GameServerRun.Do("press SpaceStation/modulesPlace/" + yard.Id);
            GameServerRun.Do("wait 0.7");
            GameServerRun.Do("release SpaceStation/modulesPlace/" + yard.Id);
            Turn();
            // The cell below the station: the camera shows 72 pixels a cell around the screen's middle.
            GameServerRun.Do("tapat 640 288");
            GameServerRun.Do("click SpaceStation/BuildButton");
            Answered("RelocateModule");
            // The rotation is 180 because BuyShipyard's turn gave 90 and this move adds another
            // 90. The target cell is (0, -1).
            Assert.Equal(1, run.Logged("1: " + yard.Id + ", 2: 0, 3: -1, 4: 180}"));
            Assert.Equal(-1, Module(yard.Id).CoordY);

            // A move left for the map, not cancelled, is not kept.
            GameServerRun.Do("press SpaceStation/modulesPlace/" + yard.Id);
            GameServerRun.Do("wait 0.7");
            GameServerRun.Do("release SpaceStation/modulesPlace/" + yard.Id);
            // If this turn were kept, the rotation would be 270; the check below finds the 180
            // stored before.
            Turn();
            GameServerRun.Do("click MainCanvas/menu/MapBtn");
            run.Settle();
            Assert.Equal(ModuleRotation.Deg180, Module(yard.Id).Rotation);
        }

        [Fact]
        public void ModulePanel_UpgradesAtOnce_Demolishes_QueuesTheStationsUpgrade_AndShowsItsStats()
        {
            Register();
            ResearchAtOnce(TechnologyType.Modules);
            // The Modules research is bought twice before the shipyard.
            ResearchAtOnce(TechnologyType.Modules);
            var yard = BuyShipyard();
            GameServerRun.Do("tap SpaceStation/modulesPlace/" + yard.Id);
            GameServerRun.RunUntil(() => canvas.objectInfo.gameObject.activeInHierarchy);
            run.Settle();

            GameServerRun.Do("click " + Panel + "bnBuyCompleted");
            // Buying at once asks for confirmation in imperials before the upgrade is sent.
            Assert.Equal("Spend imperials on it?", canvas.okNotificationDialog.textLable.text);
            GameServerRun.Do("click MainCanvas/okNotificationDialog/bnOK");
            Answered("UpgradeModule");
            // The upgrade bought at once takes the yard straight to level 2.
            Assert.Equal(2, Module(yard.Id).Level);

            GameServerRun.Do("click " + Panel + "bnDel");
            Assert.StartsWith("Demolish this module?", canvas.okNotificationDialog.textLable.text);
            GameServerRun.Do("click MainCanvas/okNotificationDialog/bnOK");
            Answered("DemolishModule");
            // Once demolished, the yard's object is gone from the station.
            Assert.Null(GameObject.Find("SpaceStation/modulesPlace/" + yard.Id));

            // Module 1 is the station itself, which the details below caption "Space station". Its
            // demolish button stays off.
            GameServerRun.Do("tap SpaceStation/modulesPlace/1");
            GameServerRun.RunUntil(() => canvas.objectInfo.gameObject.activeInHierarchy);
            Assert.False(canvas.objectInfo.bnDel.interactable);
            // An ordinary upgrade, unlike the bought one, leaves the module under construction
            // with a progress bar.
            GameServerRun.Do("click " + Panel + "bnUpgrade");
            Answered("UpgradeModule");
            Assert.True(Module(1).IsUnderConstruction);
            Assert.True(canvas.objectInfo.progressBar.gameObject.activeSelf);

            GameServerRun.Do("click " + Panel + "bnDeepInfo");
            GameServerRun.RunUntil(() => canvas.objectDeepInfo.gameObject.activeInHierarchy);
            run.Settle();
            // Left on "Next level", the details still open at the first click.
            GameServerRun.Do("toggle MainCanvas/objectDeepInfo/isNextLvl");
            GameServerRun.Do("click MainCanvas/objectDeepInfo/bnBack");
            GameServerRun.Do("click " + Panel + "bnDeepInfo");
            Assert.True(canvas.objectDeepInfo.gameObject.activeInHierarchy);
            run.Settle();
            // The caption still says level 1 while the queued upgrade is under way.
            Assert.Equal("Space station (Level: 1)", canvas.objectDeepInfo.lbCaption.text);
            // The second text of the hit-point row shows 5500 in short form.
            Assert.Equal("5.5K", canvas.objectDeepInfo.diHP.GetComponentsInChildren<UnityEngine.UI.Text>()[1].text);
        }

        [Fact]
        public void ShipPanel_BuildsAtOnce_Scraps_AndQueuesShips_AndTheSelectorGoesBack()
        {
            Register();
            ResearchAtOnce(TechnologyType.Modules);
            ResearchAtOnce(TechnologyType.Modules);
            // Ships need their own research besides the two Modules levels.
            ResearchAtOnce(TechnologyType.Ships);
            var yard = BuyShipyard();
            GameServerRun.Do("tap SpaceStation/modulesPlace/" + yard.Id);
            GameServerRun.RunUntil(() => canvas.objectInfo.gameObject.activeInHierarchy);
            GameServerRun.Do("click " + Panel + "bnConstructShip");
            GameServerRun.Do("click MainCanvas/shipSelector/closeBtn");
            // Closing the ship selector makes the object panel the current window again.
            Assert.Same(canvas.objectInfo.gameObject, canvas.currentWindow);
            GameServerRun.Do("click " + Panel + "bnConstructShip");
            GameServerRun.Do("click MainCanvas/shipSelector/shipTypesContent/ShipItem#0/btn");
            // Waits until the panel shows the ship's blueprint, ShipComponents.
            GameServerRun.RunUntil(() => canvas.objectInfo.objectToShow is ShipComponents);
            run.Settle();

            GameServerRun.Do("click " + Panel + "bnBuyCompleted");
            GameServerRun.Do("click MainCanvas/okNotificationDialog/bnOK");
            Answered("ConstructShip");
            var ship = IUMobileApp.Repo.ShipRepo.GetUserShips(IUMobileApp.User.Id).Single();
            // Buying at once delivers 10 ships.
            Assert.Equal(10, ship.Quantity);
            Assert.True(canvas.objectInfo.bnDel.interactable);

            GameServerRun.Do("click " + Panel + "bnDel");
            GameServerRun.Do("click MainCanvas/okNotificationDialog/bnOK");
            Answered("DecommissionShip");
            Assert.Empty(IUMobileApp.Repo.ShipRepo.GetUserShips(IUMobileApp.User.Id));

            GameServerRun.Do("click " + Panel + "bnMake");
            // Waits for the logged request whose parameters end with 10 and False, sent by bnMake.
            GameServerRun.RunUntil(() => run.Logged("1: 0, 2: 10, 3: False}") > 0);
            run.Settle();
            Assert.True(IUMobileApp.Repo.ShipRepo.GetUserShipUnderConstruction(IUMobileApp.User.Id) != null);

            // The shipyard upgraded while its ship is built: the station is drawn again, one bar for the yard.
            GameServerRun.Do("click MainCanvas/menu/ModulesBtn");
            // Item #1 in the modules list is the shipyard built above.
            GameServerRun.Do("click MainCanvas/Modules/modulesContent/moduleItemPrefab(Clone)#1/btn");
            GameServerRun.RunUntil(() => canvas.objectInfo.objectToShow is Module);
            GameServerRun.Do("click " + Panel + "bnUpgrade");
            Answered("UpgradeModule");
            GameServerRun.Do("click " + Panel + "bnBack");
            GameServerRun.Do("click MainCanvas/menu/ModulesBtn");
            run.Settle();
            // The true argument counts inactive children too; exactly one progress bar must remain
            // after the station is redrawn.
            Assert.Single(GameObject.Find("SpaceStation/SpaceStationUI/BuildingsUIPlace").GetComponentsInChildren<Transform>(true), x => x.name == "ProgressBarPrefab(Clone)");
        }
    }
}
