using ProtoBuf.Meta;

public sealed partial class ProtobufTypeModel : TypeModel
{
	/// <summary>
	/// Reads only the varint value, because the caller has already consumed the field header. Wire
	/// numbers 0 to 11 each map to one member. These numbers are part of the stored format, so
	/// reassigning one changes how existing data decodes.
	/// </summary>
	private static Entities.CraftItemType Read(Entities.CraftItemType x, ProtoBuf.ProtoReader source)
	{
		Entities.CraftItemType result = default(Entities.CraftItemType);
		// Each test below matches a single distinct number, so the order of the tests changes only
		// how many comparisons run, not the result.
		int num = source.ReadInt32();
		if (num != 0)
		{
		}
		else
		{
			result = Entities.CraftItemType.ALL;
			return result;
		}
		if (num != 1)
		{
		}
		else
		{
			result = Entities.CraftItemType.BATTERIES;
			return result;
		}
		if (num != 2)
		{
		}
		else
		{
			result = Entities.CraftItemType.COMET;
			return result;
		}
		if (num != 3)
		{
		}
		else
		{
			result = Entities.CraftItemType.CORIUM;
			return result;
		}
		if (num != 4)
		{
		}
		else
		{
			result = Entities.CraftItemType.DUST;
			return result;
		}
		if (num != 5)
		{
		}
		else
		{
			result = Entities.CraftItemType.ENERGIUM;
			return result;
		}
		if (num != 6)
		{
		}
		else
		{
			result = Entities.CraftItemType.HULL;
			return result;
		}
		if (num != 7)
		{
		}
		else
		{
			result = Entities.CraftItemType.RADIATION_SHIELD;
			return result;
		}
		if (num != 8)
		{
		}
		else
		{
			result = Entities.CraftItemType.CARBON;
			return result;
		}
		if (num != 9)
		{
		}
		else
		{
			result = Entities.CraftItemType.SOLAR_PANELS;
			return result;
		}
		if (num != 10)
		{
		}
		else
		{
			result = Entities.CraftItemType.SUN_CHARGE;
			return result;
		}
		if (num != 11)
		{
		}
		else
		{
			result = Entities.CraftItemType.TEMPERATURE_SHIELD;
			return result;
		}
		// Values outside 0..11, negative ones included, end here and are not cast to the enum.
		source.ThrowEnumException(typeof(Entities.CraftItemType), num);
		// This line runs only if the throw above returns, and then result still holds the default
		// rather than a decoded member.
		return result;
	}

