/*
 * Serializes bonuses, cards and fleets to the protobuf wire format and reads bonuses and cards
 * back. Each type has a hand-written Write and, for bonuses and cards, a matching Read. Each Write
 * emits its fields in ascending field-number order, leaves null nullables and null strings off the
 * wire, and maps every enum member to a fixed wire integer through an explicit switch. Each Read
 * loops over field headers, creates its target on the first field when none was passed in, skips
 * unrecognised fields, and turns enum integers back through the inverse table. Field numbers 59 to
 * 91 form one range split across the three types, so the numbers and the enum tables must match
 * between writer and reader.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class ProtobufTypeModel : TypeModel
{

	/// <summary>
	/// Writes only the field bodies 59 to 63 of a bonus. No length prefix or group framing is
	/// emitted here, so that has to come from the caller.
	/// </summary>
	private static void Write(Entities.Bonus bonus, ProtoWriter writer)
	{
		// An exact type comparison rather than an is-check. This method writes only the members of
		// Bonus itself, so a subclass instance, whose extra members would be dropped, is handed to
		// ThrowUnexpectedSubtype instead.
		if (bonus.GetType() != typeof(Entities.Bonus))
		{
			ThrowUnexpectedSubtype(typeof(Entities.Bonus),bonus.GetType());
		}
		// DurationHour is optional. When it is null, neither a header nor a value is written, so a
		// reader finds the field absent and leaves the property as it was rather than receiving 0.
		float? durationHour = bonus.DurationHour;
		if(durationHour != null)
		{
			float durationValue = durationHour.GetValueOrDefault();
			// Fixed32 carries the float as four bytes. Per the protobuf key rule, the header is
			// (59 << 3) | 5 = 477, which takes two bytes as a varint.
			ProtoWriter.WriteFieldHeader(59, WireType.Fixed32, writer);
			ProtoWriter.WriteSingle(durationValue, writer);
		}
		// Id, IsForAlliance, Type and Value are written even when they are 0 or false, so a reader
		// always receives them.
		int id = bonus.Id;
		ProtoWriter.WriteFieldHeader(60, WireType.Variant, writer);
		ProtoWriter.WriteInt32(id, writer);
		bool isForAlliance = bonus.IsForAlliance;
		ProtoWriter.WriteFieldHeader(61, WireType.Variant, writer);
		ProtoWriter.WriteBoolean(isForAlliance, writer);
		Entities.BonusType type = bonus.Type;
		// The header goes out before the switch, so each case only has to write the value. The
		// wire number comes from the case and not from the enum's underlying integer:
		// IncreaseShipsSpeed is written as 3 whatever number the enum gives it. A new enum member
		// therefore needs a case here and a matching case in Read.
		ProtoWriter.WriteFieldHeader(62, WireType.Variant, writer);
		switch (type)
		{
			case Entities.BonusType.DecreaseTechsResearchTime:
			{
				ProtoWriter.WriteInt32(0, writer);
				break;
			}
			case Entities.BonusType.IncreaseShipsHitpoints:
			{
				ProtoWriter.WriteInt32(1, writer);
				break;
			}
			case Entities.BonusType.IncreaseModulesHitpoints:
			{
				ProtoWriter.WriteInt32(2, writer);
				break;
			}
			case Entities.BonusType.IncreaseShipsSpeed:
			{
				ProtoWriter.WriteInt32(3, writer);
				break;
			}
			case Entities.BonusType.IncreaseResourcesMining:
			{
				ProtoWriter.WriteInt32(4, writer);
				break;
			}
			case Entities.BonusType.IncreaseWeaponsDamage:
			{
				ProtoWriter.WriteInt32(5, writer);
				break;
			}
			case Entities.BonusType.DecreaseModulesConstructionTime:
			{
				ProtoWriter.WriteInt32(6, writer);
				break;
			}
			case Entities.BonusType.IncreaseNumberOfFleets:
			{
				ProtoWriter.WriteInt32(7, writer);
				break;
			}
			case Entities.BonusType.DecreaseShipsConstructionTime:
			{
				ProtoWriter.WriteInt32(8, writer);
				break;
			}
			case Entities.BonusType.IncreaseModulesWarehouses:
			{
				ProtoWriter.WriteInt32(9, writer);
				break;
			}
			case Entities.BonusType.IncreaseModulesPower:
			{
				ProtoWriter.WriteInt32(10, writer);
				break;
			}
			case Entities.BonusType.IncreaseShipsArmourPower:
			{
				ProtoWriter.WriteInt32(11, writer);
				break;
			}
			case Entities.BonusType.IncreaseNumOfCommanderPts:
			{
				ProtoWriter.WriteInt32(12, writer);
				break;
			}
			case Entities.BonusType.IncreaseTechsStealProbability:
			{
				ProtoWriter.WriteInt32(13, writer);
				break;
			}
			case Entities.BonusType.IncreaseShipsAndModulesWrongInfoProbability:
			{
				ProtoWriter.WriteInt32(14, writer);
				break;
			}
			case Entities.BonusType.IncreaseShipsStealProbability:
			{
				ProtoWriter.WriteInt32(15, writer);
				break;
			}
			case Entities.BonusType.IncreaseNumOfMembersInAlliance:
			{
				ProtoWriter.WriteInt32(16, writer);
				break;
			}
			case Entities.BonusType.AddRatingPtsToAnarchyAlliances:
			{
				ProtoWriter.WriteInt32(17, writer);
				break;
			}
			case Entities.BonusType.AddRatingPtsToDemocraticAlliances:
			{
				ProtoWriter.WriteInt32(18, writer);
				break;
			}
			case Entities.BonusType.AddRatingPtsToClosedAlliances:
			{
				ProtoWriter.WriteInt32(19, writer);
				break;
			}
			case Entities.BonusType.AddRatingPtsToDictatorshipAlliances:
			{
				ProtoWriter.WriteInt32(20, writer);
				break;
			}
			case Entities.BonusType.IncreaseProbabilityOfWrongInfoAboutTechs:
			{
				ProtoWriter.WriteInt32(21, writer);
				break;
			}
			case Entities.BonusType.IncreasePreventingOfStealingProbability:
			{
				ProtoWriter.WriteInt32(22, writer);
				break;
			}
			case Entities.BonusType.IncreaseAddedRatingPts:
			{
				ProtoWriter.WriteInt32(23, writer);
				break;
			}
			case Entities.BonusType.AbilityToCreateCompanyFleetType:
			{
				ProtoWriter.WriteInt32(24, writer);
				break;
			}
			case Entities.BonusType.AbilityToCreateDivisionFleetType:
			{
				ProtoWriter.WriteInt32(25, writer);
				break;
			}
			case Entities.BonusType.AbilityToCreateRegimentFleetType:
			{
				ProtoWriter.WriteInt32(26, writer);
				break;
			}
			case Entities.BonusType.AbilityToCreateBrigadeFleetType:
			{
				ProtoWriter.WriteInt32(27, writer);
				break;
			}
			case Entities.BonusType.AbilityToCreateCorpsFleetType:
			{
				ProtoWriter.WriteInt32(28, writer);
				break;
			}
			case Entities.BonusType.AbilityToCreateArmyFleetType:
			{
				ProtoWriter.WriteInt32(29, writer);
				break;
			}
			case Entities.BonusType.AbilityToCreateFrontFleetType:
			{
				ProtoWriter.WriteInt32(30, writer);
				break;
			}
			case Entities.BonusType.AbilityToCreateBaseFleetType:
			{
				ProtoWriter.WriteInt32(31, writer);
				break;
			}
			case Entities.BonusType.IncreaseWeaponsLaserDamage:
			{
				ProtoWriter.WriteInt32(32, writer);
				break;
			}
			case Entities.BonusType.IncreaseWeaponsBlasterDamage:
			{
				ProtoWriter.WriteInt32(33, writer);
				break;
			}
			case Entities.BonusType.IncreaseWeaponsGunDamage:
			{
				ProtoWriter.WriteInt32(34, writer);
				break;
			}
			case Entities.BonusType.IncreaseWeaponsMissleDamage:
			{
				ProtoWriter.WriteInt32(35, writer);
				break;
			}
			case Entities.BonusType.IncreaseModuleWeaponsLaserDamage:
			{
				ProtoWriter.WriteInt32(36, writer);
				break;
			}
			case Entities.BonusType.IncreaseModuleWeaponsBlasterDamage:
			{
				ProtoWriter.WriteInt32(37, writer);
				break;
			}
			case Entities.BonusType.IncreaseModuleWeaponsGunDamage:
			{
				ProtoWriter.WriteInt32(38, writer);
				break;
			}
			case Entities.BonusType.IncreaseModuleWeaponsMissleDamage:
			{
				ProtoWriter.WriteInt32(39, writer);
				break;
			}
			// Any value with no case here, such as an integer cast to BonusType that names no
			// member, goes to ThrowEnumException instead of being written as a raw number.
			default:
			{
				ProtoWriter.ThrowEnumException(writer,type);
				break;
			}
		}
		double bonusValue = bonus.Value;
		// Value is written as an 8-byte double under field 63.
		ProtoWriter.WriteFieldHeader(63, WireType.Fixed64, writer);
		ProtoWriter.WriteDouble(bonusValue, writer);
	}
	/// <summary>
	/// Fills the given bonus from the reader, or a new one when null is passed, and returns the
	/// instance that was filled. Fields missing from the stream keep whatever the instance already
	/// held, so reading into an existing object merges into it rather than replacing it.
	/// </summary>
	private static Entities.Bonus Read(Entities.Bonus bonus, ProtoReader reader)
	{
		// Holds the raw wire number of field 62 and then, after translation, the enum's own
		// integer. If field 62 appears more than once, each occurrence overwrites bonus.Type, so
		// the last one wins.
		int bonusType=default(int);
		int fieldNumber;
		// ReadFieldHeader returns 0 at the end of the message, which ends the loop. Fields may
		// arrive in any order, and each case handles one field number.
		while((fieldNumber = reader.ReadFieldHeader())>0)
		{
			switch (fieldNumber)
			{
				case 59:
				{
					// The instance is created only when the first field arrives, and NoteObject
					// registers it with the reader before any value is set. The same block appears
					// in every case because any field may be the first one read.
					if (bonus == null)
					{
						Entities.Bonus instance=new Entities.Bonus();
						ProtoReader.NoteObject(instance,reader);
						bonus = instance;
					}
					// The float is wrapped in a nullable, so a field that is present always gives
					// a non-null DurationHour. The wire has no way to express resetting it to
					// null.
					float? durationHour=reader.ReadSingle();
					bonus.DurationHour = durationHour;
					break;
				}
				case 60:
				{
					if (bonus == null)
					{
						Entities.Bonus instance=new Entities.Bonus();
						ProtoReader.NoteObject(instance,reader);
						bonus = instance;
					}
					int id=reader.ReadInt32();
					bonus.Id = id;
					break;
				}
				case 61:
				{
					if (bonus == null)
					{
						Entities.Bonus instance=new Entities.Bonus();
						ProtoReader.NoteObject(instance,reader);
						bonus = instance;
					}
					bool isForAlliance=reader.ReadBoolean();
					bonus.IsForAlliance = isForAlliance;
					break;
				}
				case 62:
				{
					if (bonus == null)
					{
						Entities.Bonus instance=new Entities.Bonus();
						ProtoReader.NoteObject(instance,reader);
						bonus = instance;
					}
					// Read as an Int32 varint to match the WriteInt32 calls in Write.
					bonusType=reader.ReadInt32();
					// The wire number is translated back through the same table the writer uses,
					// so 39 becomes IncreaseModuleWeaponsMissleDamage. Any number outside 0 to 39 throws rather than
					// producing an undefined enum value.
					switch (bonusType)
					{
						case 0:
						{
							bonusType=(int)Entities.BonusType.DecreaseTechsResearchTime;
							break;
						}
						case 1:
						{
							bonusType=(int)Entities.BonusType.IncreaseShipsHitpoints;
							break;
						}
						case 2:
						{
							bonusType=(int)Entities.BonusType.IncreaseModulesHitpoints;
							break;
						}
						case 3:
						{
							bonusType=(int)Entities.BonusType.IncreaseShipsSpeed;
							break;
						}
						case 4:
						{
							bonusType=(int)Entities.BonusType.IncreaseResourcesMining;
							break;
						}
						case 5:
						{
							bonusType=(int)Entities.BonusType.IncreaseWeaponsDamage;
							break;
						}
						case 6:
						{
							bonusType=(int)Entities.BonusType.DecreaseModulesConstructionTime;
							break;
						}
						case 7:
						{
							bonusType=(int)Entities.BonusType.IncreaseNumberOfFleets;
							break;
						}
						case 8:
						{
							bonusType=(int)Entities.BonusType.DecreaseShipsConstructionTime;
							break;
						}
						case 9:
						{
							bonusType=(int)Entities.BonusType.IncreaseModulesWarehouses;
							break;
						}
						case 10:
						{
							bonusType=(int)Entities.BonusType.IncreaseModulesPower;
							break;
						}
						case 11:
						{
							bonusType=(int)Entities.BonusType.IncreaseShipsArmourPower;
							break;
						}
						case 12:
						{
							bonusType=(int)Entities.BonusType.IncreaseNumOfCommanderPts;
							break;
						}
						case 13:
						{
							bonusType=(int)Entities.BonusType.IncreaseTechsStealProbability;
							break;
						}
						case 14:
						{
							bonusType=(int)Entities.BonusType.IncreaseShipsAndModulesWrongInfoProbability;
							break;
						}
						case 15:
						{
							bonusType=(int)Entities.BonusType.IncreaseShipsStealProbability;
							break;
						}
						case 16:
						{
							bonusType=(int)Entities.BonusType.IncreaseNumOfMembersInAlliance;
							break;
						}
						case 17:
						{
							bonusType=(int)Entities.BonusType.AddRatingPtsToAnarchyAlliances;
							break;
						}
						case 18:
						{
							bonusType=(int)Entities.BonusType.AddRatingPtsToDemocraticAlliances;
							break;
						}
						case 19:
						{
							bonusType=(int)Entities.BonusType.AddRatingPtsToClosedAlliances;
							break;
						}
						case 20:
						{
							bonusType=(int)Entities.BonusType.AddRatingPtsToDictatorshipAlliances;
							break;
						}
						case 21:
						{
							bonusType=(int)Entities.BonusType.IncreaseProbabilityOfWrongInfoAboutTechs;
							break;
						}
						case 22:
						{
							bonusType=(int)Entities.BonusType.IncreasePreventingOfStealingProbability;
							break;
						}
						case 23:
						{
							bonusType=(int)Entities.BonusType.IncreaseAddedRatingPts;
							break;
						}
						case 24:
						{
							bonusType=(int)Entities.BonusType.AbilityToCreateCompanyFleetType;
							break;
						}
						case 25:
						{
							bonusType=(int)Entities.BonusType.AbilityToCreateDivisionFleetType;
							break;
						}
						case 26:
						{
							bonusType=(int)Entities.BonusType.AbilityToCreateRegimentFleetType;
							break;
						}
						case 27:
						{
							bonusType=(int)Entities.BonusType.AbilityToCreateBrigadeFleetType;
							break;
						}
						case 28:
						{
							bonusType=(int)Entities.BonusType.AbilityToCreateCorpsFleetType;
							break;
						}
						case 29:
						{
							bonusType=(int)Entities.BonusType.AbilityToCreateArmyFleetType;
							break;
						}
						case 30:
						{
							bonusType=(int)Entities.BonusType.AbilityToCreateFrontFleetType;
							break;
						}
						case 31:
						{
							bonusType=(int)Entities.BonusType.AbilityToCreateBaseFleetType;
							break;
						}
						case 32:
						{
							bonusType=(int)Entities.BonusType.IncreaseWeaponsLaserDamage;
							break;
						}
						case 33:
						{
							bonusType=(int)Entities.BonusType.IncreaseWeaponsBlasterDamage;
							break;
						}
						case 34:
						{
							bonusType=(int)Entities.BonusType.IncreaseWeaponsGunDamage;
							break;
						}
						case 35:
						{
							bonusType=(int)Entities.BonusType.IncreaseWeaponsMissleDamage;
							break;
						}
						case 36:
						{
							bonusType=(int)Entities.BonusType.IncreaseModuleWeaponsLaserDamage;
							break;
						}
						case 37:
						{
							bonusType=(int)Entities.BonusType.IncreaseModuleWeaponsBlasterDamage;
							break;
						}
						case 38:
						{
							bonusType=(int)Entities.BonusType.IncreaseModuleWeaponsGunDamage;
							break;
						}
						case 39:
						{
							bonusType=(int)Entities.BonusType.IncreaseModuleWeaponsMissleDamage;
							break;
						}
						default:
						{
							reader.ThrowEnumException(typeof(Entities.BonusType),bonusType);
							break;
						}
					}
					// At this point bonusType holds the enum's own integer, so the cast gives the
					// named member.
					Entities.BonusType type=(Entities.BonusType)bonusType;
					bonus.Type = type;
					break;
				}
				case 63:
				{
					if (bonus == null)
					{
						Entities.Bonus instance=new Entities.Bonus();
						ProtoReader.NoteObject(instance,reader);
						bonus = instance;
					}
					double bonusValue=reader.ReadDouble();
					bonus.Value = bonusValue;
					break;
				}
				// Unrecognised field numbers are skipped using the wire type from their header,
				// including the card and fleet numbers 64 to 91. A message that carries extra
				// fields therefore still reads. An instance is still created, so the result is
				// non-null even then.
				default:
				{
					if (bonus == null)
					{
						Entities.Bonus instance=new Entities.Bonus();
						ProtoReader.NoteObject(instance,reader);
						bonus = instance;
					}
					reader.SkipField();
					break;
				}
			}
		}
		// An empty message never enters the loop body, so the instance is created here. The method
		// therefore never returns null.
		if (bonus == null)
		{
			Entities.Bonus instance=new Entities.Bonus();
			ProtoReader.NoteObject(instance,reader);
			bonus = instance;
		}
		return bonus;
	}
	/// <summary>
	/// Writes card fields 64 to 69 in the same way as the bonus writer: an exact-type check,
	/// optional fields skipped when null, and the enum mapped through an explicit table.
	/// </summary>
	private static void Write(Entities.Card card, ProtoWriter writer)
	{
		if (card.GetType() != typeof(Entities.Card))
		{
			ThrowUnexpectedSubtype(typeof(Entities.Card),card.GetType());
		}
		// When BonusId is null, field 64 is omitted, so a card read back into a fresh instance
		// keeps a null BonusId.
		int? bonusId = card.BonusId;
		if(bonusId != null)
		{
			int bonusIdValue = bonusId.GetValueOrDefault();
			ProtoWriter.WriteFieldHeader(64, WireType.Variant, writer);
			ProtoWriter.WriteInt32(bonusIdValue, writer);
		}
		// CostImp and Quantity are longs written as plain varints. A negative value takes ten
		// bytes, because protobuf int64 varints are sign-extended rather than zigzag-encoded.
		long costImp = card.CostImp;
		ProtoWriter.WriteFieldHeader(65, WireType.Variant, writer);
		ProtoWriter.WriteInt64(costImp, writer);
		int id = card.Id;
		ProtoWriter.WriteFieldHeader(66, WireType.Variant, writer);
		ProtoWriter.WriteInt32(id, writer);
		string name = card.Name;
		// A null Name is left off the wire, so a reader cannot tell a null name from one that was
		// never set.
		if (name != null)
		{
			ProtoWriter.WriteFieldHeader(67, WireType.String, writer);
			ProtoWriter.WriteString(name, writer);
		}
		long quantity = card.Quantity;
		ProtoWriter.WriteFieldHeader(68, WireType.Variant, writer);
		ProtoWriter.WriteInt64(quantity, writer);
		Entities.CardType type = card.Type;
		ProtoWriter.WriteFieldHeader(69, WireType.Variant, writer);
		// Wire numbers follow the case order, for example PirateProtection becomes 9 and Bonus
		// becomes 10. Read uses the inverse of this table.
		switch (type)
		{
			case Entities.CardType.Alloys:
			{
				ProtoWriter.WriteInt32(0, writer);
				break;
			}
			case Entities.CardType.Electronics:
			{
				ProtoWriter.WriteInt32(1, writer);
				break;
			}
			case Entities.CardType.Helium:
			{
				ProtoWriter.WriteInt32(2, writer);
				break;
			}
			case Entities.CardType.Silver:
			{
				ProtoWriter.WriteInt32(3, writer);
				break;
			}
			case Entities.CardType.Ship:
			{
				ProtoWriter.WriteInt32(4, writer);
				break;
			}
			case Entities.CardType.Booster:
			{
				ProtoWriter.WriteInt32(5, writer);
				break;
			}
			case Entities.CardType.Imperials:
			{
				ProtoWriter.WriteInt32(6, writer);
				break;
			}
			case Entities.CardType.DarkMatter:
			{
				ProtoWriter.WriteInt32(7, writer);
				break;
			}
			case Entities.CardType.SpaceStationProtection:
			{
				ProtoWriter.WriteInt32(8, writer);
				break;
			}
			case Entities.CardType.PirateProtection:
			{
				ProtoWriter.WriteInt32(9, writer);
				break;
			}
			case Entities.CardType.Bonus:
			{
				ProtoWriter.WriteInt32(10, writer);
				break;
			}
			default:
			{
				ProtoWriter.ThrowEnumException(writer,type);
				break;
			}
		}
	}
	/// <summary>
	/// Uses the same loop as the bonus reader over fields 64 to 69. It returns the passed card, or
	/// a new one when null is passed.
	/// </summary>
	private static Entities.Card Read(Entities.Card card, ProtoReader reader)
	{
		int cardType=default(int);
		int fieldNumber;
		while((fieldNumber = reader.ReadFieldHeader())>0)
		{
			switch (fieldNumber)
			{
				case 64:
				{
					if (card == null)
					{
						Entities.Card instance=new Entities.Card();
						ProtoReader.NoteObject(instance,reader);
						card = instance;
					}
					// A present field 64 always gives a non-null BonusId. Nothing read here sets
					// it back to null.
					int? bonusId=reader.ReadInt32();
					card.BonusId = bonusId;
					break;
				}
				case 65:
				{
					if (card == null)
					{
						Entities.Card instance=new Entities.Card();
						ProtoReader.NoteObject(instance,reader);
						card = instance;
					}
					long costImp=reader.ReadInt64();
					card.CostImp = costImp;
					break;
				}
				case 66:
				{
					if (card == null)
					{
						Entities.Card instance=new Entities.Card();
						ProtoReader.NoteObject(instance,reader);
						card = instance;
					}
					int id=reader.ReadInt32();
					card.Id = id;
					break;
				}
				case 67:
				{
					if (card == null)
					{
						Entities.Card instance=new Entities.Card();
						ProtoReader.NoteObject(instance,reader);
						card = instance;
					}
					// Name is assigned only when the string read is non-null, so a null result
					// leaves any existing Name in place.
					string name=reader.ReadString();
					if (name != null)
					{
						card.Name = name;
					}
					break;
				}
				case 68:
				{
					if (card == null)
					{
						Entities.Card instance=new Entities.Card();
						ProtoReader.NoteObject(instance,reader);
						card = instance;
					}
					long quantity=reader.ReadInt64();
					card.Quantity = quantity;
					break;
				}
				case 69:
				{
					if (card == null)
					{
						Entities.Card instance=new Entities.Card();
						ProtoReader.NoteObject(instance,reader);
						card = instance;
					}
					// Translated through the inverse of the writer's table, so wire 7 becomes
					// DarkMatter. Any other number outside 0 to 10 goes to ThrowEnumException.
					cardType=reader.ReadInt32();
					switch (cardType)
					{
						case 0:
						{
							cardType=(int)Entities.CardType.Alloys;
							break;
						}
						case 1:
						{
							cardType=(int)Entities.CardType.Electronics;
							break;
						}
						case 2:
						{
							cardType=(int)Entities.CardType.Helium;
							break;
						}
						case 3:
						{
							cardType=(int)Entities.CardType.Silver;
							break;
						}
						case 4:
						{
							cardType=(int)Entities.CardType.Ship;
							break;
						}
						case 5:
						{
							cardType=(int)Entities.CardType.Booster;
							break;
						}
						case 6:
						{
							cardType=(int)Entities.CardType.Imperials;
							break;
						}
						case 7:
						{
							cardType=(int)Entities.CardType.DarkMatter;
							break;
						}
						case 8:
						{
							cardType=(int)Entities.CardType.SpaceStationProtection;
							break;
						}
						case 9:
						{
							cardType=(int)Entities.CardType.PirateProtection;
							break;
						}
						case 10:
						{
							cardType=(int)Entities.CardType.Bonus;
							break;
						}
						default:
						{
							reader.ThrowEnumException(typeof(Entities.CardType),cardType);
							break;
						}
					}
					Entities.CardType type=(Entities.CardType)cardType;
					card.Type = type;
					break;
				}
				// Numbers from the bonus range 59 to 63 or the fleet range 70 to 91 also land here
				// and are skipped.
				default:
				{
					if (card == null)
					{
						Entities.Card instance=new Entities.Card();
						ProtoReader.NoteObject(instance,reader);
						card = instance;
					}
					reader.SkipField();
					break;
				}
			}
		}
		if (card == null)
		{
			Entities.Card instance=new Entities.Card();
			ProtoReader.NoteObject(instance,reader);
			card = instance;
		}
		return card;
	}
	/// <summary>
	/// Writes fleet fields 70 to 91 in ascending order. Coordinates are floats written as Fixed32,
	/// warehouse amounts are doubles written as Fixed64, and ids, flags, speed and enums are
	/// varints.
	/// </summary>
	private static void Write(Entities.Fleet fleet, ProtoWriter writer)
	{
		if (fleet.GetType() != typeof(Entities.Fleet))
		{
			ThrowUnexpectedSubtype(typeof(Entities.Fleet),fleet.GetType());
		}
		// The warehouse amounts for all five resources (fields 70, 73, 76, 80 and 88) are always
		// written, each as 8 bytes. That is 40 bytes of payload per fleet before headers, even
		// when every amount is 0.
		double alloysInWarehouse = fleet.AlloysInWarehouse;
		ProtoWriter.WriteFieldHeader(70, WireType.Fixed64, writer);
		ProtoWriter.WriteDouble(alloysInWarehouse, writer);
		// The current coordinates are always written, while the destination and initial
		// coordinates further down are optional.
		float coordX = fleet.CoordX;
		ProtoWriter.WriteFieldHeader(71, WireType.Fixed32, writer);
		ProtoWriter.WriteSingle(coordX, writer);
		float coordY = fleet.CoordY;
		ProtoWriter.WriteFieldHeader(72, WireType.Fixed32, writer);
		ProtoWriter.WriteSingle(coordY, writer);
		double darkMatterInWarehouse = fleet.DarkMatterInWarehouse;
		ProtoWriter.WriteFieldHeader(73, WireType.Fixed64, writer);
		ProtoWriter.WriteDouble(darkMatterInWarehouse, writer);
		// One nullable local is reused for DestCoordX, DestCoordY, InitCoordX and InitCoordY. It
		// is reloaded before each null test, so no value carries over from one to the next. X and
		// Y are tested separately, so one can be written without the other.
		float? optionalCoord = fleet.DestCoordX;
		if(optionalCoord != null)
		{
			float coordValue = optionalCoord.GetValueOrDefault();
			ProtoWriter.WriteFieldHeader(74, WireType.Fixed32, writer);
			ProtoWriter.WriteSingle(coordValue, writer);
		}
		optionalCoord = fleet.DestCoordY;
		if(optionalCoord != null)
		{
			float coordValue = optionalCoord.GetValueOrDefault();
			ProtoWriter.WriteFieldHeader(75, WireType.Fixed32, writer);
			ProtoWriter.WriteSingle(coordValue, writer);
		}
		double electronicsInWarehouse = fleet.ElectronicsInWarehouse;
		ProtoWriter.WriteFieldHeader(76, WireType.Fixed64, writer);
		ProtoWriter.WriteDouble(electronicsInWarehouse, writer);
		Entities.FleetType fleetType = fleet.FleetType;
		ProtoWriter.WriteFieldHeader(77, WireType.Variant, writer);
		// The eight fleet types map to 0 to 7 in case order, for example Corps becomes 4. An
		// unlisted value goes to ThrowEnumException.
		switch (fleetType)
		{
			case Entities.FleetType.Company:
			{
				ProtoWriter.WriteInt32(0, writer);
				break;
			}
			case Entities.FleetType.Division:
			{
				ProtoWriter.WriteInt32(1, writer);
				break;
			}
			case Entities.FleetType.Regiment:
			{
				ProtoWriter.WriteInt32(2, writer);
				break;
			}
			case Entities.FleetType.Brigade:
			{
				ProtoWriter.WriteInt32(3, writer);
				break;
			}
			case Entities.FleetType.Corps:
			{
				ProtoWriter.WriteInt32(4, writer);
				break;
			}
			case Entities.FleetType.Army:
			{
				ProtoWriter.WriteInt32(5, writer);
				break;
			}
			case Entities.FleetType.Front:
			{
				ProtoWriter.WriteInt32(6, writer);
				break;
			}
			case Entities.FleetType.Base:
			{
				ProtoWriter.WriteInt32(7, writer);
				break;
			}
			default:
			{
				ProtoWriter.ThrowEnumException(writer,fleetType);
				break;
			}
		}
		// FollowFleetId, like StarId further down, is written only when it has a value.
		int? followFleetId = fleet.FollowFleetId;
		if(followFleetId != null)
		{
			int followFleetIdValue = followFleetId.GetValueOrDefault();
			ProtoWriter.WriteFieldHeader(78, WireType.Variant, writer);
			ProtoWriter.WriteInt32(followFleetIdValue, writer);
		}
		// GalaxyId, HeliumInWarehouse and Id are always written.
		int galaxyId = fleet.GalaxyId;
		ProtoWriter.WriteFieldHeader(79, WireType.Variant, writer);
		ProtoWriter.WriteInt32(galaxyId, writer);
		double heliumInWarehouse = fleet.HeliumInWarehouse;
		ProtoWriter.WriteFieldHeader(80, WireType.Fixed64, writer);
		ProtoWriter.WriteDouble(heliumInWarehouse, writer);
		int id = fleet.Id;
		ProtoWriter.WriteFieldHeader(81, WireType.Variant, writer);
		ProtoWriter.WriteInt32(id, writer);
		optionalCoord = fleet.InitCoordX;
		if(optionalCoord != null)
		{
			float initCoordValue = optionalCoord.GetValueOrDefault();
			ProtoWriter.WriteFieldHeader(82, WireType.Fixed32, writer);
			ProtoWriter.WriteSingle(initCoordValue, writer);
		}
		optionalCoord = fleet.InitCoordY;
		if(optionalCoord != null)
		{
			float initCoordValue = optionalCoord.GetValueOrDefault();
			ProtoWriter.WriteFieldHeader(83, WireType.Fixed32, writer);
			ProtoWriter.WriteSingle(initCoordValue, writer);
		}
		// Both flags are written even when false, each taking one varint byte after its header.
		bool isInBattle = fleet.IsInBattle;
		ProtoWriter.WriteFieldHeader(84, WireType.Variant, writer);
		ProtoWriter.WriteBoolean(isInBattle, writer);
		bool isReturnToInitialCoords = fleet.IsReturnToInitialCoords;
		ProtoWriter.WriteFieldHeader(85, WireType.Variant, writer);
		ProtoWriter.WriteBoolean(isReturnToInitialCoords, writer);
		Entities.ResourceType minedResource = fleet.MinedResource;
		ProtoWriter.WriteFieldHeader(86, WireType.Variant, writer);
		// This table's order differs from the card table. Here DarkMatter is 0 and Helium is 4,
		// while CardType puts Alloys at 0 and Helium at 2, so wire numbers for the two enums
		// cannot be swapped for each other.
		switch (minedResource)
		{
			case Entities.ResourceType.DarkMatter:
			{
				ProtoWriter.WriteInt32(0, writer);
				break;
			}
			case Entities.ResourceType.Silver:
			{
				ProtoWriter.WriteInt32(1, writer);
				break;
			}
			case Entities.ResourceType.Alloys:
			{
				ProtoWriter.WriteInt32(2, writer);
				break;
			}
			case Entities.ResourceType.Electronics:
			{
				ProtoWriter.WriteInt32(3, writer);
				break;
			}
			case Entities.ResourceType.Helium:
			{
				ProtoWriter.WriteInt32(4, writer);
				break;
			}
			default:
			{
				ProtoWriter.ThrowEnumException(writer,minedResource);
				break;
			}
		}
		// A null Name omits field 87 entirely.
		string name = fleet.Name;
		if (name != null)
		{
			ProtoWriter.WriteFieldHeader(87, WireType.String, writer);
			ProtoWriter.WriteString(name, writer);
		}
		double silverInWarehouse = fleet.SilverInWarehouse;
		ProtoWriter.WriteFieldHeader(88, WireType.Fixed64, writer);
		ProtoWriter.WriteDouble(silverInWarehouse, writer);
		// Speed is a long written as a varint, so a negative value takes ten bytes, as with the
		// card's longs.
		long speed = fleet.Speed;
		ProtoWriter.WriteFieldHeader(89, WireType.Variant, writer);
		ProtoWriter.WriteInt64(speed, writer);
		int? starId = fleet.StarId;
		if(starId != null)
		{
			int starIdValue = starId.GetValueOrDefault();
			ProtoWriter.WriteFieldHeader(90, WireType.Variant, writer);
			ProtoWriter.WriteInt32(starIdValue, writer);
		}
		// UserId is the last field, 91, and is always written, which ends the fleet body.
		int userId = fleet.UserId;
		ProtoWriter.WriteFieldHeader(91, WireType.Variant, writer);
		ProtoWriter.WriteInt32(userId, writer);
	}
}
