/*
 * Converts a set of game enums to and from protobuf varint numbers, with one Write and Read pair
 * per enum, except CraftItemType, which has only a Read here. Each Write emits field header 1 with
 * the Variant wire type, then tests the value against each member in turn, writes that member's
 * fixed number and returns on the first match; a value that matches no member reaches
 * ThrowEnumException. Each Read takes one Int32 from the reader and maps it back through the same
 * table, throwing for any number not listed. Most tables number members by position from 0, but
 * ModuleRotation writes degrees. The methods share no state, so each Write and its Read need only
 * agree on the numbers.
 */
using ProtoBuf.Meta;

public sealed partial class ProtobufTypeModel : TypeModel
{
	/// <summary>
	/// Decodes a CraftItemType from one number: None is 0, DarkMatter 1, Silver 2, Alloys 3,
	/// Electronics 4, Helium 5, Corundum 6, Selitry 7, Argentite 8, Thorianite 9, Unobtainium 10
	/// and Card 11.
	/// </summary>
	private static Entities.CraftItemType Read(Entities.CraftItemType x, ProtoBuf.ProtoReader source)
	{
		// result starts at the enum's default and is replaced only inside a matched branch, and
		// each of those branches returns at once.
		Entities.CraftItemType result = default(Entities.CraftItemType);
		// Exactly one Int32 is taken from source, and no field header is read here, so the reader
		// must already be positioned on the value.
		int num = source.ReadInt32();
		// Branches are tried in ascending order. The numbers are distinct, so the order changes
		// only how many comparisons run, not which member is chosen. For 6, the first six tests
		// fail and Corundum is returned.
		if (num != 0)
		{
		}
		else
		{
			result = Entities.CraftItemType.None;
			return result;
		}
		if (num != 1)
		{
		}
		else
		{
			result = Entities.CraftItemType.DarkMatter;
			return result;
		}
		if (num != 2)
		{
		}
		else
		{
			result = Entities.CraftItemType.Silver;
			return result;
		}
		if (num != 3)
		{
		}
		else
		{
			result = Entities.CraftItemType.Alloys;
			return result;
		}
		if (num != 4)
		{
		}
		else
		{
			result = Entities.CraftItemType.Electronics;
			return result;
		}
		if (num != 5)
		{
		}
		else
		{
			result = Entities.CraftItemType.Helium;
			return result;
		}
		if (num != 6)
		{
		}
		else
		{
			result = Entities.CraftItemType.Corundum;
			return result;
		}
		if (num != 7)
		{
		}
		else
		{
			result = Entities.CraftItemType.Selitry;
			return result;
		}
		if (num != 8)
		{
		}
		else
		{
			result = Entities.CraftItemType.Argentite;
			return result;
		}
		if (num != 9)
		{
		}
		else
		{
			result = Entities.CraftItemType.Thorianite;
			return result;
		}
		if (num != 10)
		{
		}
		else
		{
			result = Entities.CraftItemType.Unobtainium;
			return result;
		}
		if (num != 11)
		{
		}
		else
		{
			// Card at 11 is the highest number this enum accepts.
			result = Entities.CraftItemType.Card;
			return result;
		}
		// Reached for any number outside 0..11, such as 12 or -1. The reader raises the error with
		// the enum type and the rejected number.
		source.ThrowEnumException(typeof(Entities.CraftItemType), num);
		// Keeps every path returning a value. result still holds its default if this line is
		// reached.
		return result;
	}