	/// <summary>
	/// Writes field 1 with varint wire type, then the member's wire number 0..3. The header is
	/// written before the value is checked, so when an unknown value throws, dest already holds a
	/// header with no value after it.
	/// </summary>
	private static void Write(Entities.GuideType x, ProtoBuf.ProtoWriter dest)
	{
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
		if (x != Entities.GuideType.PROCESSORS)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(0, dest);
			return;
		}
		if (x != Entities.GuideType.RESOURCES)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(1, dest);
			return;
		}
		if (x != Entities.GuideType.LOCATION)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(2, dest);
			return;
		}
		if (x != Entities.GuideType.ENTITIES)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(3, dest);
			return;
		}
		// Reached by any value not named above, such as an arbitrary integer cast to GuideType.
		ProtoBuf.ProtoWriter.ThrowEnumException(dest, x);
	}

	/// <summary>
	/// Unlike Write, this does not read a field header. It expects the reader to be positioned on
	/// the value, and it must map the same numbers Write emits.
	/// </summary>
	private static Entities.GuideType Read(Entities.GuideType x, ProtoBuf.ProtoReader source)
	{
		Entities.GuideType result = default(Entities.GuideType);
		int num = source.ReadInt32();
		if (num != 0)
		{
		}
		else
		{
			result = Entities.GuideType.PROCESSORS;
			return result;
		}
		if (num != 1)
		{
		}
		else
		{
			result = Entities.GuideType.RESOURCES;
			return result;
		}
		if (num != 2)
		{
		}
		else
		{
			result = Entities.GuideType.LOCATION;
			return result;
		}
		if (num != 3)
		{
		}
		else
		{
			result = Entities.GuideType.ENTITIES;
			return result;
		}
		// Numbers other than 0..3 are rejected.
		source.ThrowEnumException(typeof(Entities.GuideType), num);
		return result;
	}

	/// <summary>
	/// EN is 0, RU is 1 and DE is 2. Read below decodes with the same table, so a new language
	/// needs a branch in both methods.
	/// </summary>
	private static void Write(Entities.Langs x, ProtoBuf.ProtoWriter dest)
	{
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
		if (x != Entities.Langs.EN)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(0, dest);
			return;
		}
		if (x != Entities.Langs.RU)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(1, dest);
			return;
		}
		if (x != Entities.Langs.DE)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(2, dest);
			return;
		}
		// Only the three members above can be written; any other value throws after the header has
		// gone out.
		ProtoBuf.ProtoWriter.ThrowEnumException(dest, x);
	}

	private static Entities.Langs Read(Entities.Langs x, ProtoBuf.ProtoReader source)
	{
		Entities.Langs result = default(Entities.Langs);
		int num = source.ReadInt32();
		if (num != 0)
		{
		}
		else
		{
			result = Entities.Langs.EN;
			return result;
		}
		if (num != 1)
		{
		}
		else
		{
			result = Entities.Langs.RU;
			return result;
		}
		if (num != 2)
		{
		}
		else
		{
			result = Entities.Langs.DE;
			return result;
		}
		source.ThrowEnumException(typeof(Entities.Langs), num);
		return result;
	}

	/// <summary>
	/// Thirty members map to 0..29, and every one fits in a single varint byte. Members are matched
	/// by name as spelled, START_MINIG included. A new member needs a branch both here and in Read,
	/// or it throws.
	/// </summary>
	private static void Write(Entities.LogActionType x, ProtoBuf.ProtoWriter dest)
	{
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
		if (x != Entities.LogActionType.PLAYER_SPAWN)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(0, dest);
			return;
		}
		if (x != Entities.LogActionType.NPC_SPAWN)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(1, dest);
			return;
		}
		if (x != Entities.LogActionType.PLAYER_OUT)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(2, dest);
			return;
		}
		if (x != Entities.LogActionType.NPC_OUT)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(3, dest);
			return;
		}
		if (x != Entities.LogActionType.BUILD_ON)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(4, dest);
			return;
		}
		if (x != Entities.LogActionType.BUILD_OFF)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(5, dest);
			return;
		}
		if (x != Entities.LogActionType.SYSTEM_ON)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(6, dest);
			return;
		}
		if (x != Entities.LogActionType.WEAPON_ON)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(7, dest);
			return;
		}
		if (x != Entities.LogActionType.WEAPON_OFF)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(8, dest);
			return;
		}
		if (x != Entities.LogActionType.SHIELD_ON)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(9, dest);
			return;
		}
		if (x != Entities.LogActionType.DAMAGE)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(10, dest);
			return;
		}
		if (x != Entities.LogActionType.NPC_DEAD)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(11, dest);
			return;
		}
		if (x != Entities.LogActionType.PLAYER_DEAD)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(12, dest);
			return;
		}
		if (x != Entities.LogActionType.START_FARMING)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(13, dest);
			return;
		}
		if (x != Entities.LogActionType.STOP_FARMING)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(14, dest);
			return;
		}
		if (x != Entities.LogActionType.START_MINIG)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(15, dest);
			return;
		}
		if (x != Entities.LogActionType.STOP_MINING)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(16, dest);
			return;
		}
		if (x != Entities.LogActionType.START_CRAFTING)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(17, dest);
			return;
		}
		if (x != Entities.LogActionType.STOP_CRAFTING)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(18, dest);
			return;
		}
		if (x != Entities.LogActionType.BUY_TRADER_ITEM)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(19, dest);
			return;
		}
		if (x != Entities.LogActionType.SELL_TRADER_ITEM)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(20, dest);
			return;
		}
		if (x != Entities.LogActionType.BUY_CRATE_CORE)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(21, dest);
			return;
		}
		if (x != Entities.LogActionType.JOIN_FLEET)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(22, dest);
			return;
		}
		if (x != Entities.LogActionType.ESCAPE_FLEET)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(23, dest);
			return;
		}
		if (x != Entities.LogActionType.WEAPON_FIRE)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(24, dest);
			return;
		}
		if (x != Entities.LogActionType.REPAIR)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(25, dest);
			return;
		}
		if (x != Entities.LogActionType.BUY_MARKET)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(26, dest);
			return;
		}
		if (x != Entities.LogActionType.SELL_MARKET)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(27, dest);
			return;
		}
		if (x != Entities.LogActionType.DECONTROL)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(28, dest);
			return;
		}
		if (x != Entities.LogActionType.UPGRADE)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(29, dest);
			return;
		}
		ProtoBuf.ProtoWriter.ThrowEnumException(dest, x);
	}

	/// <summary>
	/// Mirrors the Write table above: 0..29 in the same order. A number written by Write but
	/// missing here would make stored logs unreadable.
	/// </summary>
	private static Entities.LogActionType Read(Entities.LogActionType x, ProtoBuf.ProtoReader source)
	{
		Entities.LogActionType result = default(Entities.LogActionType);
		int num = source.ReadInt32();
		if (num != 0)
		{
		}
		else
		{
			result = Entities.LogActionType.PLAYER_SPAWN;
			return result;
		}
		if (num != 1)
		{
		}
		else
		{
			result = Entities.LogActionType.NPC_SPAWN;
			return result;
		}
		if (num != 2)
		{
		}
		else
		{
			result = Entities.LogActionType.PLAYER_OUT;
			return result;
		}
		if (num != 3)
		{
		}
		else
		{
			result = Entities.LogActionType.NPC_OUT;
			return result;
		}
		if (num != 4)
		{
		}
		else
		{
			result = Entities.LogActionType.BUILD_ON;
			return result;
		}
		if (num != 5)
		{
		}
		else
		{
			result = Entities.LogActionType.BUILD_OFF;
			return result;
		}
		if (num != 6)
		{
		}
		else
		{
			result = Entities.LogActionType.SYSTEM_ON;
			return result;
		}
		if (num != 7)
		{
		}
		else
		{
			result = Entities.LogActionType.WEAPON_ON;
			return result;
		}
		if (num != 8)
		{
		}
		else
		{
			result = Entities.LogActionType.WEAPON_OFF;
			return result;
		}
		if (num != 9)
		{
		}
		else
		{
			result = Entities.LogActionType.SHIELD_ON;
			return result;
		}
		if (num != 10)
		{
		}
		else
		{
			result = Entities.LogActionType.DAMAGE;
			return result;
		}
		if (num != 11)
		{
		}
		else
		{
			result = Entities.LogActionType.NPC_DEAD;
			return result;
		}
		if (num != 12)
		{
		}
		else
		{
			result = Entities.LogActionType.PLAYER_DEAD;
			return result;
		}
		if (num != 13)
		{
		}
		else
		{
			result = Entities.LogActionType.START_FARMING;
			return result;
		}
		if (num != 14)
		{
		}
		else
		{
			result = Entities.LogActionType.STOP_FARMING;
			return result;
		}
		if (num != 15)
		{
		}
		else
		{
			result = Entities.LogActionType.START_MINIG;
			return result;
		}
		if (num != 16)
		{
		}
		else
		{
			result = Entities.LogActionType.STOP_MINING;
			return result;
		}
		if (num != 17)
		{
		}
		else
		{
			result = Entities.LogActionType.START_CRAFTING;
			return result;
		}
		if (num != 18)
		{
		}
		else
		{
			result = Entities.LogActionType.STOP_CRAFTING;
			return result;
		}
		if (num != 19)
		{
		}
		else
		{
			result = Entities.LogActionType.BUY_TRADER_ITEM;
			return result;
		}
		if (num != 20)
		{
		}
		else
		{
			result = Entities.LogActionType.SELL_TRADER_ITEM;
			return result;
		}
		if (num != 21)
		{
		}
		else
		{
			result = Entities.LogActionType.BUY_CRATE_CORE;
			return result;
		}
		if (num != 22)
		{
		}
		else
		{
			result = Entities.LogActionType.JOIN_FLEET;
			return result;
		}
		if (num != 23)
		{
		}
		else
		{
			result = Entities.LogActionType.ESCAPE_FLEET;
			return result;
		}
		if (num != 24)
		{
		}
		else
		{
			result = Entities.LogActionType.WEAPON_FIRE;
			return result;
		}
		if (num != 25)
		{
		}
		else
		{
			result = Entities.LogActionType.REPAIR;
			return result;
		}
		if (num != 26)
		{
		}
		else
		{
			result = Entities.LogActionType.BUY_MARKET;
			return result;
		}
		if (num != 27)
		{
		}
		else
		{
			result = Entities.LogActionType.SELL_MARKET;
			return result;
		}
		if (num != 28)
		{
		}
		else
		{
			result = Entities.LogActionType.DECONTROL;
			return result;
		}
		if (num != 29)
		{
		}
		else
		{
			result = Entities.LogActionType.UPGRADE;
			return result;
		}
		// Any number above 29 or below 0 is rejected.
		source.ThrowEnumException(typeof(Entities.LogActionType), num);
		return result;
	}

	/// <summary>
	/// Thirteen members map to 0..12. MailType below also has a member named STANDART, but each
	/// enum keeps its own table, and both happen to use 0 for it.
	/// </summary>
	private static void Write(Entities.MailSubjectType x, ProtoBuf.ProtoWriter dest)
	{
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
		if (x != Entities.MailSubjectType.STANDART)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(0, dest);
			return;
		}
		if (x != Entities.MailSubjectType.GET_SUB_FROM_KILLED)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(1, dest);
			return;
		}
		if (x != Entities.MailSubjectType.COMMON_EXPEDITION)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(2, dest);
			return;
		}
		if (x != Entities.MailSubjectType.FREE_EXPEDITION)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(3, dest);
			return;
		}
		if (x != Entities.MailSubjectType.ANOMALY_EXPEDITION)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(4, dest);
			return;
		}
		if (x != Entities.MailSubjectType.QUEST_REWARD)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(5, dest);
			return;
		}
		if (x != Entities.MailSubjectType.SELL_ITEM)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(6, dest);
			return;
		}
		if (x != Entities.MailSubjectType.BUY_ITEM)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(7, dest);
			return;
		}
		if (x != Entities.MailSubjectType.FLEET_INVITE)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(8, dest);
			return;
		}
		if (x != Entities.MailSubjectType.ACCEPTED_INVITE)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(9, dest);
			return;
		}
		if (x != Entities.MailSubjectType.CANCELED_INVITE)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(10, dest);
			return;
		}
		if (x != Entities.MailSubjectType.KICK)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(11, dest);
			return;
		}
		if (x != Entities.MailSubjectType.EXIT)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(12, dest);
			return;
		}
		ProtoBuf.ProtoWriter.ThrowEnumException(dest, x);
	}

	/// <summary>
	/// Decodes 0..12 with the same table as Write above.
	/// </summary>
	private static Entities.MailSubjectType Read(Entities.MailSubjectType x, ProtoBuf.ProtoReader source)
	{
		Entities.MailSubjectType result = default(Entities.MailSubjectType);
		int num = source.ReadInt32();
		if (num != 0)
		{
		}
		else
		{
			result = Entities.MailSubjectType.STANDART;
			return result;
		}
		if (num != 1)
		{
		}
		else
		{
			result = Entities.MailSubjectType.GET_SUB_FROM_KILLED;
			return result;
		}
		if (num != 2)
		{
		}
		else
		{
			result = Entities.MailSubjectType.COMMON_EXPEDITION;
			return result;
		}
		if (num != 3)
		{
		}
		else
		{
			result = Entities.MailSubjectType.FREE_EXPEDITION;
			return result;
		}
		if (num != 4)
		{
		}
		else
		{
			result = Entities.MailSubjectType.ANOMALY_EXPEDITION;
			return result;
		}
		if (num != 5)
		{
		}
		else
		{
			result = Entities.MailSubjectType.QUEST_REWARD;
			return result;
		}
		if (num != 6)
		{
		}
		else
		{
			result = Entities.MailSubjectType.SELL_ITEM;
			return result;
		}
		if (num != 7)
		{
		}
		else
		{
			result = Entities.MailSubjectType.BUY_ITEM;
			return result;
		}
		if (num != 8)
		{
		}
		else
		{
			result = Entities.MailSubjectType.FLEET_INVITE;
			return result;
		}
		if (num != 9)
		{
		}
		else
		{
			result = Entities.MailSubjectType.ACCEPTED_INVITE;
			return result;
		}
		if (num != 10)
		{
		}
		else
		{
			result = Entities.MailSubjectType.CANCELED_INVITE;
			return result;
		}
		if (num != 11)
		{
		}
		else
		{
			result = Entities.MailSubjectType.KICK;
			return result;
		}
		if (num != 12)
		{
		}
		else
		{
			result = Entities.MailSubjectType.EXIT;
			return result;
		}
		// Numbers outside 0..12 are rejected.
		source.ThrowEnumException(typeof(Entities.MailSubjectType), num);
		return result;
	}

	/// <summary>
	/// SYSTEM_TIER is 0, NEW_RANDOM_MODULE 1, MODULE_DESIGN 2 and SLOT 3. Read relies on the same
	/// numbers.
	/// </summary>
	private static void Write(Entities.PackageType x, ProtoBuf.ProtoWriter dest)
	{
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
		if (x != Entities.PackageType.SYSTEM_TIER)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(0, dest);
			return;
		}
		if (x != Entities.PackageType.NEW_RANDOM_MODULE)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(1, dest);
			return;
		}
		if (x != Entities.PackageType.MODULE_DESIGN)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(2, dest);
			return;
		}
		if (x != Entities.PackageType.SLOT)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(3, dest);
			return;
		}
		ProtoBuf.ProtoWriter.ThrowEnumException(dest, x);
	}

	/// <summary>
	/// Accepts only 0..3 and rejects anything else.
	/// </summary>
	private static Entities.PackageType Read(Entities.PackageType x, ProtoBuf.ProtoReader source)
	{
		Entities.PackageType result = default(Entities.PackageType);
		int num = source.ReadInt32();
		if (num != 0)
		{
		}
		else
		{
			result = Entities.PackageType.SYSTEM_TIER;
			return result;
		}
		if (num != 1)
		{
		}
		else
		{
			result = Entities.PackageType.NEW_RANDOM_MODULE;
			return result;
		}
		if (num != 2)
		{
		}
		else
		{
			result = Entities.PackageType.MODULE_DESIGN;
			return result;
		}
		if (num != 3)
		{
		}
		else
		{
			result = Entities.PackageType.SLOT;
			return result;
		}
		source.ThrowEnumException(typeof(Entities.PackageType), num);
		return result;
	}

	/// <summary>
	/// NONE takes wire number 0. The boss cards follow at 8..10, after the seven named cards at
	/// 1..7.
	/// </summary>
	private static void Write(Entities.CardType x, ProtoBuf.ProtoWriter dest)
	{
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
		if (x != Entities.CardType.NONE)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(0, dest);
			return;
		}
		if (x != Entities.CardType.PHANTOM)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(1, dest);
			return;
		}
		if (x != Entities.CardType.SHADOW)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(2, dest);
			return;
		}
		if (x != Entities.CardType.LEVIATHAN)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(3, dest);
			return;
		}
		if (x != Entities.CardType.VOLTERON)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(4, dest);
			return;
		}
		if (x != Entities.CardType.EMPEROR)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(5, dest);
			return;
		}
		if (x != Entities.CardType.DURON)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(6, dest);
			return;
		}
		if (x != Entities.CardType.MIMIC)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(7, dest);
			return;
		}
		if (x != Entities.CardType.BOSS_CHICKEN)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(8, dest);
			return;
		}
		if (x != Entities.CardType.BOSS_KRAWERY)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(9, dest);
			return;
		}
		if (x != Entities.CardType.BOSS_OVENBIRD)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(10, dest);
			return;
		}
		ProtoBuf.ProtoWriter.ThrowEnumException(dest, x);
	}

	/// <summary>
	/// A zero on the wire decodes to NONE. Numbers above 10 or below 0 are rejected.
	/// </summary>
	private static Entities.CardType Read(Entities.CardType x, ProtoBuf.ProtoReader source)
	{
		Entities.CardType result = default(Entities.CardType);
		int num = source.ReadInt32();
		if (num != 0)
		{
		}
		else
		{
			result = Entities.CardType.NONE;
			return result;
		}
		if (num != 1)
		{
		}
		else
		{
			result = Entities.CardType.PHANTOM;
			return result;
		}
		if (num != 2)
		{
		}
		else
		{
			result = Entities.CardType.SHADOW;
			return result;
		}
		if (num != 3)
		{
		}
		else
		{
			result = Entities.CardType.LEVIATHAN;
			return result;
		}
		if (num != 4)
		{
		}
		else
		{
			result = Entities.CardType.VOLTERON;
			return result;
		}
		if (num != 5)
		{
		}
		else
		{
			result = Entities.CardType.EMPEROR;
			return result;
		}
		if (num != 6)
		{
		}
		else
		{
			result = Entities.CardType.DURON;
			return result;
		}
		if (num != 7)
		{
		}
		else
		{
			result = Entities.CardType.MIMIC;
			return result;
		}
		if (num != 8)
		{
		}
		else
		{
			result = Entities.CardType.BOSS_CHICKEN;
			return result;
		}
		if (num != 9)
		{
		}
		else
		{
			result = Entities.CardType.BOSS_KRAWERY;
			return result;
		}
		if (num != 10)
		{
		}
		else
		{
			result = Entities.CardType.BOSS_OVENBIRD;
			return result;
		}
		source.ThrowEnumException(typeof(Entities.CardType), num);
		return result;
	}

	/// <summary>
	/// Wire numbers follow the order listed here, not the order from center outward: OUTER is 0,
	/// CENTER 1, MIDDLE 2, FARAWAY 3.
	/// </summary>
	private static void Write(Entities.GalaxyType x, ProtoBuf.ProtoWriter dest)
	{
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
		if (x != Entities.GalaxyType.OUTER)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(0, dest);
			return;
		}
		if (x != Entities.GalaxyType.CENTER)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(1, dest);
			return;
		}
		if (x != Entities.GalaxyType.MIDDLE)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(2, dest);
			return;
		}
		if (x != Entities.GalaxyType.FARAWAY)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(3, dest);
			return;
		}
		ProtoBuf.ProtoWriter.ThrowEnumException(dest, x);
	}

	/// <summary>
	/// Must keep OUTER at 0 and CENTER at 1 to match Write. Swapping them would silently move
	/// stored zones.
	/// </summary>
	private static Entities.GalaxyType Read(Entities.GalaxyType x, ProtoBuf.ProtoReader source)
	{
		Entities.GalaxyType result = default(Entities.GalaxyType);
		int num = source.ReadInt32();
		if (num != 0)
		{
		}
		else
		{
			result = Entities.GalaxyType.OUTER;
			return result;
		}
		if (num != 1)
		{
		}
		else
		{
			result = Entities.GalaxyType.CENTER;
			return result;
		}
		if (num != 2)
		{
		}
		else
		{
			result = Entities.GalaxyType.MIDDLE;
			return result;
		}
		if (num != 3)
		{
		}
		else
		{
			result = Entities.GalaxyType.FARAWAY;
			return result;
		}
		source.ThrowEnumException(typeof(Entities.GalaxyType), num);
		return result;
	}

	/// <summary>
	/// ADMINISTRATION is 0, PLAYER 1, FACTION 2 and FLEET 3.
	/// </summary>
	private static void Write(Entities.MailSenderType x, ProtoBuf.ProtoWriter dest)
	{
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
		if (x != Entities.MailSenderType.ADMINISTRATION)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(0, dest);
			return;
		}
		if (x != Entities.MailSenderType.PLAYER)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(1, dest);
			return;
		}
		if (x != Entities.MailSenderType.FACTION)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(2, dest);
			return;
		}
		if (x != Entities.MailSenderType.FLEET)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(3, dest);
			return;
		}
		ProtoBuf.ProtoWriter.ThrowEnumException(dest, x);
	}

	/// <summary>
	/// Decodes 0..3 with the same table as Write. Other numbers are rejected.
	/// </summary>
	private static Entities.MailSenderType Read(Entities.MailSenderType x, ProtoBuf.ProtoReader source)
	{
		Entities.MailSenderType result = default(Entities.MailSenderType);
		int num = source.ReadInt32();
		if (num != 0)
		{
		}
		else
		{
			result = Entities.MailSenderType.ADMINISTRATION;
			return result;
		}
		if (num != 1)
		{
		}
		else
		{
			result = Entities.MailSenderType.PLAYER;
			return result;
		}
		if (num != 2)
		{
		}
		else
		{
			result = Entities.MailSenderType.FACTION;
			return result;
		}
		if (num != 3)
		{
		}
		else
		{
			result = Entities.MailSenderType.FLEET;
			return result;
		}
		source.ThrowEnumException(typeof(Entities.MailSenderType), num);
		return result;
	}

	/// <summary>
	/// Only two members exist. STANDART is 0 and INVITE is 1, and any other value throws after the
	/// header is written.
	/// </summary>
	private static void Write(Entities.MailType x, ProtoBuf.ProtoWriter dest)
	{
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
		if (x != Entities.MailType.STANDART)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(0, dest);
			return;
		}
		if (x != Entities.MailType.INVITE)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(1, dest);
			return;
		}
		ProtoBuf.ProtoWriter.ThrowEnumException(dest, x);
	}

	/// <summary>
	/// Any number other than 0 or 1 is rejected.
	/// </summary>
	private static Entities.MailType Read(Entities.MailType x, ProtoBuf.ProtoReader source)
	{
		Entities.MailType result = default(Entities.MailType);
		int num = source.ReadInt32();
		if (num != 0)
		{
		}
		else
		{
			result = Entities.MailType.STANDART;
			return result;
		}
		if (num != 1)
		{
		}
		else
		{
			result = Entities.MailType.INVITE;
			return result;
		}
		source.ThrowEnumException(typeof(Entities.MailType), num);
		return result;
	}

	/// <summary>
	/// Writes the rotation in degrees rather than by position, so ROTATION_90 goes out as 90, not
	/// 1. Varint values from 0 to 127 fit one byte, so 0 and 90 take one byte while 180 and 270
	/// take two.
	/// </summary>
	private static void Write(Entities.ModuleRotation x, ProtoBuf.ProtoWriter dest)
	{
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
		if (x != Entities.ModuleRotation.ROTATION_0)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(0, dest);
			return;
		}
		if (x != Entities.ModuleRotation.ROTATION_90)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(90, dest);
			return;
		}
		if (x != Entities.ModuleRotation.ROTATION_180)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(180, dest);
			return;
		}
		if (x != Entities.ModuleRotation.ROTATION_270)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(270, dest);
			return;
		}
		ProtoBuf.ProtoWriter.ThrowEnumException(dest, x);
	}

	/// <summary>
	/// Accepts only 0, 90, 180 and 270. A position-style number such as 1, 2 or 3 is rejected, so
	/// these numbers must stay in step with Write above.
	/// </summary>
	private static Entities.ModuleRotation Read(Entities.ModuleRotation x, ProtoBuf.ProtoReader source)
	{
		Entities.ModuleRotation result = default(Entities.ModuleRotation);
		int num = source.ReadInt32();
		if (num != 0)
		{
		}
		else
		{
			result = Entities.ModuleRotation.ROTATION_0;
			return result;
		}
		if (num != 90)
		{
		}
		else
		{
			result = Entities.ModuleRotation.ROTATION_90;
			return result;
		}
		if (num != 180)
		{
		}
		else
		{
			result = Entities.ModuleRotation.ROTATION_180;
			return result;
		}
		if (num != 270)
		{
		}
		else
		{
			result = Entities.ModuleRotation.ROTATION_270;
			return result;
		}
		// Any other number ends here, including a negative one or an angle such as 360.
		source.ThrowEnumException(typeof(Entities.ModuleRotation), num);
		return result;
	}
}
