/*
 * Drives the client UI through GameServerRun: each test logs in as a seeded user, sends click,
 * tap, type, toggle and wait commands by scene path, then waits with RunUntil until the client
 * repository, a canvas text or the server log reaches the expected state. Seed fills the server's
 * in-memory database first: two users with space stations, an alliance founded by user 1, a
 * booster card stock, timed tasks and a moving fleet for user 1, and two mails to user 2. Click
 * and Suffix turn a live component into the path the commands expect. Each test gets its own
 * seeded run, released in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entities;
using TestSupport;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests.Client
{
    /// <summary>
    /// The jobs of the cards, shop, crafting, profile and referral, mail and honours screens, from the start
    /// against the game server stand-in: Alice (1, founder of alliance 1) and Bob (2) are in its data; the
    /// client logs in as one of them with the stored name, as a second start does.
    /// </summary>
    [Collection("Client")]
    public class CardsJobsTests : IDisposable
    {
        /// <summary>
        /// xUnit builds a new class instance per test, so every test gets its own run seeded by
        /// Seed.
        /// </summary>
        readonly GameServerRun run = new GameServerRun(Seed);

        public void Dispose()
        {
            run.Dispose();
        }

        static void Seed(GameServer.MemoryDbWorker db)
        {
            // One timestamp for every row, so start and end dates line up and each timed task ends
            // exactly two hours after it.
            var now = DateTime.Now;
            foreach (var name in new[] { "Alice", "Bob" })
            {
                // Ids come from the table size, so the first name gets 1 and the second 2. Each
                // user takes the star with the same id, which needs the User table empty on entry
                // and stars with those ids present.
                var id = db.Table<User>().Count + 1;
                var star = db.Table<Star>().First(x => x.Id == id);
                // Only user 1 gets AllianceId 1 and the founder flag. Both start with 1000
                // imperials and 10000 silver, the figures the tests subtract from or add to.
                db.Table<User>().Add(new User
                {
                    Id = id, Name = name, Email = name.ToLower() + "@example.com", Language = "English", RegistrationDate = now, LastLoginDate = now,
                    Imperials = 1000, DarkMatter = 1000, Silver = 10000, Alloys = 10000, Electronics = 10000, Helium = 10000,
                    GalaxyId = 1, StarId = id, CoordX = star.CoordX, CoordY = star.CoordY, ProtectionEndDate = now, PirateProtectionEndDate = now,
                    AllianceId = id == 1 ? (int?)1 : null, IsAllianceFounder = id == 1
                });
                // Module id equals user id here, so ids 1 and 2 are the stations and ids 3 to 5
                // come below.
                db.Table<Module>().Add(new Module { Id = id, UserId = id, Type = ModuleType.SpaceStation, Level = 1, ConstructionStartDate = now, ConstructionEndDate = now });
            }
            db.Table<Alliance>().Add(new Alliance { Id = 1, Name = "Vanguard", EstablishmentDate = now, Language = "English" });
            db.Table<Module>().Add(new Module { Id = 3, UserId = 1, Type = ModuleType.ScienceLab, Level = 1, CoordY = 1, ConstructionStartDate = now, ConstructionEndDate = now });
            // User 2 gets an Embassy and, next, the Technology.Alliances research row; that
            // technology is found by name because its id comes from the fixed data.
            db.Table<Module>().Add(new Module { Id = 5, UserId = 2, Type = ModuleType.Embassy, CoordY = 1, ConstructionStartDate = now, ConstructionEndDate = now });
            db.Table<UserResearchedTechnology>().Add(new UserResearchedTechnology { UserId = 2, TechnologyId = db.Table<Technology>().Single(x => x.Name == "Technology.Alliances").Id, Level = 1 });
            // Seven of card 8 for user 1: the booster test uses one per caller, six in all, and
            // expects one left.
            db.Table<UserCard>().Add(new UserCard { UserId = 1, CardId = 8, Quantity = 7 });
            // Alice's tasks a booster can shorten, each two hours from its end, and her station on its way.
            db.Table<UserResearchedTechnology>().Add(new UserResearchedTechnology { UserId = 1, TechnologyId = 1, IsResearching = true, ResearchStartDate = now, ResearchEndDate = now.AddHours(2) });
            db.Table<Module>().Add(new Module { Id = 4, UserId = 1, Type = ModuleType.Embassy, CoordY = -1, IsUnderConstruction = true, ConstructionStartDate = now, ConstructionEndDate = now.AddHours(2) });
            db.Table<Ship>().Add(new Ship { Id = 1, UserId = 1, Type = ShipType.ScoutLS, Quantity = 1, IsUnderConstruction = true, ConstructionStartDate = now, ConstructionEndDate = now.AddHours(2) });
            // The fleet moves along x from 0 toward 1000 at Speed 100; the fleet booster check
            // waits for CoordX to reach 360.
            db.Table<Fleet>().Add(new Fleet { Id = 1, UserId = 1, GalaxyId = 1, Speed = 100, CoordX = 0, CoordY = 0, InitCoordX = 0, InitCoordY = 0, DestCoordX = 1000, DestCoordY = 0 });
            // A silver help from user 2 to user 1, the target of the AllianceUserHelp booster
            // through CurrentUserHelpId 1.
            db.Table<UserHelp>().Add(new UserHelp { Id = 1, FromUserId = 2, ToUserId = 1, Silver = 10, StartDate = now, ArrivalDate = now.AddHours(2) });
            // Index 0 is user 1. Its base is given a flight 1000 units along x from its star, with
            // the initial point at the star, for the UserBaseFlying booster.
            var alice = db.Table<User>()[0];
            alice.DestCoordX = alice.CoordX + 1000;
            alice.InitCoordY = alice.DestCoordY = alice.CoordY;
            alice.InitCoordX = alice.CoordX;
            // This mail is two minutes old and the invitation one minute old, so the invitation is
            // the newest and opens first in the mailbox test.
            db.Table<Mail>().Add(new Mail { Id = 1, SenderType = MailSenderType.SpaceStationOwner, SenderId = 1, SenderName = "Alice", ReceiverId = 2,
                Topic = "Hello", Content = "Hi Bob", SendDate = now.AddMinutes(-2) });
            // An AllianceJoinOffer for alliance 1; the mailbox's yes button accepts it, which sets
            // user 2's AllianceId to 1.
            db.Table<Mail>().Add(new Mail { Id = 2, Type = MailType.AllianceJoinOffer, SenderType = MailSenderType.SpaceStationOwner, SenderId = 1,
                SenderName = "Alice", ReceiverId = 2, AllianceId = 1, Content = "Vanguard", SendDate = now.AddMinutes(-1) });
        }

        void LogIn(string name)
        {
            // The stored name is loaded before the game starts, so the client logs in with it as
            // on a later start.
            run.LoadLogin(name);
            run.StartGame();
        }

        /// <summary>Clicks a button or taps an object by its path in the scene, as typed in.</summary>
        static void Click(Component target, string command = "click")
        {
            var names = new List<string>();
            // Walks from the target up to the root, inserting each name at the front so the path
            // ends up root first; the root gets no suffix since it has no parent.
            for (var t = target.transform; t != null; t = t.parent)
            {
                names.Insert(0, t.name + (t.parent == null ? "" : Suffix(t)));
            }
            GameServerRun.Do(command + " " + string.Join("/", names));
        }

        /// <summary>The "#n" show prints after a name its siblings share.</summary>
        static string Suffix(Transform t)
        {
            // Only siblings with the same name count: with two children called row, the second
            // gets "#1" and the first "#0", while a child whose name is unique gets nothing.
            var same = t.parent.Cast<Transform>().Where(x => x.name == t.name).ToList();
            return same.Count > 1 ? "#" + same.IndexOf(t) : "";
        }

        /// <summary>
        /// Looked up on each access, because the canvas exists only once the client is running.
        /// </summary>
        static MainCanvas Canvas { get { return UnityEngine.Object.FindObjectOfType<MainCanvas>(); } }

        [Fact]
        public void ACardIsBoughtForImperials_AndUsedFromTheShop()
        {
            LogIn("Alice");
            GameServerRun.Do("click MainCanvas/menu/CardsBtn");
            GameServerRun.Do("click MainCanvas/packagesAndCardsShopWindow/bnCards");
            GameServerRun.Do("click MainCanvas/CardSelector/cardTypes/Silver");
            // The toggle also lists cards the user does not hold, so card0 can be card 1, which
            // user 1 lacks until this purchase.
            GameServerRun.Do("toggle MainCanvas/CardSelector/showUnavailableTgl");
            GameServerRun.Do("click MainCanvas/CardSelector/userCardsContent/card0/buyCouponBtn");
            GameServerRun.Do("click MainCanvas/okNotificationDialog/bnOK");
            // Waits until the bought card reaches the client repository; the price shows as 50 off
            // the seeded 1000 imperials.
            GameServerRun.RunUntil(() => IUMobileApp.Repo.UserCardRepo.GetUserUserCard(1, 1) != null);
            Assert.Equal(1000 - 50, IUMobileApp.User.Imperials);
            Assert.Equal("1", Canvas.cardSelector.userCardsContent.GetComponentsInChildren<CardItem>()[0].availableTxt.text);

            GameServerRun.Do("click MainCanvas/CardSelector/userCardsContent/card0/useCouponBtn");
            // Using the card brings silver from the seeded 10000 to 20000, and the log must show
            // exactly one ApplyCard request.
            GameServerRun.RunUntil(() => IUMobileApp.User.Silver == 20000);
            Assert.Equal(0, IUMobileApp.Repo.UserCardRepo.GetUserUserCard(1, 1).Quantity);
            Assert.Equal(1, run.Logged("<- ApplyCard"));
        }

        [Fact]
        public void ABoosterShortensTheTaskOfEachCaller()
        {
            LogIn("Alice");
            // Set directly so the fleet and help callers act on fleet 1 and help 1.
            IUMobileApp.CurrentFleetId = 1;
            IUMobileApp.CurrentUserHelpId = 1;
            // Tasks end two hours after seeding; a check passes once its end falls before one hour
            // and one minute from now, so about an hour must have been taken off.
            var end = DateTime.Now.AddHours(1).AddMinutes(1);
            var callers = new Dictionary<BoosterCallerType, Func<bool>>
            {
                { BoosterCallerType.ResearchTech, () => IUMobileApp.Repo.UserResearchedTechnologyRepo.GetByUserAndTechId(1, 1).ResearchEndDate < end },
                { BoosterCallerType.ConstructModule, () => IUMobileApp.Repo.ModuleRepo.GetById(4).ConstructionEndDate < end },
                { BoosterCallerType.ConstructShip, () => IUMobileApp.Repo.ShipRepo.GetById(1).ConstructionEndDate < end },
                // The help's rows reach the client through the alliance screens; here the server's answer tells.
                { BoosterCallerType.AllianceUserHelp, () => run.Logged("-> BoostHelpToUser True \"\" False") == 1 },
                // 3600 s at 100 thousandths of a unit a second: 360 units on (besides the flight's own seconds).
                { BoosterCallerType.FleetFlying, () => IUMobileApp.Repo.FleetRepo.GetById(1).CoordX >= 360 },
                { BoosterCallerType.UserBaseFlying, () => IUMobileApp.User.CoordX >= IUMobileApp.User.InitCoordX + 360 }
            };
            foreach (var caller in callers)
            {
                // As the caller's window opens it: the booster cards, the type locked.
                IUMobileApp.CurrentCardType = CardType.Booster;
                // The caller type tells the selector which task the card is applied to.
                Canvas.cardSelector.Show(null, caller.Key);
                GameServerRun.Do("click MainCanvas/CardSelector/userCardsContent/card0/useCouponBtn");
                GameServerRun.RunUntil(caller.Value);
            }
            // Six callers each used one card 8, so seven become one.
            Assert.Equal(1, IUMobileApp.Repo.UserCardRepo.GetUserUserCard(1, 8).Quantity);
        }

        [Fact]
        public void AStorePurchaseEndsUnpaid_APaidOneGivesTheImperials_APackageIsBoughtForThem()
        {
            LogIn("Alice");
            GameServerRun.Do("click MainCanvas/menu/BuyGoldBtn");
            GameServerRun.Do("click MainCanvas/Shop/shopItemsContent/item0/buyBtn");
            // A store purchase that is never paid must not reach the server: after a one-second
            // wait there is no ApplyShopItem and imperials stay at 1000.
            GameServerRun.Do("wait 1");
            Assert.Equal(0, run.Logged("<- ApplyShopItem"));
            Assert.Equal(1000, IUMobileApp.User.Imperials);

            // The test's own paid purchase, as the store would hand it over: what the client sends then.
            var purchase = System.Text.Json.JsonSerializer.Serialize(new { purchaseToken = "token", signature = "signature" });
            // The purchase JSON sits as a string in a json field, which is serialized again as the
            // Payload string of the receipt.
            var receipt = System.Text.Json.JsonSerializer.Serialize(new { Payload = System.Text.Json.JsonSerializer.Serialize(new { json = purchase }) });
            // Handing the product to ProcessPurchase directly skips the store: imperials_100 takes
            // imperials from 1000 to 1100 and adds a BuyImperials mail.
            Canvas.shop.iapManager.ProcessPurchase(new PurchaseEventArgs(new Product(new ProductDefinition("imperials_100", "imperials_100"), receipt)));
            GameServerRun.RunUntil(() => IUMobileApp.User.Imperials == 1100 && IUMobileApp.Repo.MailRepo.GetUserMails(1).Any());
            Assert.Contains("<- ApplyShopItem {0: ", run.LastLine("<- ApplyShopItem"));
            Assert.Equal(MailSubjectType.BuyImperials, IUMobileApp.Repo.MailRepo.GetUserMails(1).Single().SubjectType);

            GameServerRun.Do("click MainCanvas/menu/CardsBtn");
            GameServerRun.Do("click MainCanvas/packagesAndCardsShopWindow/bnPResources");
            GameServerRun.Do("click MainCanvas/PackagesWindow/packagesContent/item0/buyBtn");
            // The first package costs 150 of the 1100 imperials and gives two of card 2.
            GameServerRun.RunUntil(() => IUMobileApp.User.Imperials == 1100 - 150 && IUMobileApp.Repo.UserCardRepo.GetUserUserCard(1, 2) != null);
            Assert.Equal(2, IUMobileApp.Repo.UserCardRepo.GetUserUserCard(1, 2).Quantity);
        }

        [Fact]
        public void AnItemIsCraftedTimesAMultiplier_AndABoosterFinishesIt()
        {
            LogIn("Alice");
            GameServerRun.Do("click MainCanvas/menu/CraftingBtn");
            GameServerRun.Do("click MainCanvas/Craft/bnSelectCraftItem");
            GameServerRun.Do("click MainCanvas/CraftBook/categoriesPlace/categoryPrefab(Clone)#0");
            // The item is found by its localized label, not by position, and Click on the label's
            // parent taps the item row.
            var corundum = GameObject.Find("MainCanvas/CraftBook/itemsPlace").GetComponentsInChildren<UnityEngine.UI.Text>()
                .First(x => x.text == "CraftItemType.Corundum".Localize());
            Click(corundum.transform.parent, "tap");
            GameServerRun.Do("click MainCanvas/CraftBook/bnSelect");
            // bnPlus raises the amount to 2; crafting two Corundum costs 200 silver, so 100 each.
            GameServerRun.Do("click MainCanvas/Craft/bnPlus");
            GameServerRun.Do("click MainCanvas/Craft/bnCraft");
            GameServerRun.RunUntil(() => IUMobileApp.Repo.UserCraftItemRepo.GetByUserIdAndCraftItem(1, 1) != null);
            Assert.Equal(2, IUMobileApp.Repo.UserCraftItemRepo.GetByUserIdAndCraftItem(1, 1).UnderConstructionQuantity);
            Assert.Equal(10000 - 200, IUMobileApp.User.Silver);

            // The booster opened from the craft window finishes the items, so the 2 under
            // construction become Quantity 2.
            GameServerRun.Do("click MainCanvas/Craft/bnBoostCraft");
            GameServerRun.Do("click MainCanvas/CardSelector/userCardsContent/card0/useCouponBtn");
            GameServerRun.RunUntil(() => IUMobileApp.Repo.UserCraftItemRepo.GetByUserIdAndCraftItem(1, 1).Quantity == 2);
            Assert.Equal(1, run.Logged("-> BoostCrafting True \"\" True"));
        }

        [Fact]
        public void TheProfileConfirmsTheEmailInTwoSteps_InvitesAFriend_AndSetsTheReferrer()
        {
            LogIn("Alice");
            GameServerRun.Do("click MainCanvas/menu/InfoBtn");
            GameServerRun.RunUntil(() => Canvas.userInfo.commanderNameTxt.text == "Alice");
            // User 1 has one ship type, from the single seeded ship.
            Assert.Equal(("Ship types", "1"), (Canvas.userInfo.shipTypesHeaderTxt.text, Canvas.userInfo.shipTypesValTxt.text));
            GameServerRun.Do("click MainCanvas/UserInfo/bnReferalProgram");
            GameServerRun.Do("click MainCanvas/ReferralInfoWindow/bnReffer");
            // The first click requests an e-mail code; the server logs it, and the last word of
            // that log line is typed back in.
            GameServerRun.RunUntil(() => run.LastLine("E-mail code for Alice") != null && !string.IsNullOrEmpty(IUMobileApp.User.RestoreCode));
            GameServerRun.Do("type MainCanvas/ReferralInfoWindow/inReffer " + run.LastLine("E-mail code for Alice").Split(' ').Last());
            GameServerRun.Do("click MainCanvas/ReferralInfoWindow/bnReffer");
            GameServerRun.RunUntil(() => IUMobileApp.User.IsEmailApproved);

            // Once the e-mail is approved, the same button sends an invitation to the typed
            // address.
            GameServerRun.Do("type MainCanvas/ReferralInfoWindow/inReffer friend@example.com");
            GameServerRun.Do("click MainCanvas/ReferralInfoWindow/bnReffer");
            GameServerRun.Do("type MainCanvas/ReferralInfoWindow/inAffiliate Bob");
            GameServerRun.Do("click MainCanvas/ReferralInfoWindow/bnApplyAffiliate");
            GameServerRun.RunUntil(() => IUMobileApp.User.AffiliateUserId == 2);
            Assert.Equal("friend@example.com", IUMobileApp.Repo.UserReferralsRepo.GetByUserId(1).Single().Email);
        }

        [Fact]
        public void MailIsRead_AnInvitationAccepted_AnsweredOnceEmptyThenWritten_AndDeleted()
        {
            LogIn("Bob");
            GameServerRun.Do("click MainCanvas/menu/MailboxBtn");
            // The newest mail opens: the invitation, marked as read.
            GameServerRun.RunUntil(() => IUMobileApp.Repo.MailRepo.GetById(2).IsViewed && run.Logged("-> MarkMailAsViewed True") == 1);
            GameServerRun.Do("click MainCanvas/Mailbox/yesBtn");
            GameServerRun.RunUntil(() => IUMobileApp.User.AllianceId == 1);

            GameServerRun.Do("click MainCanvas/menu/MailboxBtn");
            Click(Canvas.mailbox.GetComponentsInChildren<MailItem>().First(x => x.topicTxt.text == "Hello").statusBtn);
            GameServerRun.Do("click MainCanvas/Mailbox/replyBtn");
            // The content is typed empty, so the server refuses with Mail.CantSendMail; the second
            // send with text succeeds.
            GameServerRun.Do("type MainCanvas/SendMail/contentInp ");
            GameServerRun.Do("click MainCanvas/SendMail/sendBtn");
            GameServerRun.RunUntil(() => run.Logged("-> SendMail False \"Mail.CantSendMail\"") == 1);
            GameServerRun.Do("type MainCanvas/SendMail/contentInp Hi Alice");
            GameServerRun.Do("click MainCanvas/SendMail/sendBtn");
            GameServerRun.RunUntil(() => run.Logged("-> SendMail True") == 1 && Canvas.mailbox.activeSelf);

            // Deletes the mail that is open, the Hello one.
            GameServerRun.Do("click MainCanvas/Mailbox/deleteBtn");
            GameServerRun.RunUntil(() => IUMobileApp.Repo.MailRepo.GetById(1).IsDeleted);
        }

        [Fact]
        public void HonoursListTheCommanders_SortByAColumn_AndOpenOne_WhomAFleetAttacks()
        {
            LogIn("Alice");
            // The fleet the fleets window chose.
            IUMobileApp.CurrentFleetId = 1;
            GameServerRun.Do("click MainCanvas/menu/HonoursBtn");
            GameServerRun.RunUntil(() => Canvas.honours.GetComponentsInChildren<HonoursItem>().Length == 2);
            GameServerRun.Do("click MainCanvas/menu/HonoursBtn");
            GameServerRun.Do("click MainCanvas/menu/HonoursBtn");
            // Settle waits for the work started by the repeated openings before the header is
            // clicked.
            run.Settle();
            GameServerRun.Do("click MainCanvas/Honours/header/bnModule");
            var rows = Canvas.honours.GetComponentsInChildren<HonoursItem>();
            // Each opening loads sorted by the current rating, descending; the next sort goes the other way:
            // Alice's science lab puts her last by module rating.
            Assert.Equal(new[] { 2, 1 }, rows.Select(x => x.id));
            GameServerRun.Do("click MainCanvas/Honours/alliancesOverallBtn");
            // The alliance row shows the alliance's rating in parentheses after its name.
            Assert.Equal("Vanguard (0)", Canvas.honours.GetComponent<Honours>().alliancesTableContent.GetComponentInChildren<HonoursItem>().nameTxt.text);

            // After the sort, rows[0] is user 2, so its position button asks for user 2's info.
            Click(rows[0].posBtn);
            GameServerRun.RunUntil(() => Canvas.userInfo.commanderNameTxt.text == "Bob");
            Assert.Contains("<- GetUserInfo {0: 2}", run.LastLine("<- GetUserInfo"));
            // With CurrentFleetId 1, the attack button sends fleet 1 toward user 2.
            GameServerRun.Do("click MainCanvas/UserInfo/attackBtn");
            GameServerRun.RunUntil(() => run.Logged("<- SetDestinationToFleet") == 1);
        }
    }
}