	/// <summary>
	/// Encodes a GuideType as field 1: UpgradeModule is 0, BuildModule 1, StudyTechnology 2 and
	/// BuyImperials 3, the same numbers the GuideType Read decodes.
	/// </summary>
	private static void Write(Entities.GuideType x, ProtoBuf.ProtoWriter dest)
	{
		// The header is written before the value is checked, so it goes out even when the value
		// proves unknown. Field number 1 and the Variant wire type are the same for every enum in
		// this class.
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
		// Members are compared against x directly, so the number written comes from this table and
		// not from the member's underlying value.
		if (x != Entities.GuideType.UpgradeModule)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(0, dest);
			return;
		}
		if (x != Entities.GuideType.BuildModule)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(1, dest);
			return;
		}
		if (x != Entities.GuideType.StudyTechnology)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(2, dest);
			return;
		}
		if (x != Entities.GuideType.BuyImperials)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(3, dest);
			return;
		}
		// Reached when x matches none of the four members, for example a value cast from an
		// out-of-range integer. dest then holds a field header with no value after it.
		ProtoBuf.ProtoWriter.ThrowEnumException(dest, x);
	}

	/// <summary>
	/// Decodes the four GuideType numbers written above. A 4, or any other unlisted number, throws.
	/// </summary>
	private static Entities.GuideType Read(Entities.GuideType x, ProtoBuf.ProtoReader source)
	{
		Entities.GuideType result = default(Entities.GuideType);
		// One varint is consumed. With only four members, every valid value fits in a single byte.
		int num = source.ReadInt32();
		if (num != 0)
		{
		}
		else
		{
			result = Entities.GuideType.UpgradeModule;
			return result;
		}
		if (num != 1)
		{
		}
		else
		{
			result = Entities.GuideType.BuildModule;
			return result;
		}
		if (num != 2)
		{
		}
		else
		{
			result = Entities.GuideType.StudyTechnology;
			return result;
		}
		if (num != 3)
		{
		}
		else
		{
			result = Entities.GuideType.BuyImperials;
			return result;
		}
		source.ThrowEnumException(typeof(Entities.GuideType), num);
		return result;
	}

	/// <summary>
	/// English is 0, Russian is 1 and German is 2. Read below decodes with the same table, so a new language
	/// needs a branch in both methods.
	/// </summary>
	private static void Write(Entities.Langs x, ProtoBuf.ProtoWriter dest)
	{
		// Each language is written as a one-byte varint, since 0, 1 and 2 are all below 128.
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
		if (x != Entities.Langs.English)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(0, dest);
			return;
		}
		if (x != Entities.Langs.Russian)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(1, dest);
			return;
		}
		if (x != Entities.Langs.German)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(2, dest);
			return;
		}
		// Any Langs value other than the three members lands here after the header has been
		// emitted.
		ProtoBuf.ProtoWriter.ThrowEnumException(dest, x);
	}

	/// <summary>
	/// Decodes 0, 1 or 2. A 3 from the wire throws rather than falling back to a default language.
	/// </summary>
	private static Entities.Langs Read(Entities.Langs x, ProtoBuf.ProtoReader source)
	{
		Entities.Langs result = default(Entities.Langs);
		// The number alone picks the language, and the tests below run from English upward.
		int num = source.ReadInt32();
		if (num != 0)
		{
		}
		else
		{
			result = Entities.Langs.English;
			return result;
		}
		if (num != 1)
		{
		}
		else
		{
			result = Entities.Langs.Russian;
			return result;
		}
		if (num != 2)
		{
		}
		else
		{
			result = Entities.Langs.German;
			return result;
		}
		source.ThrowEnumException(typeof(Entities.Langs), num);
		return result;
	}

	/// <summary>
	/// Thirty members map to 0..29, and every one fits in a single varint byte. Members are matched
	/// by name. A new member needs a branch both here and in Read,
	/// or it throws.
	/// </summary>
	private static void Write(Entities.LogActionType x, ProtoBuf.ProtoWriter dest)
	{
		// The header is the same as for every other enum. After it, up to thirty comparisons run
		// in sequence.
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
		// Craft, the last member tested, is matched only after 29 failed comparisons, so the cost
		// grows with a member's position in this chain.
		if (x != Entities.LogActionType.BuyPackage)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(0, dest);
			return;
		}
		if (x != Entities.LogActionType.ApplyShopItem)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(1, dest);
			return;
		}
		if (x != Entities.LogActionType.ApplyCard)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(2, dest);
			return;
		}
		if (x != Entities.LogActionType.BuyCard)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(3, dest);
			return;
		}
		if (x != Entities.LogActionType.BuyImperials)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(4, dest);
			return;
		}
		if (x != Entities.LogActionType.ConstructModule)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(5, dest);
			return;
		}
		if (x != Entities.LogActionType.ConstructShip)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(6, dest);
			return;
		}
		if (x != Entities.LogActionType.ResearchTechnology)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(7, dest);
			return;
		}
		if (x != Entities.LogActionType.UpgradeModule)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(8, dest);
			return;
		}
		if (x != Entities.LogActionType.DecommissionShip)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(9, dest);
			return;
		}
		if (x != Entities.LogActionType.CreateAlliance)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(10, dest);
			return;
		}
		if (x != Entities.LogActionType.DeleteMail)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(11, dest);
			return;
		}
		if (x != Entities.LogActionType.DeactivateUser)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(12, dest);
			return;
		}
		if (x != Entities.LogActionType.DemolishModule)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(13, dest);
			return;
		}
		if (x != Entities.LogActionType.DisbandFleet)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(14, dest);
			return;
		}
		if (x != Entities.LogActionType.FormFleet)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(15, dest);
			return;
		}
		if (x != Entities.LogActionType.JoinToAlliance)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(16, dest);
			return;
		}
		if (x != Entities.LogActionType.LeaveAlliance)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(17, dest);
			return;
		}
		if (x != Entities.LogActionType.SendMail)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(18, dest);
			return;
		}
		if (x != Entities.LogActionType.AddImpByRatingTask)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(19, dest);
			return;
		}
		if (x != Entities.LogActionType.PerHourLog)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(20, dest);
			return;
		}
		if (x != Entities.LogActionType.UnloadResourcesFromShipToBase)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(21, dest);
			return;
		}
		if (x != Entities.LogActionType.BattleWinLoot)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(22, dest);
			return;
		}
		if (x != Entities.LogActionType.BattleLost)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(23, dest);
			return;
		}
		if (x != Entities.LogActionType.BattleResult)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(24, dest);
			return;
		}
		if (x != Entities.LogActionType.KickMemberFromAlliance)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(25, dest);
			return;
		}
		if (x != Entities.LogActionType.UserHelp)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(26, dest);
			return;
		}
		if (x != Entities.LogActionType.UserTakeReward)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(27, dest);
			return;
		}
		if (x != Entities.LogActionType.UserReferallReward)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(28, dest);
			return;
		}
		if (x != Entities.LogActionType.Craft)
		{
		}
		else
		{
			// Craft takes 29, the highest LogActionType number, so Read's accepted range also ends
			// at 29.
			ProtoBuf.ProtoWriter.WriteInt32(29, dest);
			return;
		}
		// Any LogActionType value outside the thirty members throws here, with the header already
		// written.
		ProtoBuf.ProtoWriter.ThrowEnumException(dest, x);
	}

	/// <summary>
	/// Maps 0..29 back in the order Write uses. For example, 21 becomes
	/// UnloadResourcesFromShipToBase and 24 becomes BattleResult.
	/// </summary>
	private static Entities.LogActionType Read(Entities.LogActionType x, ProtoBuf.ProtoReader source)
	{
		Entities.LogActionType result = default(Entities.LogActionType);
		int num = source.ReadInt32();
		// The chain runs linearly, so decoding 29 costs thirty comparisons, while 0 costs one.
		if (num != 0)
		{
		}
		else
		{
			result = Entities.LogActionType.BuyPackage;
			return result;
		}
		if (num != 1)
		{
		}
		else
		{
			result = Entities.LogActionType.ApplyShopItem;
			return result;
		}
		if (num != 2)
		{
		}
		else
		{
			result = Entities.LogActionType.ApplyCard;
			return result;
		}
		if (num != 3)
		{
		}
		else
		{
			result = Entities.LogActionType.BuyCard;
			return result;
		}
		if (num != 4)
		{
		}
		else
		{
			result = Entities.LogActionType.BuyImperials;
			return result;
		}
		if (num != 5)
		{
		}
		else
		{
			result = Entities.LogActionType.ConstructModule;
			return result;
		}
		if (num != 6)
		{
		}
		else
		{
			result = Entities.LogActionType.ConstructShip;
			return result;
		}
		if (num != 7)
		{
		}
		else
		{
			result = Entities.LogActionType.ResearchTechnology;
			return result;
		}
		if (num != 8)
		{
		}
		else
		{
			result = Entities.LogActionType.UpgradeModule;
			return result;
		}
		if (num != 9)
		{
		}
		else
		{
			result = Entities.LogActionType.DecommissionShip;
			return result;
		}
		if (num != 10)
		{
		}
		else
		{
			result = Entities.LogActionType.CreateAlliance;
			return result;
		}
		if (num != 11)
		{
		}
		else
		{
			result = Entities.LogActionType.DeleteMail;
			return result;
		}
		if (num != 12)
		{
		}
		else
		{
			result = Entities.LogActionType.DeactivateUser;
			return result;
		}
		if (num != 13)
		{
		}
		else
		{
			result = Entities.LogActionType.DemolishModule;
			return result;
		}
		if (num != 14)
		{
		}
		else
		{
			result = Entities.LogActionType.DisbandFleet;
			return result;
		}
		if (num != 15)
		{
		}
		else
		{
			result = Entities.LogActionType.FormFleet;
			return result;
		}
		if (num != 16)
		{
		}
		else
		{
			result = Entities.LogActionType.JoinToAlliance;
			return result;
		}
		if (num != 17)
		{
		}
		else
		{
			result = Entities.LogActionType.LeaveAlliance;
			return result;
		}
		if (num != 18)
		{
		}
		else
		{
			result = Entities.LogActionType.SendMail;
			return result;
		}
		if (num != 19)
		{
		}
		else
		{
			result = Entities.LogActionType.AddImpByRatingTask;
			return result;
		}
		if (num != 20)
		{
		}
		else
		{
			result = Entities.LogActionType.PerHourLog;
			return result;
		}
		if (num != 21)
		{
		}
		else
		{
			result = Entities.LogActionType.UnloadResourcesFromShipToBase;
			return result;
		}
		if (num != 22)
		{
		}
		else
		{
			result = Entities.LogActionType.BattleWinLoot;
			return result;
		}
		if (num != 23)
		{
		}
		else
		{
			result = Entities.LogActionType.BattleLost;
			return result;
		}
		if (num != 24)
		{
		}
		else
		{
			result = Entities.LogActionType.BattleResult;
			return result;
		}
		if (num != 25)
		{
		}
		else
		{
			result = Entities.LogActionType.KickMemberFromAlliance;
			return result;
		}
		if (num != 26)
		{
		}
		else
		{
			result = Entities.LogActionType.UserHelp;
			return result;
		}
		if (num != 27)
		{
		}
		else
		{
			result = Entities.LogActionType.UserTakeReward;
			return result;
		}
		if (num != 28)
		{
		}
		else
		{
			result = Entities.LogActionType.UserReferallReward;
			return result;
		}
		if (num != 29)
		{
		}
		else
		{
			result = Entities.LogActionType.Craft;
			return result;
		}
		// Numbers from 30 upward, and negative numbers, end here.
		source.ThrowEnumException(typeof(Entities.LogActionType), num);
		return result;
	}

	/// <summary>
	/// Thirteen members map to 0..12. MailType below also has a member at 0 (Info), but each
	/// enum keeps its own table, and both start at 0.
	/// </summary>
	private static void Write(Entities.MailSubjectType x, ProtoBuf.ProtoWriter dest)
	{
		// Numbers run 0..12 in the order tested below, starting with Default at 0.
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
		if (x != Entities.MailSubjectType.Default)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(0, dest);
			return;
		}
		if (x != Entities.MailSubjectType.BattleResult)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(1, dest);
			return;
		}
		if (x != Entities.MailSubjectType.BuyImperials)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(2, dest);
			return;
		}
		if (x != Entities.MailSubjectType.CommanderWeeklyRatingsCompetitionResult)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(3, dest);
			return;
		}
		if (x != Entities.MailSubjectType.CommanderOverallRatingsCompetitionResult)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(4, dest);
			return;
		}
		if (x != Entities.MailSubjectType.AllianceWeeklyRatingsCompetitionResult)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(5, dest);
			return;
		}
		if (x != Entities.MailSubjectType.AllianceOverallRatingsCompetitionResult)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(6, dest);
			return;
		}
		if (x != Entities.MailSubjectType.PackagePurchase)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(7, dest);
			return;
		}
		if (x != Entities.MailSubjectType.WelcomeToAlliance)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(8, dest);
			return;
		}
		if (x != Entities.MailSubjectType.NewMember)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(9, dest);
			return;
		}
		if (x != Entities.MailSubjectType.InvitationRejected)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(10, dest);
			return;
		}
		if (x != Entities.MailSubjectType.ApplicationRejected)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(11, dest);
			return;
		}
		if (x != Entities.MailSubjectType.NoPlacesInAlliance)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(12, dest);
			return;
		}
		// Unmatched values throw after the field header is already in dest.
		ProtoBuf.ProtoWriter.ThrowEnumException(dest, x);
	}

	/// <summary>
	/// Inverse of the MailSubjectType Write: 0 gives Default, 12 gives NoPlacesInAlliance, and 13
	/// or above throws.
	/// </summary>
	private static Entities.MailSubjectType Read(Entities.MailSubjectType x, ProtoBuf.ProtoReader source)
	{
		Entities.MailSubjectType result = default(Entities.MailSubjectType);
		// The same number can mean different things in different enums. A 1 here is BattleResult,
		// while in LogActionType it is ApplyShopItem.
		int num = source.ReadInt32();
		if (num != 0)
		{
		}
		else
		{
			result = Entities.MailSubjectType.Default;
			return result;
		}
		if (num != 1)
		{
		}
		else
		{
			result = Entities.MailSubjectType.BattleResult;
			return result;
		}
		if (num != 2)
		{
		}
		else
		{
			result = Entities.MailSubjectType.BuyImperials;
			return result;
		}
		if (num != 3)
		{
		}
		else
		{
			result = Entities.MailSubjectType.CommanderWeeklyRatingsCompetitionResult;
			return result;
		}
		if (num != 4)
		{
		}
		else
		{
			result = Entities.MailSubjectType.CommanderOverallRatingsCompetitionResult;
			return result;
		}
		if (num != 5)
		{
		}
		else
		{
			result = Entities.MailSubjectType.AllianceWeeklyRatingsCompetitionResult;
			return result;
		}
		if (num != 6)
		{
		}
		else
		{
			result = Entities.MailSubjectType.AllianceOverallRatingsCompetitionResult;
			return result;
		}
		if (num != 7)
		{
		}
		else
		{
			result = Entities.MailSubjectType.PackagePurchase;
			return result;
		}
		if (num != 8)
		{
		}
		else
		{
			result = Entities.MailSubjectType.WelcomeToAlliance;
			return result;
		}
		if (num != 9)
		{
		}
		else
		{
			result = Entities.MailSubjectType.NewMember;
			return result;
		}
		if (num != 10)
		{
		}
		else
		{
			result = Entities.MailSubjectType.InvitationRejected;
			return result;
		}
		if (num != 11)
		{
		}
		else
		{
			result = Entities.MailSubjectType.ApplicationRejected;
			return result;
		}
		if (num != 12)
		{
		}
		else
		{
			result = Entities.MailSubjectType.NoPlacesInAlliance;
			return result;
		}
		source.ThrowEnumException(typeof(Entities.MailSubjectType), num);
		return result;
	}

	/// <summary>
	/// Resources is 0, Boosters 1, Ships 2 and Megapacks 3. Read relies on the same
	/// numbers.
	/// </summary>
	private static void Write(Entities.PackageType x, ProtoBuf.ProtoWriter dest)
	{
		// Only four members are accepted, and each is written as one byte after the header.
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
		if (x != Entities.PackageType.Resources)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(0, dest);
			return;
		}
		if (x != Entities.PackageType.Boosters)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(1, dest);
			return;
		}
		if (x != Entities.PackageType.Ships)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(2, dest);
			return;
		}
		if (x != Entities.PackageType.Megapacks)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(3, dest);
			return;
		}
		// Any PackageType value outside the four members throws here.
		ProtoBuf.ProtoWriter.ThrowEnumException(dest, x);
	}

	/// <summary>
	/// Accepts only 0..3. A 4 on the wire throws instead of mapping to a default package.
	/// </summary>
	private static Entities.PackageType Read(Entities.PackageType x, ProtoBuf.ProtoReader source)
	{
		Entities.PackageType result = default(Entities.PackageType);
		// For 2, the tests against 0 and 1 fail and Ships is returned.
		int num = source.ReadInt32();
		if (num != 0)
		{
		}
		else
		{
			result = Entities.PackageType.Resources;
			return result;
		}
		if (num != 1)
		{
		}
		else
		{
			result = Entities.PackageType.Boosters;
			return result;
		}
		if (num != 2)
		{
		}
		else
		{
			result = Entities.PackageType.Ships;
			return result;
		}
		if (num != 3)
		{
		}
		else
		{
			result = Entities.PackageType.Megapacks;
			return result;
		}
		source.ThrowEnumException(typeof(Entities.PackageType), num);
		return result;
	}

	/// <summary>
	/// Alloys takes wire number 0, and the other ten members follow in declaration order at
	/// 1..10.
	/// </summary>
	private static void Write(Entities.CardType x, ProtoBuf.ProtoWriter dest)
	{
		// Card numbers differ from CraftItemType's even where member names match. Alloys is 0 here
		// but 3 in CraftItemType, and Silver is 3 here but 2 there, so one enum's numbers cannot
		// be decoded with the other's Read.
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
		if (x != Entities.CardType.Alloys)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(0, dest);
			return;
		}
		if (x != Entities.CardType.Electronics)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(1, dest);
			return;
		}
		if (x != Entities.CardType.Helium)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(2, dest);
			return;
		}
		if (x != Entities.CardType.Silver)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(3, dest);
			return;
		}
		if (x != Entities.CardType.Ship)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(4, dest);
			return;
		}
		if (x != Entities.CardType.Booster)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(5, dest);
			return;
		}
		if (x != Entities.CardType.Imperials)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(6, dest);
			return;
		}
		if (x != Entities.CardType.DarkMatter)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(7, dest);
			return;
		}
		if (x != Entities.CardType.SpaceStationProtection)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(8, dest);
			return;
		}
		if (x != Entities.CardType.PirateProtection)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(9, dest);
			return;
		}
		if (x != Entities.CardType.Bonus)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(10, dest);
			return;
		}
		// Reached for any CardType value that is not one of the eleven members.
		ProtoBuf.ProtoWriter.ThrowEnumException(dest, x);
	}

	/// <summary>
	/// A zero on the wire decodes to Alloys. Numbers above 10 or below 0 are rejected.
	/// </summary>
	private static Entities.CardType Read(Entities.CardType x, ProtoBuf.ProtoReader source)
	{
		// result begins at the default, but a valid number never returns it unchanged, because
		// each of 0..10 has its own branch.
		Entities.CardType result = default(Entities.CardType);
		// The number read here, not x, decides the member returned.
		int num = source.ReadInt32();
		if (num != 0)
		{
		}
		else
		{
			result = Entities.CardType.Alloys;
			return result;
		}
		if (num != 1)
		{
		}
		else
		{
			result = Entities.CardType.Electronics;
			return result;
		}
		if (num != 2)
		{
		}
		else
		{
			result = Entities.CardType.Helium;
			return result;
		}
		if (num != 3)
		{
		}
		else
		{
			result = Entities.CardType.Silver;
			return result;
		}
		if (num != 4)
		{
		}
		else
		{
			result = Entities.CardType.Ship;
			return result;
		}
		if (num != 5)
		{
		}
		else
		{
			result = Entities.CardType.Booster;
			return result;
		}
		if (num != 6)
		{
		}
		else
		{
			result = Entities.CardType.Imperials;
			return result;
		}
		if (num != 7)
		{
		}
		else
		{
			result = Entities.CardType.DarkMatter;
			return result;
		}
		if (num != 8)
		{
		}
		else
		{
			result = Entities.CardType.SpaceStationProtection;
			return result;
		}
		if (num != 9)
		{
		}
		else
		{
			result = Entities.CardType.PirateProtection;
			return result;
		}
		if (num != 10)
		{
		}
		else
		{
			result = Entities.CardType.Bonus;
			return result;
		}
		// The reader reports the CardType type together with the rejected number.
		source.ThrowEnumException(typeof(Entities.CardType), num);
		return result;
	}

	/// <summary>
	/// Wire numbers follow the order listed here: Spiral is 0,
	/// Eleptical 1, Lenticular 2, Irregular 3.
	/// </summary>
	private static void Write(Entities.GalaxyType x, ProtoBuf.ProtoWriter dest)
	{
		// Each of the four galaxy types is written as a single byte after the header.
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
		if (x != Entities.GalaxyType.Spiral)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(0, dest);
			return;
		}
		if (x != Entities.GalaxyType.Eleptical)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(1, dest);
			return;
		}
		if (x != Entities.GalaxyType.Lenticular)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(2, dest);
			return;
		}
		if (x != Entities.GalaxyType.Irregular)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(3, dest);
			return;
		}
		// Throws for any GalaxyType value outside the four members.
		ProtoBuf.ProtoWriter.ThrowEnumException(dest, x);
	}

	/// <summary>
	/// Must keep Spiral at 0 and Eleptical at 1 to match Write. Swapping them would silently move
	/// stored zones.
	/// </summary>
	private static Entities.GalaxyType Read(Entities.GalaxyType x, ProtoBuf.ProtoReader source)
	{
		// Decodes in the same order Write encodes, so a value written and read back returns the
		// same member. A 4 throws.
		Entities.GalaxyType result = default(Entities.GalaxyType);
		// For 2, two tests fail and Lenticular is returned.
		int num = source.ReadInt32();
		if (num != 0)
		{
		}
		else
		{
			result = Entities.GalaxyType.Spiral;
			return result;
		}
		if (num != 1)
		{
		}
		else
		{
			result = Entities.GalaxyType.Eleptical;
			return result;
		}
		if (num != 2)
		{
		}
		else
		{
			result = Entities.GalaxyType.Lenticular;
			return result;
		}
		if (num != 3)
		{
		}
		else
		{
			result = Entities.GalaxyType.Irregular;
			return result;
		}
		source.ThrowEnumException(typeof(Entities.GalaxyType), num);
		return result;
	}

	/// <summary>
	/// SpaceStationCrew is 0, TheEmpire 1, Alliance 2 and SpaceStationOwner 3.
	/// </summary>
	private static void Write(Entities.MailSenderType x, ProtoBuf.ProtoWriter dest)
	{
		// SpaceStationCrew, the member at 0, is still written explicitly: a header and then a
		// zero-valued varint, not an omitted field.
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
		if (x != Entities.MailSenderType.SpaceStationCrew)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(0, dest);
			return;
		}
		if (x != Entities.MailSenderType.TheEmpire)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(1, dest);
			return;
		}
		if (x != Entities.MailSenderType.Alliance)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(2, dest);
			return;
		}
		if (x != Entities.MailSenderType.SpaceStationOwner)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(3, dest);
			return;
		}
		// Any MailSenderType value outside the four members throws here.
		ProtoBuf.ProtoWriter.ThrowEnumException(dest, x);
	}

	/// <summary>
	/// Decodes 0..3 back to the four senders. For example, 2 becomes Alliance, and any other number
	/// throws.
	/// </summary>
	private static Entities.MailSenderType Read(Entities.MailSenderType x, ProtoBuf.ProtoReader source)
	{
		Entities.MailSenderType result = default(Entities.MailSenderType);
		// One number is read, and a single match returns at once.
		int num = source.ReadInt32();
		if (num != 0)
		{
		}
		else
		{
			result = Entities.MailSenderType.SpaceStationCrew;
			return result;
		}
		if (num != 1)
		{
		}
		else
		{
			result = Entities.MailSenderType.TheEmpire;
			return result;
		}
		if (num != 2)
		{
		}
		else
		{
			result = Entities.MailSenderType.Alliance;
			return result;
		}
		if (num != 3)
		{
		}
		else
		{
			result = Entities.MailSenderType.SpaceStationOwner;
			return result;
		}
		source.ThrowEnumException(typeof(Entities.MailSenderType), num);
		return result;
	}

	/// <summary>
	/// Only two members exist. Info is 0 and AllianceJoinOffer is 1, and any other value throws after the
	/// header is written.
	/// </summary>
	private static void Write(Entities.MailType x, ProtoBuf.ProtoWriter dest)
	{
		// The header goes out before either comparison, as in every Write here.
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
		if (x != Entities.MailType.Info)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(0, dest);
			return;
		}
		if (x != Entities.MailType.AllianceJoinOffer)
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
	/// Accepts just 0 and 1. A 2 from the wire throws rather than being read as Info.
	/// </summary>
	private static Entities.MailType Read(Entities.MailType x, ProtoBuf.ProtoReader source)
	{
		Entities.MailType result = default(Entities.MailType);
		// For 1, the test against 0 fails and AllianceJoinOffer is returned on the second test.
		int num = source.ReadInt32();
		if (num != 0)
		{
		}
		else
		{
			result = Entities.MailType.Info;
			return result;
		}
		if (num != 1)
		{
		}
		else
		{
			result = Entities.MailType.AllianceJoinOffer;
			return result;
		}
		source.ThrowEnumException(typeof(Entities.MailType), num);
		return result;
	}

	/// <summary>
	/// Writes the rotation in degrees rather than by position, so Deg90 goes out as 90, not
	/// 1. Varint values from 0 to 127 fit one byte, so 0 and 90 take one byte while 180 and 270
	/// take two.
	/// </summary>
	private static void Write(Entities.ModuleRotation x, ProtoBuf.ProtoWriter dest)
	{
		// The header is identical to the other enums. Only the values differ, since they are
		// degrees instead of positions.
		ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
		if (x != Entities.ModuleRotation.Deg0)
		{
		}
		else
		{
			// Deg0 still writes an explicit 0 value byte after the header.
			ProtoBuf.ProtoWriter.WriteInt32(0, dest);
			return;
		}
		if (x != Entities.ModuleRotation.Deg90)
		{
		}
		else
		{
			ProtoBuf.ProtoWriter.WriteInt32(90, dest);
			return;
		}
		if (x != Entities.ModuleRotation.Deg180)
		{
		}
		else
		{
			// 180 is encoded as two varint bytes, 0xB4 0x01: the low seven bits with the
			// continuation bit set, then 1.
			ProtoBuf.ProtoWriter.WriteInt32(180, dest);
			return;
		}
		if (x != Entities.ModuleRotation.Deg270)
		{
		}
		else
		{
			// 270 is encoded as 0x8E 0x02: the low seven bits, 14, with the continuation bit set,
			// then 2.
			ProtoBuf.ProtoWriter.WriteInt32(270, dest);
			return;
		}
		// A ModuleRotation value that is not one of the four members throws.
		ProtoBuf.ProtoWriter.ThrowEnumException(dest, x);
	}

	/// <summary>
	/// Expects degrees, not positions: only 0, 90, 180 or 270 decode.
	/// </summary>
	private static Entities.ModuleRotation Read(Entities.ModuleRotation x, ProtoBuf.ProtoReader source)
	{
		Entities.ModuleRotation result = default(Entities.ModuleRotation);
		// The number read is compared as degrees. For 180, the tests against 0 and 90 fail and
		// Deg180 is returned.
		int num = source.ReadInt32();
		if (num != 0)
		{
		}
		else
		{
			result = Entities.ModuleRotation.Deg0;
			return result;
		}
		// A 1, 2 or 3, the numbers a position-based table would produce, matches nothing here and
		// falls through to the throw.
		if (num != 90)
		{
		}
		else
		{
			result = Entities.ModuleRotation.Deg90;
			return result;
		}
		if (num != 180)
		{
		}
		else
		{
			result = Entities.ModuleRotation.Deg180;
			return result;
		}
		if (num != 270)
		{
		}
		else
		{
			result = Entities.ModuleRotation.Deg270;
			return result;
		}
		// Any number other than the four angles ends here, for example 45 or 360.
		source.ThrowEnumException(typeof(Entities.ModuleRotation), num);
		return result;
	}
}
