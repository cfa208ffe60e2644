/*
 * Serializes entities and request results through SharedLib.Utils with the precompiled
 * ProtobufTypeModel installed, reads them back and compares them field by field. The constructor
 * installs the precompiled model and Dispose resets it to null, so the runtime-built model is back
 * in place after each test. Builders make objects whose fields are all set to non-default values,
 * including negatives, fractions, nulls and nested lists, so a field the model drops or misreads
 * shows as a difference. AssertSame walks both objects and follows the same property rule the
 * model maps. Tests on collections also assert counts or non-null directly for properties that
 * AssertSame would skip.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Entities;
using Entities.RequestResults;
using OpenTK;
using SharedLib;
using Xunit;

namespace Tests.ProtoBuf
{
    /// <summary>
    /// Round trips through SharedLib.Utils with the precompiled ProtobufTypeModel installed, as the
    /// client does. The serializer's model is static, hence the shared-state collection; each test
    /// puts the runtime-built model back (null) when it ends.
    /// </summary>
    [Collection(TestSupport.SharedStateCollection.Name)]
    public class PrecompiledModelTests : IDisposable
    {
        /// <summary>
        /// The model is static serializer state, so it must be set before any Serialize call in the
        /// test.
        /// </summary>
        public PrecompiledModelTests()
        {
            ProtobufSerializer.SetTypeModel(new ProtobufTypeModel());
        }

        /// <summary>
        /// Null puts back the runtime-built model for tests that run after this one.
        /// </summary>
        public void Dispose()
        {
            ProtobufSerializer.SetTypeModel(null);
        }

        [Fact]
        public void User_RoundTrips_WithEveryRolePlatformAndBanType()
        {
            var roles = (UserRole[])Enum.GetValues(typeof(UserRole));
            var platforms = (Platform[])Enum.GetValues(typeof(Platform));
            foreach (BanType banType in Enum.GetValues(typeof(BanType)))
            {
                // Roles and platforms are chosen by the ban type's numeric value modulo their
                // counts. For example, value 4 with 3 roles picks roles[1].
                int i = (int)banType;
                User user = NewUser(i);
                user.BanType = banType;
                user.Role = roles[i % roles.Length];
                user.Platform = platforms[i % platforms.Length];
                AssertSame(user, Utils.Deserialize<User>(Utils.Serialize(user)));
            }
        }

        [Fact]
        public void ShipList_RoundTrips_WithEveryShipType()
        {
            // The index varies every field. For example, i = 3 gives FleetId 3, Quantity 4.5,
            // under construction (3 % 3 == 0) and an end time 3 minutes later. Even indexes leave
            // FleetId null.
            var ships = ((ShipType[])Enum.GetValues(typeof(ShipType))).Select((type, i) => new Ship
            {
                Id = i + 1, UserId = 7, FleetId = i % 2 == 0 ? (int?)null : i, Type = type, Quantity = i * 1.5,
                IsUnderConstruction = i % 3 == 0, ConstructionStartDate = new DateTime(2021, 3, 4, 5, 6, 7),
                ConstructionEndDate = new DateTime(2021, 3, 5, 5, 6, 7).AddMinutes(i),
            }).ToList();

            // DeserializeList takes the element type at run time, and its result is cast back to
            // the concrete list.
            var back = (List<Ship>)Utils.DeserializeList(typeof(Ship), Utils.Serialize(ships));

            AssertSame(ships, back);
        }

        [Fact]
        public void Star_RoundTrips_WithEveryStarAndWealthType()
        {
            var wealth = (ResourceWealthType[])Enum.GetValues(typeof(ResourceWealthType));
            foreach (StarType type in Enum.GetValues(typeof(StarType)))
            {
                int i = (int)type;
                // The wealth type is offset by one from the star type, and the attrition date is
                // set only for even values. The odd cases test a null nullable DateTime.
                var star = new Star
                {
                    Id = 40 + i, Name = "Star " + i, Type = type, GalaxyId = 3, CoordX = -120 + i, CoordY = 560,
                    ResourceWealthType = wealth[(i + 1) % wealth.Length], DarkMatter = 0.25, Silver = 1e6, Alloys = 3,
                    Electronics = 4.5, Helium = 17, ResourcesAttritionDate = i % 2 == 0 ? new DateTime(2022, 1, 2) : (DateTime?)null,
                };
                AssertSame(star, Utils.Deserialize<Star>(Utils.Serialize(star)));
            }
        }

        [Fact]
        public void ConnectAndGetSessionResult_RoundTrips_WithItsUser()
        {
            // ServerTimeNow is a large long, so values past 32 bits are exercised.
            var result = new ConnectAndGetSessionResult
            {
                UserId = 12, SessionGuid = Guid.NewGuid().ToString(), ServerTimeNow = 637_500_000_000_000_000, User = NewUser(12),
            };

            var back = Utils.Deserialize<ConnectAndGetSessionResult>(Utils.Serialize(result));

            // AssertSame compares a class-typed property only when it carries
            // HasValueForSerialization. This assert checks that the nested user arrives at all.
            Assert.NotNull(back.User);
            AssertSame(result, back);
        }

        [Fact]
        public void RealtimeUserFleet_RoundTrips_WithShipsModulesAndLoot()
        {
            RealtimeUserFleet fleet = NewFleet(5, 2);

            var back = Utils.Deserialize<RealtimeUserFleet>(Utils.Serialize(fleet));

            // The ship and module lists are class-typed, so these counts are checked directly as
            // well as through AssertSame.
            Assert.Equal(2, back.RealtimeShips.Count);
            Assert.Single(back.RealtimeModules);
            AssertSame(fleet, back);
        }

        [Fact]
        public void BattleOutputParams_RoundTrips_WithFleetsAndDictionaries()
        {
            var battle = new BattleOutputParams
            {
                UserFleetsOfBattle = new List<RealtimeUserFleet> { NewFleet(5, 1), NewFleet(6, 2) },
                WinnerTeamId = 2,
                UsersLoot = new Dictionary<int, Loot> { { 5, NewLoot(1) }, { 6, NewLoot(2) } },
                UsersFinalAdditionalRating = new Dictionary<int, long> { { 5, 250 }, { 6, -40 } },
            };

            var back = Utils.Deserialize<BattleOutputParams>(Utils.Serialize(battle));

            // The same applies to the loot dictionary: its count is checked here whatever
            // AssertSame visits.
            Assert.Equal(2, back.UsersLoot.Count);
            AssertSame(battle, back);
        }

        private static User NewUser(int seed)
        {
            // Every field gets a distinct non-default value, with negative ratings, fractional
            // coordinates and an Imperials value beyond 32 bits.
            return new User
            {
                Id = seed, Name = "user" + seed, Language = "en", Email = "u@example.org", Password = "hash", PasswordSalt = "salt",
                DeviceId = "device", RegistrationDate = new DateTime(2020, 5, 6, 7, 8, 9), LastLoginDate = new DateTime(2023, 1, 2, 3, 4, 5),
                Role = UserRole.Admin, Platform = Platform.Android, AffiliateUserId = 99, Imperials = 1234567890123, DarkMatter = 1.5,
                Silver = 2.25, Alloys = 3, Electronics = 4, Helium = 5, RestoreCode = "code", RatingOverall = -3, RatingLastWeek = 4,
                RatingPVE = 5, RatingPVP = 6, CoordX = 1.5f, CoordY = -2.5f, InitCoordX = 3.5f, DestCoordY = 4.5f,
                IsAllianceFounder = true, IsInBattle = true, ProtectionEndDate = new DateTime(2024, 2, 3),
                PirateProtectionEndDate = new DateTime(2024, 3, 4), BanType = BanType.Chat, BanTime = new DateTime(2024, 4, 5),
                IsEmailApproved = true, IsTutorialDone = true, StarId = 17, GalaxyId = 2, AllianceId = 8,
            };
        }

        private static Loot NewLoot(int seed)
        {
            return new Loot
            {
                DarkMatterLoot = seed, SilverLoot = 200, AlloysLoot = 300, ElectronicsLoot = 400, HeliumLoot = 500, CardLootQuantity = 3,
                CardLoot = new Card { Id = 9, Name = "card", Type = CardType.SpaceStationProtection, Quantity = 2, CostImp = 50, BonusId = 4 },
            };
        }

        private static RealtimeUserFleet NewFleet(int userId, int teamId)
        {
            // The fleet's loot is seeded with its user id, so two fleets in one battle carry
            // different loot.
            var fleet = new RealtimeUserFleet(userId, 30 + userId, teamId)
            {
                IsAutopilot = true, IsWantData = true, AdditionalDamagedRatingPts = 12.5, NegativeDamagedRatingPts = 0.5, Loot = NewLoot(userId),
            };
            // The same target instance is referenced by several properties. After the round trip,
            // only the values are compared.
            var target = new ShipTacticsPosition { ShipId = 3, WaveRowIndex = 1, WaveColumnIndex = 2, Quantity = 4 };
            // The first ship sets every settable property, including a path of two points with
            // negative coordinates.
            fleet.RealtimeShips.Add(new RealtimeShipInFleet(new ShipTacticsPosition { ShipId = 1, Quantity = 10 }, 3.5f, 10, ShipType.Guardian, 900)
            {
                AimedShip = target, AimedModule = 4, TotalDamage = 77.5, primaryShootShip = target, PrimaryWeaponPower = 40, secondaryShootModule = 6,
                Quantity = 9, Position = new SVector3(1, 2, 3), Rotation = new SQuaternion { W = 1, X = 0.5f, Y = 0.25f, Z = 0.125f },
                DestinationPoint = new SVector3(4, 5, 6), DestinationPath = new List<SVector3> { new SVector3(7, 8, 9), new SVector3(-1, -2, -3) },
            });
            // The second ship keeps only its constructor values, so defaults must also survive.
            fleet.RealtimeShips.Add(new RealtimeShipInFleet(new ShipTacticsPosition { ShipId = 2, Quantity = 1 }, 2f, 1, ShipType.TransportBarge, 50));
            fleet.RealtimeModules.Add(new RealtimeModule(21, 800, ModuleType.MissilesLauncher, 35)
            {
                TotalDamage = 70, ShootShip = target, Position = new SVector3(0, 1, 0), Rotation = ModuleRotation.Deg270,
            });
            return fleet;
        }

        /// <summary>
        /// Compares what the model maps (ProtobufSerializer.AddTypeToModel's rule): value, enum,
        /// array and string properties and those marked HasValueForSerialization, recursively.
        /// </summary>
        private static void AssertSame(object expected, object actual, string path = "")
        {
            // Null matches only null. The message names the property path, for example
            // ".User.Email".
            if (expected == null || actual == null)
            {
                Assert.True(expected == null && actual == null, path + ": one side is null");
                return;
            }
            Type type = expected.GetType();
            // Leaf values are compared with Equals. A boxed nullable arrives here as its
            // underlying type or as null.
            if (type.IsPrimitive || type.IsEnum || type == typeof(string) || type == typeof(DateTime))
            {
                Assert.True(expected.Equals(actual), path + ": " + expected + " != " + actual);
                return;
            }
            // Dictionaries are tested before IEnumerable because they also enumerate. Values are
            // matched by key, so order does not matter.
            if (expected is IDictionary expectedMap)
            {
                var actualMap = (IDictionary)actual;
                Assert.Equal(expectedMap.Count, actualMap.Count);
                foreach (object key in expectedMap.Keys)
                    AssertSame(expectedMap[key], actualMap[key], path + "[" + key + "]");
                return;
            }
            // Strings were handled above, so this covers lists and arrays, whose elements are
            // compared by position.
            if (expected is IEnumerable expectedList)
            {
                var expectedItems = expectedList.Cast<object>().ToList();
                var actualItems = ((IEnumerable)actual).Cast<object>().ToList();
                Assert.True(expectedItems.Count == actualItems.Count, path + ": count " + expectedItems.Count + " != " + actualItems.Count);
                for (int i = 0; i < expectedItems.Count; i++)
                    AssertSame(expectedItems[i], actualItems[i], path + "[" + i + "]");
                return;
            }
            foreach (PropertyInfo p in type.GetProperties())
            {
                // Indexers are skipped because GetValue would need index arguments.
                if (p.GetIndexParameters().Length != 0) continue;
                Type t = p.PropertyType;
                // Value types such as SVector3 recurse into their own properties. Plain
                // class-typed properties like lists are compared only when marked.
                if (t.IsValueType || t.IsArray || t == typeof(string) || p.IsDefined(typeof(Entities.HasValueForSerializationAttribute), false))
                    AssertSame(p.GetValue(expected), p.GetValue(actual), path + "." + p.Name);
            }
        }
    }
}
