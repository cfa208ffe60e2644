/*
 * Checks the crafting, mail, ship-card and bonus-card rules of Verification and Calculator against
 * a small client store built by hand. The constructor swaps IUMobileApp's static FixedEntities,
 * UserRelatedEntities and User for tiny lists and a user with Id 1. Each test adds its own rows
 * through Add, and Dispose puts the earlier values back. xUnit builds a new instance for each
 * test, so every test starts from these same lists. The shared "Client" collection keeps these
 * tests from running in parallel with others that touch the same statics.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Entities;
using SharedLib;
using SharedLib.Data;
using Xunit;

namespace Tests.Client
{
    /// <summary>
    /// The rules the card, craft and mail screens call, through the client's store (IUMobileApp's entity lists) as
    /// the screens call them. The package rules are in tests/SharedLib/FormulaTests.cs.
    /// </summary>
    [Collection("Client")]
    public class CardsRulesTests : IDisposable
    {
        /// <summary>
        /// Field initializers run before the constructor body, so these hold the stores as they
        /// were before the swap.
        /// </summary>
        readonly Dictionary<Type, IList> fixedBefore = IUMobileApp.FixedEntities, userRelatedBefore = IUMobileApp.UserRelatedEntities;
        readonly User userBeforeTest = IUMobileApp.User;
        readonly User user = new User { Id = 1, Name = "Alice" };

        public CardsRulesTests()
        {
            // A ScoutLS card needs technology 3 and one command point per ship. Craft item 1
            // (Corundum) is made from 100 of item 4 (Silver) through receipt 1.
            IUMobileApp.FixedEntities = new Dictionary<Type, IList>
            {
                { typeof(ShipComponents), new List<ShipComponents> { new ShipComponents { Type = ShipType.ScoutLS, ReqTechnologyId = 3, ReqCommandPoints = 1 } } },
                { typeof(Technology), new List<Technology> { new Technology { Id = 3, Type = TechnologyType.Ships } } },
                { typeof(Bonus), new List<Bonus> { new Bonus { Id = 3, Type = BonusType.IncreaseShipsHitpoints, DurationHour = 24 } } },
                { typeof(CraftItem), new List<CraftItem> { new CraftItem { Id = 1, Type = CraftItemType.Corundum }, new CraftItem { Id = 4, Type = CraftItemType.Silver } } },
                { typeof(CraftItemReceipt), new List<CraftItemReceipt> { new CraftItemReceipt { Id = 1, CraftItemId = 1, ReqCraftItemId = 4, Quantity = 100 } } }
            };
            // Every type the checked code reads needs a key here, even with an empty list, because
            // Add and the repositories index by type. Only the level 25 science lab starts filled.
            IUMobileApp.UserRelatedEntities = new Dictionary<Type, IList>
            {
                { typeof(User), new List<User>() },
                { typeof(Module), new List<Module> { new Module { Id = 1, UserId = 1, Type = ModuleType.ScienceLab, Level = 25 } } },
                { typeof(Ship), new List<Ship>() },
                { typeof(UserBonus), new List<UserBonus>() },
                { typeof(UserResearchedTechnology), new List<UserResearchedTechnology>() },
                { typeof(UserCraftItem), new List<UserCraftItem>() }
            };
            IUMobileApp.User = user;
        }

        public void Dispose()
        {
            IUMobileApp.FixedEntities = fixedBefore;
            IUMobileApp.UserRelatedEntities = userRelatedBefore;
            IUMobileApp.User = userBeforeTest;
        }

        /// <summary>The client's repositories: IUMobileApp.Repo once the app has started, over the same lists.</summary>
        static RepoContainer Repo { get { return IUMobileApp.Repo ?? new RepoContainer(new IUMoblieClientDbWorker()); } }

        /// <summary>
        /// T comes from the argument's static type and must be a key of UserRelatedEntities, or the
        /// indexer throws.
        /// </summary>
        static void Add<T>(T row)
        {
            IUMobileApp.UserRelatedEntities[typeof(T)].Add(row);
        }

        [Fact]
        public void ALabOfLevel25HasThreeQueueSlots_TwoBusyLeaveRoomForACraft()
        {
            var verification = new Verification(Repo);
            // There are two rows under construction, with quantities 1 and 3, and one finished
            // row. The busy count below is 2, so it counts rows, not the 1 + 3 = 4 items.
            Add(new UserCraftItem { Id = 1, UserId = 1, CraftItemId = 7, UnderConstructionQuantity = 1 });
            Add(new UserCraftItem { Id = 2, UserId = 1, CraftItemId = 8, UnderConstructionQuantity = 3 });
            Add(new UserCraftItem { Id = 3, UserId = 1, CraftItemId = 9, Quantity = 5 });
            // This equals the receipt's 100 of item 4.
            user.Silver = 100;
            string message;
            Assert.Equal(3, verification.MaxCraftQueue(Repo.ModuleRepo.GetById(1)));
            Assert.Equal(2, verification.BusyCraftQueue(Repo, 1));
            // Three slots minus two busy leaves one, so a single craft of item 1 passes.
            Assert.True(verification.CanCraft(Repo, user, Repo.CraftItemRepo.GetById(1), 1, out message));
        }

        [Fact]
        public void MailNeedsBothPlayers_AndContentUnlessItIsAnInvitation()
        {
            var verification = new Verification(Repo);
            var bob = new User { Id = 2 };
            // For an Info mail only the fourth text must be non-empty; the third may stay empty.
            Assert.True(verification.CanSendMail(user, bob, "", "Hi", MailType.Info));
            // An alliance invitation passes with both texts empty.
            Assert.True(verification.CanSendMail(user, bob, "", "", MailType.AllianceJoinOffer));
            Assert.False(verification.CanSendMail(user, bob, "Hi", "", MailType.Info));
            // A missing receiver is refused.
            Assert.False(verification.CanSendMail(user, null, "", "Hi", MailType.Info));
        }

        [Fact]
        public void AShipCardNeedsItsTechnologyAndRoomInTheFleets()
        {
            // The card's Name is the ship type's own text, which ties it to the ScoutLS
            // components. No technology is researched yet.
            var card = new Card { Id = 7, Name = "ShipType.ScoutLS", Type = CardType.Ship, Quantity = 10 };
            var message = string.Empty;
            Assert.False(Calculator.IsCanUseShipCard(Repo, 1, card, ref message));
            Assert.Equal("Verification.TechNotOpened", message);

            // Researching technology 3 at level 1 lifts the refusal.
            Add(new UserResearchedTechnology { UserId = 1, TechnologyId = 3, Level = 1 });
            Assert.True(Calculator.IsCanUseShipCard(Repo, 1, card, ref message));

            // Let M be the cap of a base fleet without bonuses. The M − 9 ships already held plus
            // the card's 10 make M + 1, one past the cap.
            Add(new Ship { Id = 1, UserId = 1, FleetId = 1, Type = ShipType.ScoutLS, Quantity = Calculator.CalcFleetMaxShips(Repo, FleetType.Base, new List<UserBonus>()) - 9 });
            Assert.False(Calculator.IsCanUseShipCard(Repo, 1, card, ref message));
            Assert.Equal("Verification.MaxShips", message);
        }

        [Fact]
        public void ABonusCardIsRefusedWhileTheSameTimedBonusRuns()
        {
            var message = string.Empty;
            // A bonus row with no ExpirationDate does not block a new card of bonus 3.
            Add(new UserBonus { Id = 1, UserId = 1, BonusId = 3 });
            Assert.True(Calculator.IsCanUserBonusCard(Repo, 1, 3, ref message));
            // A copy that ends an hour from now is still running, so the same card is refused.
            Add(new UserBonus { Id = 2, UserId = 1, BonusId = 3, ExpirationDate = DateTime.Now.AddHours(1) });
            Assert.False(Calculator.IsCanUserBonusCard(Repo, 1, 3, ref message));
            Assert.Equal("Verification.NotPermamentBonusAlreadyUser", message);
        }
    }
}
