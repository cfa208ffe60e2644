/*
 * Round-trips entities through the serializer and compares what comes back field by field. It
 * covers a user and a card list through the Utils helpers, a fleet through a ProtobufSerializer
 * instance with compression off, and a battle result whose fleet, ship, vectors, loot and per-user
 * dictionaries nest several levels deep. The last test expects null input to be refused with
 * ArgumentNullException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entities;
using OpenTK;
using SharedLib;
using TestSupport;
using Xunit;

namespace SharedLibTests
{
	/// <summary>
	/// Protobuf (+gzip) round trips through the model SharedLib builds at run time from the entity
	/// types. The model is static, so each test builds it afresh inside the shared-state collection.
	/// </summary>
	[Collection(SharedStateCollection.Name)]
	public class SerializationTests
	{
		public SerializationTests()
		{
			// Clearing the model first means Compile builds from nothing rather than reusing one
			// left by an earlier test, such as the model GameServerRun installs.
			ProtobufSerializer.SetTypeModel(null);
			ProtobufSerializer.Compile(toFile: false);
		}

		[Fact]
		public void EntityAndListRoundTripThroughUtils()
		{
			var user = new User { Id = 7, Name = "Ann", Role = UserRole.Moderator, Silver = 12.5, AllianceId = 3, DestCoordX = 4f };
			var back = Utils.Deserialize<User>(Utils.Serialize(user));
			// Assert.Equal compares the boxed elements with Equals, so each expected value must
			// have the field's own type: 12.5 is a double and the nullable fields are given as
			// int? and float?.
			Assert.Equal(new object[] { 7, "Ann", UserRole.Moderator, 12.5, (int?)3, (float?)4f },
				new object[] { back.Id, back.Name, back.Role, back.Silver, back.AllianceId, back.DestCoordX });

			var cards = new List<Card> { new Card { Id = 1, Type = CardType.Imperials, CostImp = 5 }, new Card { Id = 2, Name = "ShipType.ScoutLS" } };
			// The element type is passed at run time and the result comes back untyped; the cast
			// to List<Card> is part of the check.
			var list = (List<Card>)Utils.DeserializeList(typeof(Card), Utils.Serialize(cards));
			Assert.Equal(new[] { "1:Imperials:5", "2:ShipType.ScoutLS" }, list.Select(c => c.Id == 1 ? c.Id + ":" + c.Type + ":" + c.CostImp : c.Id + ":" + c.Name));
		}

		[Fact]
		public void UncompressedBytesAreReadOnlyAsUncompressed()
		{
			var serializer = new ProtobufSerializer();
			var bytes = serializer.Serialize(new Fleet { Id = 4, FleetType = FleetType.Army, SilverInWarehouse = 9 }, false);
			// Written and read with the compression flag false; reading the same bytes with the
			// flag true is expected to throw.
			var fleet = serializer.Deserialize<Fleet>(bytes, false);
			Assert.Equal(FleetType.Army, fleet.FleetType);
			Assert.Equal(9, fleet.SilverInWarehouse);
			Assert.ThrowsAny<Exception>(() => serializer.Deserialize<Fleet>(bytes, true));
		}

		[Fact]
		public void MembersMarkedHasValueForSerializationSurvive()
		{
			var fleet = new RealtimeUserFleet(5, 9, 1);
			fleet.Loot.SilverLoot = 42;
			fleet.Loot.CardLoot = new Card { Id = 3 };
			fleet.RealtimeShips.Add(new RealtimeShipInFleet(new ShipTacticsPosition { ShipId = 11, WaveRowIndex = 2 }, 1.5f, 10, ShipType.Whip, 300)
			{
				Position = new SVector3(1, 2, 3),
				Rotation = new SQuaternion { W = 1, Xyz = new SVector3(4, 5, 6) },
				DestinationPoint = new SVector3(7, 8, 9),
			});
			var result = new BattleOutputParams { WinnerTeamId = 1 };
			result.UserFleetsOfBattle.Add(fleet);
			result.UsersFinalAdditionalRating[5] = 77;
			result.UsersLoot[5] = fleet.Loot;

			var back = Utils.Deserialize<BattleOutputParams>(Utils.Serialize(result));

			var backFleet = back.UserFleetsOfBattle.Single();
			var ship = backFleet.RealtimeShips.Single();
			Assert.Equal(42, backFleet.Loot.SilverLoot);
			Assert.Equal(3, backFleet.Loot.CardLoot.Id);
			Assert.Equal(11, ship.ShipInFleet.ShipId);
			Assert.Equal(2, ship.ShipInFleet.WaveRowIndex);
			// Rotation reads back as X, Y, Z = 4, 5, 6 and W = 1, and of the destination only Z
			// (9) is compared.
			Assert.Equal(new[] { 1f, 2f, 3f, 4f, 5f, 6f, 1f, 9f }, new[] { ship.Position.X, ship.Position.Y, ship.Position.Z,
				ship.Rotation.X, ship.Rotation.Y, ship.Rotation.Z, ship.Rotation.W, ship.DestinationPoint.Value.Z });
			Assert.Equal(77, back.UsersFinalAdditionalRating[5]);
			Assert.Equal(42, back.UsersLoot[5].SilverLoot);
		}

		[Fact]
		public void NullInputIsRejected()
		{
			Assert.Throws<ArgumentNullException>(() => Utils.Serialize(null));
			Assert.Throws<ArgumentNullException>(() => Utils.Deserialize(typeof(User), null));
		}
	}
}
