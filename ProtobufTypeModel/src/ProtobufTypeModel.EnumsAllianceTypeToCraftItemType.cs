/*
 * Hand-written protobuf-net serializers for game entity enums and two entity classes, written as
 * static Read and Write overloads on a partial TypeModel. Each enum Write emits a field-1 varint
 * header followed by a fixed wire number for the member. Each enum Read reads only a bare Int32
 * and maps it back, so the caller must already have consumed the header. Values missing from a
 * table go to ThrowEnumException on either side. The class readers loop over field headers, create
 * their instance lazily, register it with NoteObject and skip unknown fields. The wire numbers are
 * the stored contract, so each Write table and its Read table must stay exact mirrors.
 */
using Entities;
using ProtoBuf.Meta;

	public sealed partial class ProtobufTypeModel : TypeModel
	{
		/// <summary>
		/// Fills UserPoll from the reader, creating a new instance when obj is null; an instance
		/// passed in by the caller is updated in place and returned. Fields 291 and 292 lie above
		/// 15, so each of their tags takes two varint bytes on the wire.
		/// </summary>
		private static Entities.UserPoll Read(Entities.UserPoll obj, ProtoBuf.ProtoReader reader)
		{
			// Holds the current tag's field number; ReadFieldHeader yields 0 at the end of the
			// message, which ends the loop.
			int fieldNumber;
			// The switch is the whole loop body, so every header read is dispatched exactly once
			// before the next one is fetched.
			while((fieldNumber = reader.ReadFieldHeader()) > 0) switch(fieldNumber)
			{
				// Field 291 carries PollId.
				case 291:
					// Creation is lazy and repeated in every branch, so the instance exists before
					// any field is stored. NoteObject registers it with the reader straight after
					// construction and before any of its fields are read.
					if(obj == null) { obj = new Entities.UserPoll(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
					// TryReadFieldHeader consumes the next header only if it is 291 again, so
					// consecutive copies are read in one pass. Each copy overwrites the last:
					// PollId 5 followed by PollId 7 leaves 7.
					do { obj.PollId = reader.ReadInt32(); } while(reader.TryReadFieldHeader(291));
					break;
				// Field 292 carries UserId and follows the same last-value-wins rule as field 291.
				case 292:
					if(obj == null) { obj = new Entities.UserPoll(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
					// Repeats of 292 are drained here; a 292 that appears again after another
					// field is caught by the outer loop and simply overwrites UserId.
					do { obj.UserId = reader.ReadInt32(); } while(reader.TryReadFieldHeader(292));
					break;
				// Any other field number, including fields from a newer schema, lands here.
				default:
					// An instance is still created here, so a message made only of unknown fields
					// yields an empty UserPoll rather than null.
					if(obj == null) { obj = new Entities.UserPoll(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
					// SkipField moves past the unknown value according to its wire type, so the
					// next ReadFieldHeader starts on a real tag.
					reader.SkipField();
					break;
			}
			// Covers an empty message, where the loop body never ran: the result is a new UserPoll
			// whose PollId and UserId keep their default values.
			if(obj == null) { obj = new Entities.UserPoll(); ProtoBuf.ProtoReader.NoteObject(obj, reader); }
			// Never returns null: either the caller's object or a freshly created and noted one
			// comes back.
			return obj;
		}

		/// <summary>
		/// Writes nothing, so an EntityHelper always serializes to an empty body, and its Read
		/// therefore meets only end of input or foreign fields.
		/// </summary>
		private static void Write(Entities.EntityHelper obj, ProtoBuf.ProtoWriter writer)
		{
		}

		/// <summary>
		/// Unlike UserPoll, no instance is created here; a non-null obj must come from the caller.
		/// </summary>
		private static Entities.EntityHelper Read(Entities.EntityHelper obj, ProtoBuf.ProtoReader reader)
		{
			int fieldNumber;
			// No field numbers are mapped, so every header goes to the default branch.
			while((fieldNumber = reader.ReadFieldHeader()) > 0) switch(fieldNumber)
			{
				// Every field is foreign to this type and is skipped after the instance check.
				default:
					// When obj is null, control is handed to ThrowCannotCreateInstance for
					// EntityHelper before anything is skipped.
					if(obj == null) ThrowCannotCreateInstance(typeof(Entities.EntityHelper));
					reader.SkipField();
					break;
			}
			// Covers the empty-message case, where the loop never ran, with the same null check.
			if(obj == null) ThrowCannotCreateInstance(typeof(Entities.EntityHelper));
			return obj;
		}

		/// <summary>
		/// AllianceType uses field 1 as a varint with wire numbers 0 to 3, in declaration order
		/// from Anarchy to Dictatorship.
		/// </summary>
		private static void Write(Entities.AllianceType obj, ProtoBuf.ProtoWriter writer)
		{
			// The header is written before the switch, so an unmapped value fails only after the
			// tag is already in the writer.
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
			// The mapping is by named member, not by casting the enum, so the wire numbers stay
			// fixed even if the enum's underlying values change.
			switch(obj)
			{
				// Anarchy is 0; because the header is always written first, this zero is emitted
				// explicitly instead of being left out as an absent field.
				case Entities.AllianceType.Anarchy:
					ProtoBuf.ProtoWriter.WriteInt32(0, writer);
					break;
				case Entities.AllianceType.Democratic:
					ProtoBuf.ProtoWriter.WriteInt32(1, writer);
					break;
				case Entities.AllianceType.Socialism:
					ProtoBuf.ProtoWriter.WriteInt32(2, writer);
					break;
				case Entities.AllianceType.Dictatorship:
					ProtoBuf.ProtoWriter.WriteInt32(3, writer);
					break;
				// Reached by any value outside the four named members, for example an int such as
				// 9 cast to AllianceType.
				default:
					ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj);
					break;
			}
		}

		/// <summary>
		/// Reads only the varint value. The obj parameter is never used, so the result depends only
		/// on the number on the wire.
		/// </summary>
		private static Entities.AllianceType Read(Entities.AllianceType obj, ProtoBuf.ProtoReader reader)
		{
			// Starts at the enum's default value; each mapped case overwrites it.
			Entities.AllianceType result = default(Entities.AllianceType);
			// The field header for this value must already have been read by the caller; this
			// method reads no header of its own.
			int value = reader.ReadInt32();
			// Mirrors the Write table: 0 to 3 decode in the same order they are encoded.
			switch(value)
			{
				case 0:
					result = Entities.AllianceType.Anarchy;
					break;
				case 1:
					result = Entities.AllianceType.Democratic;
					break;
				case 2:
					result = Entities.AllianceType.Socialism;
					break;
				case 3:
					result = Entities.AllianceType.Dictatorship;
					break;
				// Any number outside 0 to 3, such as 4 from a newer writer, goes to
				// ThrowEnumException together with the raw number.
				default:
					reader.ThrowEnumException(typeof(Entities.AllianceType), value);
					break;
			}
			// For 2 the result is Socialism, the same member that Write sends as 2.
			return result;
		}

		/// <summary>
		/// ArmamentType uses field 1 as a varint with wire numbers 0 to 3: Laser, Blaster, HeavyGun
		/// and Missile.
		/// </summary>
		private static void Write(Entities.ArmamentType obj, ProtoBuf.ProtoWriter writer)
		{
			// The header goes out first, so each mapped value costs two bytes: tag byte 8, which
			// is field 1 shifted left by 3 with wire type 0, followed by the single value byte.
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
			switch(obj)
			{
				case Entities.ArmamentType.Laser:
					ProtoBuf.ProtoWriter.WriteInt32(0, writer);
					break;
				case Entities.ArmamentType.Blaster:
					ProtoBuf.ProtoWriter.WriteInt32(1, writer);
					break;
				case Entities.ArmamentType.HeavyGun:
					ProtoBuf.ProtoWriter.WriteInt32(2, writer);
					break;
				case Entities.ArmamentType.Missile:
					ProtoBuf.ProtoWriter.WriteInt32(3, writer);
					break;
				// Unmapped values are reported to ThrowEnumException after the header has already
				// been written.
				default:
					ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj);
					break;
			}
		}

		/// <summary>
		/// Wire number 0 decodes to Laser. A zero value on the wire is therefore a real member,
		/// not "no armament".
		/// </summary>
		private static Entities.ArmamentType Read(Entities.ArmamentType obj, ProtoBuf.ProtoReader reader)
		{
			// Starts at the enum default and is overwritten by the matching case.
			Entities.ArmamentType result = default(Entities.ArmamentType);
			// Reads the bare varint; the caller has already consumed the field-1 header that Write
			// emitted.
			int value = reader.ReadInt32();
			switch(value)
			{
				case 0:
					result = Entities.ArmamentType.Laser;
					break;
				case 1:
					result = Entities.ArmamentType.Blaster;
					break;
				case 2:
					result = Entities.ArmamentType.HeavyGun;
					break;
				case 3:
					result = Entities.ArmamentType.Missile;
					break;
				default:
					// Numbers above 3 or below 0 are passed to ThrowEnumException with the raw
					// value.
					reader.ThrowEnumException(typeof(Entities.ArmamentType), value);
					break;
			}
			return result;
		}

		/// <summary>
		/// ArmourType uses field 1, varint, wire numbers 0 to 3. EnergyShield is 0, so zero on the wire
		/// decodes to EnergyShield.
		/// </summary>
		private static void Write(Entities.ArmourType obj, ProtoBuf.ProtoWriter writer)
		{
			// The header is written before the value is checked, the same pattern as the other
			// enum writers.
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
			switch(obj)
			{
				case Entities.ArmourType.EnergyShield:
					ProtoBuf.ProtoWriter.WriteInt32(0, writer);
					break;
				case Entities.ArmourType.HeavyArmour:
					ProtoBuf.ProtoWriter.WriteInt32(1, writer);
					break;
				case Entities.ArmourType.AntiMissileSystem:
					ProtoBuf.ProtoWriter.WriteInt32(2, writer);
					break;
				case Entities.ArmourType.ThermalShield:
					ProtoBuf.ProtoWriter.WriteInt32(3, writer);
					break;
				// Reached only by values outside the four named armour members.
				default:
					ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj);
					break;
			}
		}

		/// <summary>
		/// Mirror of the ArmourType writer: 0 EnergyShield, 1 HeavyArmour, 2 AntiMissileSystem, 3
		/// ThermalShield.
		/// </summary>
		private static Entities.ArmourType Read(Entities.ArmourType obj, ProtoBuf.ProtoReader reader)
		{
			// Starts at the enum default and is replaced by the case that matches.
			Entities.ArmourType result = default(Entities.ArmourType);
			int value = reader.ReadInt32();
			switch(value)
			{
				case 0:
					result = Entities.ArmourType.EnergyShield;
					break;
				case 1:
					result = Entities.ArmourType.HeavyArmour;
					break;
				case 2:
					result = Entities.ArmourType.AntiMissileSystem;
					break;
				case 3:
					result = Entities.ArmourType.ThermalShield;
					break;
				// Any number outside 0 to 3 is passed to ThrowEnumException.
				default:
					reader.ThrowEnumException(typeof(Entities.ArmourType), value);
					break;
			}
			return result;
		}

		/// <summary>
		/// BonusType maps 40 members to wire numbers 0 to 39 in this order. DecreaseTechsResearchTime is 0, so a zero
		/// value on the wire means no bonus. New members must be appended as 40 and above so that
		/// stored numbers keep their meaning.
		/// </summary>
		private static void Write(Entities.BonusType obj, ProtoBuf.ProtoWriter writer)
		{
			// Every wire number from 0 to 39 is below 128, so each value fits in one varint byte
			// after the tag.
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
			switch(obj)
			{
				// DecreaseTechsResearchTime is wire number 0; on read, 0 decodes to this member.
				case Entities.BonusType.DecreaseTechsResearchTime:
					ProtoBuf.ProtoWriter.WriteInt32(0, writer);
					break;
				case Entities.BonusType.IncreaseShipsHitpoints:
					ProtoBuf.ProtoWriter.WriteInt32(1, writer);
					break;
				case Entities.BonusType.IncreaseModulesHitpoints:
					ProtoBuf.ProtoWriter.WriteInt32(2, writer);
					break;
				case Entities.BonusType.IncreaseShipsSpeed:
					ProtoBuf.ProtoWriter.WriteInt32(3, writer);
					break;
				case Entities.BonusType.IncreaseResourcesMining:
					ProtoBuf.ProtoWriter.WriteInt32(4, writer);
					break;
				case Entities.BonusType.IncreaseWeaponsDamage:
					ProtoBuf.ProtoWriter.WriteInt32(5, writer);
					break;
				case Entities.BonusType.DecreaseModulesConstructionTime:
					ProtoBuf.ProtoWriter.WriteInt32(6, writer);
					break;
				case Entities.BonusType.IncreaseNumberOfFleets:
					ProtoBuf.ProtoWriter.WriteInt32(7, writer);
					break;
				case Entities.BonusType.DecreaseShipsConstructionTime:
					ProtoBuf.ProtoWriter.WriteInt32(8, writer);
					break;
				case Entities.BonusType.IncreaseModulesWarehouses:
					ProtoBuf.ProtoWriter.WriteInt32(9, writer);
					break;
				case Entities.BonusType.IncreaseModulesPower:
					ProtoBuf.ProtoWriter.WriteInt32(10, writer);
					break;
				case Entities.BonusType.IncreaseShipsArmourPower:
					ProtoBuf.ProtoWriter.WriteInt32(11, writer);
					break;
				case Entities.BonusType.IncreaseNumOfCommanderPts:
					ProtoBuf.ProtoWriter.WriteInt32(12, writer);
					break;
				case Entities.BonusType.IncreaseTechsStealProbability:
					ProtoBuf.ProtoWriter.WriteInt32(13, writer);
					break;
				case Entities.BonusType.IncreaseShipsAndModulesWrongInfoProbability:
					ProtoBuf.ProtoWriter.WriteInt32(14, writer);
					break;
				case Entities.BonusType.IncreaseShipsStealProbability:
					ProtoBuf.ProtoWriter.WriteInt32(15, writer);
					break;
				case Entities.BonusType.IncreaseNumOfMembersInAlliance:
					ProtoBuf.ProtoWriter.WriteInt32(16, writer);
					break;
				case Entities.BonusType.AddRatingPtsToAnarchyAlliances:
					ProtoBuf.ProtoWriter.WriteInt32(17, writer);
					break;
				case Entities.BonusType.AddRatingPtsToDemocraticAlliances:
					ProtoBuf.ProtoWriter.WriteInt32(18, writer);
					break;
				case Entities.BonusType.AddRatingPtsToClosedAlliances:
					ProtoBuf.ProtoWriter.WriteInt32(19, writer);
					break;
				case Entities.BonusType.AddRatingPtsToDictatorshipAlliances:
					ProtoBuf.ProtoWriter.WriteInt32(20, writer);
					break;
				case Entities.BonusType.IncreaseProbabilityOfWrongInfoAboutTechs:
					ProtoBuf.ProtoWriter.WriteInt32(21, writer);
					break;
				case Entities.BonusType.IncreasePreventingOfStealingProbability:
					ProtoBuf.ProtoWriter.WriteInt32(22, writer);
					break;
				case Entities.BonusType.IncreaseAddedRatingPts:
					ProtoBuf.ProtoWriter.WriteInt32(23, writer);
					break;
				case Entities.BonusType.AbilityToCreateCompanyFleetType:
					ProtoBuf.ProtoWriter.WriteInt32(24, writer);
					break;
				case Entities.BonusType.AbilityToCreateDivisionFleetType:
					ProtoBuf.ProtoWriter.WriteInt32(25, writer);
					break;
				case Entities.BonusType.AbilityToCreateRegimentFleetType:
					ProtoBuf.ProtoWriter.WriteInt32(26, writer);
					break;
				case Entities.BonusType.AbilityToCreateBrigadeFleetType:
					ProtoBuf.ProtoWriter.WriteInt32(27, writer);
					break;
				case Entities.BonusType.AbilityToCreateCorpsFleetType:
					ProtoBuf.ProtoWriter.WriteInt32(28, writer);
					break;
				case Entities.BonusType.AbilityToCreateArmyFleetType:
					ProtoBuf.ProtoWriter.WriteInt32(29, writer);
					break;
				case Entities.BonusType.AbilityToCreateFrontFleetType:
					ProtoBuf.ProtoWriter.WriteInt32(30, writer);
					break;
				case Entities.BonusType.AbilityToCreateBaseFleetType:
					ProtoBuf.ProtoWriter.WriteInt32(31, writer);
					break;
				case Entities.BonusType.IncreaseWeaponsLaserDamage:
					ProtoBuf.ProtoWriter.WriteInt32(32, writer);
					break;
				case Entities.BonusType.IncreaseWeaponsBlasterDamage:
					ProtoBuf.ProtoWriter.WriteInt32(33, writer);
					break;
				case Entities.BonusType.IncreaseWeaponsGunDamage:
					ProtoBuf.ProtoWriter.WriteInt32(34, writer);
					break;
				// The member name IncreaseWeaponsMissleDamage is spelled this way in the enum, and
				// wire number 35 is tied to it.
				case Entities.BonusType.IncreaseWeaponsMissleDamage:
					ProtoBuf.ProtoWriter.WriteInt32(35, writer);
					break;
				case Entities.BonusType.IncreaseModuleWeaponsLaserDamage:
					ProtoBuf.ProtoWriter.WriteInt32(36, writer);
					break;
				case Entities.BonusType.IncreaseModuleWeaponsBlasterDamage:
					ProtoBuf.ProtoWriter.WriteInt32(37, writer);
					break;
				case Entities.BonusType.IncreaseModuleWeaponsGunDamage:
					ProtoBuf.ProtoWriter.WriteInt32(38, writer);
					break;
				case Entities.BonusType.IncreaseModuleWeaponsMissleDamage:
					ProtoBuf.ProtoWriter.WriteInt32(39, writer);
					break;
				// Any member outside the 40 listed ones, for example a value cast from an int,
				// goes to ThrowEnumException after the header has been written.
				default:
					ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj);
					break;
			}
		}

		/// <summary>
		/// Decodes the 40 BonusType wire numbers and mirrors the Write table case for case.
		/// </summary>
		private static Entities.BonusType Read(Entities.BonusType obj, ProtoBuf.ProtoReader reader)
		{
			// Starts at the enum default and is overwritten by the matching case.
			Entities.BonusType result = default(Entities.BonusType);
			int value = reader.ReadInt32();
			switch(value)
			{
				case 0:
					result = Entities.BonusType.DecreaseTechsResearchTime;
					break;
				case 1:
					result = Entities.BonusType.IncreaseShipsHitpoints;
					break;
				case 2:
					result = Entities.BonusType.IncreaseModulesHitpoints;
					break;
				case 3:
					result = Entities.BonusType.IncreaseShipsSpeed;
					break;
				case 4:
					result = Entities.BonusType.IncreaseResourcesMining;
					break;
				case 5:
					result = Entities.BonusType.IncreaseWeaponsDamage;
					break;
				case 6:
					result = Entities.BonusType.DecreaseModulesConstructionTime;
					break;
				case 7:
					result = Entities.BonusType.IncreaseNumberOfFleets;
					break;
				case 8:
					result = Entities.BonusType.DecreaseShipsConstructionTime;
					break;
				case 9:
					result = Entities.BonusType.IncreaseModulesWarehouses;
					break;
				case 10:
					result = Entities.BonusType.IncreaseModulesPower;
					break;
				case 11:
					result = Entities.BonusType.IncreaseShipsArmourPower;
					break;
				case 12:
					result = Entities.BonusType.IncreaseNumOfCommanderPts;
					break;
				case 13:
					result = Entities.BonusType.IncreaseTechsStealProbability;
					break;
				case 14:
					result = Entities.BonusType.IncreaseShipsAndModulesWrongInfoProbability;
					break;
				case 15:
					result = Entities.BonusType.IncreaseShipsStealProbability;
					break;
				case 16:
					result = Entities.BonusType.IncreaseNumOfMembersInAlliance;
					break;
				case 17:
					result = Entities.BonusType.AddRatingPtsToAnarchyAlliances;
					break;
				case 18:
					result = Entities.BonusType.AddRatingPtsToDemocraticAlliances;
					break;
				case 19:
					result = Entities.BonusType.AddRatingPtsToClosedAlliances;
					break;
				case 20:
					result = Entities.BonusType.AddRatingPtsToDictatorshipAlliances;
					break;
				case 21:
					result = Entities.BonusType.IncreaseProbabilityOfWrongInfoAboutTechs;
					break;
				case 22:
					result = Entities.BonusType.IncreasePreventingOfStealingProbability;
					break;
				case 23:
					result = Entities.BonusType.IncreaseAddedRatingPts;
					break;
				case 24:
					result = Entities.BonusType.AbilityToCreateCompanyFleetType;
					break;
				case 25:
					result = Entities.BonusType.AbilityToCreateDivisionFleetType;
					break;
				case 26:
					result = Entities.BonusType.AbilityToCreateRegimentFleetType;
					break;
				case 27:
					result = Entities.BonusType.AbilityToCreateBrigadeFleetType;
					break;
				case 28:
					result = Entities.BonusType.AbilityToCreateCorpsFleetType;
					break;
				case 29:
					result = Entities.BonusType.AbilityToCreateArmyFleetType;
					break;
				case 30:
					result = Entities.BonusType.AbilityToCreateFrontFleetType;
					break;
				case 31:
					result = Entities.BonusType.AbilityToCreateBaseFleetType;
					break;
				case 32:
					result = Entities.BonusType.IncreaseWeaponsLaserDamage;
					break;
				case 33:
					result = Entities.BonusType.IncreaseWeaponsBlasterDamage;
					break;
				case 34:
					result = Entities.BonusType.IncreaseWeaponsGunDamage;
					break;
				case 35:
					result = Entities.BonusType.IncreaseWeaponsMissleDamage;
					break;
				case 36:
					result = Entities.BonusType.IncreaseModuleWeaponsLaserDamage;
					break;
				case 37:
					result = Entities.BonusType.IncreaseModuleWeaponsBlasterDamage;
					break;
				case 38:
					result = Entities.BonusType.IncreaseModuleWeaponsGunDamage;
					break;
				case 39:
					result = Entities.BonusType.IncreaseModuleWeaponsMissleDamage;
					break;
				// Numbers outside 0 to 39 are passed to ThrowEnumException with the raw value.
				default:
					reader.ThrowEnumException(typeof(Entities.BonusType), value);
					break;
			}
			return result;
		}

		/// <summary>
		/// BanType maps 41 members to wire numbers 0 to 40. None is 0, so a zero value on the wire
		/// decodes to a login ban, not to "no ban".
		/// </summary>
		private static void Write(Entities.BanType obj, ProtoBuf.ProtoWriter writer)
		{
			// Wire numbers 0 to 40 all stay below 128, so each encodes as a single varint byte
			// after tag byte 8.
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
			switch(obj)
			{
				// None is wire number 0, and Read maps 0 back to None.
				case Entities.BanType.None:
					ProtoBuf.ProtoWriter.WriteInt32(0, writer);
					break;
				case Entities.BanType.Chat:
					ProtoBuf.ProtoWriter.WriteInt32(1, writer);
					break;
				// The L_ and P_ members are numbered in the order they are listed here; moving one
				// would change the meaning of numbers already stored.
				case Entities.BanType.L_2_A:
					ProtoBuf.ProtoWriter.WriteInt32(2, writer);
					break;
				case Entities.BanType.L_2_B:
					ProtoBuf.ProtoWriter.WriteInt32(3, writer);
					break;
				case Entities.BanType.L_2_C:
					ProtoBuf.ProtoWriter.WriteInt32(4, writer);
					break;
				case Entities.BanType.L_3:
					ProtoBuf.ProtoWriter.WriteInt32(5, writer);
					break;
				case Entities.BanType.L_6_B:
					ProtoBuf.ProtoWriter.WriteInt32(6, writer);
					break;
				case Entities.BanType.L_6_C:
					ProtoBuf.ProtoWriter.WriteInt32(7, writer);
					break;
				case Entities.BanType.L_7_A:
					ProtoBuf.ProtoWriter.WriteInt32(8, writer);
					break;
				case Entities.BanType.L_7_B:
					ProtoBuf.ProtoWriter.WriteInt32(9, writer);
					break;
				case Entities.BanType.P_1_1:
					ProtoBuf.ProtoWriter.WriteInt32(10, writer);
					break;
				case Entities.BanType.P_1_2:
					ProtoBuf.ProtoWriter.WriteInt32(11, writer);
					break;
				case Entities.BanType.P_1_3:
					ProtoBuf.ProtoWriter.WriteInt32(12, writer);
					break;
				case Entities.BanType.P_1_4:
					ProtoBuf.ProtoWriter.WriteInt32(13, writer);
					break;
				case Entities.BanType.P_2_1:
					ProtoBuf.ProtoWriter.WriteInt32(14, writer);
					break;
				case Entities.BanType.P_2_2:
					ProtoBuf.ProtoWriter.WriteInt32(15, writer);
					break;
				case Entities.BanType.P_2_3:
					ProtoBuf.ProtoWriter.WriteInt32(16, writer);
					break;
				case Entities.BanType.P_2_4:
					ProtoBuf.ProtoWriter.WriteInt32(17, writer);
					break;
				case Entities.BanType.P_2_5:
					ProtoBuf.ProtoWriter.WriteInt32(18, writer);
					break;
				case Entities.BanType.P_3_1:
					ProtoBuf.ProtoWriter.WriteInt32(19, writer);
					break;
				case Entities.BanType.P_3_2:
					ProtoBuf.ProtoWriter.WriteInt32(20, writer);
					break;
				case Entities.BanType.P_3_3:
					ProtoBuf.ProtoWriter.WriteInt32(21, writer);
					break;
				case Entities.BanType.P_3_4:
					ProtoBuf.ProtoWriter.WriteInt32(22, writer);
					break;
				case Entities.BanType.P_4_1:
					ProtoBuf.ProtoWriter.WriteInt32(23, writer);
					break;
				case Entities.BanType.P_4_2:
					ProtoBuf.ProtoWriter.WriteInt32(24, writer);
					break;
				case Entities.BanType.P_4_3:
					ProtoBuf.ProtoWriter.WriteInt32(25, writer);
					break;
				case Entities.BanType.P_4_4:
					ProtoBuf.ProtoWriter.WriteInt32(26, writer);
					break;
				case Entities.BanType.P_4_5:
					ProtoBuf.ProtoWriter.WriteInt32(27, writer);
					break;
				case Entities.BanType.P_4_6:
					ProtoBuf.ProtoWriter.WriteInt32(28, writer);
					break;
				case Entities.BanType.P_4_7:
					ProtoBuf.ProtoWriter.WriteInt32(29, writer);
					break;
				case Entities.BanType.P_4_8:
					ProtoBuf.ProtoWriter.WriteInt32(30, writer);
					break;
				case Entities.BanType.P_4_9:
					ProtoBuf.ProtoWriter.WriteInt32(31, writer);
					break;
				case Entities.BanType.P_4_10:
					ProtoBuf.ProtoWriter.WriteInt32(32, writer);
					break;
				case Entities.BanType.P_5_1:
					ProtoBuf.ProtoWriter.WriteInt32(33, writer);
					break;
				case Entities.BanType.P_5_2:
					ProtoBuf.ProtoWriter.WriteInt32(34, writer);
					break;
				case Entities.BanType.P_5_3:
					ProtoBuf.ProtoWriter.WriteInt32(35, writer);
					break;
				case Entities.BanType.P_5_4:
					ProtoBuf.ProtoWriter.WriteInt32(36, writer);
					break;
				case Entities.BanType.P_5_5:
					ProtoBuf.ProtoWriter.WriteInt32(37, writer);
					break;
				case Entities.BanType.P_5_6:
					ProtoBuf.ProtoWriter.WriteInt32(38, writer);
					break;
				case Entities.BanType.P_5_7:
					ProtoBuf.ProtoWriter.WriteInt32(39, writer);
					break;
				case Entities.BanType.P_5_8:
					ProtoBuf.ProtoWriter.WriteInt32(40, writer);
					break;
				// Reached by any BanType value that is not among the 41 named members.
				default:
					ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj);
					break;
			}
		}

		/// <summary>
		/// Decodes BanType wire numbers 0 to 40 and mirrors the Write table case for case.
		/// </summary>
		private static Entities.BanType Read(Entities.BanType obj, ProtoBuf.ProtoReader reader)
		{
			// Starts at the enum default and is overwritten by the matching case.
			Entities.BanType result = default(Entities.BanType);
			int value = reader.ReadInt32();
			switch(value)
			{
				// A zero on the wire yields None, the same member that Write encodes as 0.
				case 0:
					result = Entities.BanType.None;
					break;
				case 1:
					result = Entities.BanType.Chat;
					break;
				case 2:
					result = Entities.BanType.L_2_A;
					break;
				case 3:
					result = Entities.BanType.L_2_B;
					break;
				case 4:
					result = Entities.BanType.L_2_C;
					break;
				case 5:
					result = Entities.BanType.L_3;
					break;
				case 6:
					result = Entities.BanType.L_6_B;
					break;
				case 7:
					result = Entities.BanType.L_6_C;
					break;
				case 8:
					result = Entities.BanType.L_7_A;
					break;
				case 9:
					result = Entities.BanType.L_7_B;
					break;
				case 10:
					result = Entities.BanType.P_1_1;
					break;
				case 11:
					result = Entities.BanType.P_1_2;
					break;
				case 12:
					result = Entities.BanType.P_1_3;
					break;
				case 13:
					result = Entities.BanType.P_1_4;
					break;
				case 14:
					result = Entities.BanType.P_2_1;
					break;
				case 15:
					result = Entities.BanType.P_2_2;
					break;
				case 16:
					result = Entities.BanType.P_2_3;
					break;
				case 17:
					result = Entities.BanType.P_2_4;
					break;
				case 18:
					result = Entities.BanType.P_2_5;
					break;
				case 19:
					result = Entities.BanType.P_3_1;
					break;
				case 20:
					result = Entities.BanType.P_3_2;
					break;
				case 21:
					result = Entities.BanType.P_3_3;
					break;
				case 22:
					result = Entities.BanType.P_3_4;
					break;
				case 23:
					result = Entities.BanType.P_4_1;
					break;
				case 24:
					result = Entities.BanType.P_4_2;
					break;
				case 25:
					result = Entities.BanType.P_4_3;
					break;
				case 26:
					result = Entities.BanType.P_4_4;
					break;
				case 27:
					result = Entities.BanType.P_4_5;
					break;
				case 28:
					result = Entities.BanType.P_4_6;
					break;
				case 29:
					result = Entities.BanType.P_4_7;
					break;
				case 30:
					result = Entities.BanType.P_4_8;
					break;
				case 31:
					result = Entities.BanType.P_4_9;
					break;
				case 32:
					result = Entities.BanType.P_4_10;
					break;
				case 33:
					result = Entities.BanType.P_5_1;
					break;
				case 34:
					result = Entities.BanType.P_5_2;
					break;
				case 35:
					result = Entities.BanType.P_5_3;
					break;
				case 36:
					result = Entities.BanType.P_5_4;
					break;
				case 37:
					result = Entities.BanType.P_5_5;
					break;
				case 38:
					result = Entities.BanType.P_5_6;
					break;
				case 39:
					result = Entities.BanType.P_5_7;
					break;
				case 40:
					result = Entities.BanType.P_5_8;
					break;
				// Numbers outside 0 to 40 are passed to ThrowEnumException with the raw value.
				default:
					reader.ThrowEnumException(typeof(Entities.BanType), value);
					break;
			}
			return result;
		}

		/// <summary>
		/// CategoryType has only two wire numbers: None is 0 and CraftItems is 1. Any other value
		/// raises on write.
		/// </summary>
		private static void Write(Entities.CategoryType obj, ProtoBuf.ProtoWriter writer)
		{
			// The field header is written before the value is checked.
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
			switch(obj)
			{
				case Entities.CategoryType.None:
					ProtoBuf.ProtoWriter.WriteInt32(0, writer);
					break;
				case Entities.CategoryType.CraftItems:
					ProtoBuf.ProtoWriter.WriteInt32(1, writer);
					break;
				// Any CategoryType value other than None or CraftItems is passed to
				// ThrowEnumException.
				default:
					ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj);
					break;
			}
		}

		/// <summary>
		/// A zero value on the wire decodes to None. Any number other than 0 or 1 raises.
		/// </summary>
		private static Entities.CategoryType Read(Entities.CategoryType obj, ProtoBuf.ProtoReader reader)
		{
			// Starts at the enum default and is overwritten by case 0 or case 1.
			Entities.CategoryType result = default(Entities.CategoryType);
			int value = reader.ReadInt32();
			switch(value)
			{
				case 0:
					result = Entities.CategoryType.None;
					break;
				case 1:
					result = Entities.CategoryType.CraftItems;
					break;
				// The raw number goes to ThrowEnumException together with the CategoryType type.
				default:
					reader.ThrowEnumException(typeof(Entities.CategoryType), value);
					break;
			}
			return result;
		}

		/// <summary>
		/// CraftItemType maps 12 members to wire numbers 0 to 11 in this order, starting with
		/// None at 0. Any other value raises after the field header has been written.
		/// </summary>
		private static void Write(Entities.CraftItemType obj, ProtoBuf.ProtoWriter writer)
		{
			// The header is written before the switch, as in every enum writer here.
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
			switch(obj)
			{
				// None is 0; Card at 11 is the highest wire number in this table.
				case Entities.CraftItemType.None:
					ProtoBuf.ProtoWriter.WriteInt32(0, writer);
					break;
				case Entities.CraftItemType.DarkMatter:
					ProtoBuf.ProtoWriter.WriteInt32(1, writer);
					break;
				case Entities.CraftItemType.Silver:
					ProtoBuf.ProtoWriter.WriteInt32(2, writer);
					break;
				case Entities.CraftItemType.Alloys:
					ProtoBuf.ProtoWriter.WriteInt32(3, writer);
					break;
				case Entities.CraftItemType.Electronics:
					ProtoBuf.ProtoWriter.WriteInt32(4, writer);
					break;
				case Entities.CraftItemType.Helium:
					ProtoBuf.ProtoWriter.WriteInt32(5, writer);
					break;
				case Entities.CraftItemType.Corundum:
					ProtoBuf.ProtoWriter.WriteInt32(6, writer);
					break;
				// The member name Selitry is used as it stands; its wire number is 7.
				case Entities.CraftItemType.Selitry:
					ProtoBuf.ProtoWriter.WriteInt32(7, writer);
					break;
				case Entities.CraftItemType.Argentite:
					ProtoBuf.ProtoWriter.WriteInt32(8, writer);
					break;
				case Entities.CraftItemType.Thorianite:
					ProtoBuf.ProtoWriter.WriteInt32(9, writer);
					break;
				case Entities.CraftItemType.Unobtainium:
					ProtoBuf.ProtoWriter.WriteInt32(10, writer);
					break;
				// Card takes 11, the last number; a member added after it would need 12 in both
				// this table and its matching reader.
				case Entities.CraftItemType.Card:
					ProtoBuf.ProtoWriter.WriteInt32(11, writer);
					break;
				// The failure reports the value that was passed in, not a wire number.
				default:
					ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj);
					break;
			}
		}
	}
