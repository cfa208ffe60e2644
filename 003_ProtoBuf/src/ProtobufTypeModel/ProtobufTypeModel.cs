using Entities;
using ProtoBuf.Meta;

namespace ProtobufTypeModel
{
	public sealed partial class ProtobufTypeModel : TypeModel
	{
		/// <summary>
		/// Reads a UserPoll from protocol-buffers field 291 (PollId) and field 292 (UserId). When a
		/// non-null instance is passed in, incoming fields are merged onto it instead of replacing
		/// it. The result is never null, even for an empty message.
		/// </summary>
		private static Entities.UserPoll Read(Entities.UserPoll _, ProtoBuf.ProtoReader reader)
		{
			int fieldNumber;
			// ReadFieldHeader returns zero at the end of the message or sub-message, which ends
			// the loop. Fields may arrive in any order.
			while((fieldNumber = reader.ReadFieldHeader()) > 0) switch(fieldNumber)
			{
				case 291:
					// The instance is created on the first field seen, not before the loop, so
					// that a caller-supplied instance is reused. NoteObject registers the new
					// object with the reader so that reference tracking can resolve later
					// references to it.
					if(_ == null) { _ = new Entities.UserPoll(); ProtoBuf.ProtoReader.NoteObject(_, reader); }
					// TryReadFieldHeader consumes further headers with the same number, so
					// repeated occurrences are read in one pass. Each one overwrites the last, so
					// for two PollId fields 5 then 7, PollId ends as 7.
					do { _.PollId = reader.ReadInt32(); } while(reader.TryReadFieldHeader(291));
					break;
				case 292:
					if(_ == null) { _ = new Entities.UserPoll(); ProtoBuf.ProtoReader.NoteObject(_, reader); }
					do { _.UserId = reader.ReadInt32(); } while(reader.TryReadFieldHeader(292));
					break;
				default:
					// An unknown field still forces an instance into existence before it is
					// skipped. A message holding only unrecognised fields therefore yields a
					// UserPoll with default PollId and UserId rather than null.
					if(_ == null) { _ = new Entities.UserPoll(); ProtoBuf.ProtoReader.NoteObject(_, reader); }
					reader.SkipField();
					break;
			}
			// This covers a message with no fields at all, so callers always receive an instance.
			if(_ == null) { _ = new Entities.UserPoll(); ProtoBuf.ProtoReader.NoteObject(_, reader); }
			return _;
		}

		/// <summary>
		/// EntityHelper has no serialized members, so writing it emits nothing. Its serialized form
		/// is always empty.
		/// </summary>
		private static void Write(Entities.EntityHelper _, ProtoBuf.ProtoWriter writer)
		{
		}

		/// <summary>
		/// EntityHelper cannot be constructed here. Reading only succeeds when the caller supplies
		/// an existing instance.
		/// </summary>
		private static Entities.EntityHelper Read(Entities.EntityHelper _, ProtoBuf.ProtoReader reader)
		{
			int fieldNumber;
			while((fieldNumber = reader.ReadFieldHeader()) > 0) switch(fieldNumber)
			{
				default:
					// When no instance was supplied, the read fails as soon as any field appears,
					// before the field is skipped.
					if(_ == null) ThrowCannotCreateInstance(typeof(Entities.EntityHelper));
					reader.SkipField();
					break;
			}
			// An empty message with no supplied instance also fails here. The method therefore
			// never returns null.
			if(_ == null) ThrowCannotCreateInstance(typeof(Entities.EntityHelper));
			return _;
		}

		/// <summary>
		/// Writes AllianceType as field 1 with a varint wire type. The wire numbers 0 to 3 are part
		/// of the stored format. Renumbering or reordering them changes how existing data decodes,
		/// so new members must take new numbers.
		/// </summary>
		private static void Write(Entities.AllianceType _, ProtoBuf.ProtoWriter writer)
		{
			// The header is written before the value is checked. An out-of-range value therefore
			// raises after the header has already gone to the writer.
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
			switch(_)
			{
				case Entities.AllianceType.PLACEHOLDER:
					ProtoBuf.ProtoWriter.WriteInt32(0, writer);
					break;
				case Entities.AllianceType.NeutralPact:
					ProtoBuf.ProtoWriter.WriteInt32(1, writer);
					break;
				case Entities.AllianceType.CeasefirePact:
					ProtoBuf.ProtoWriter.WriteInt32(2, writer);
					break;
				case Entities.AllianceType.Alliance:
					ProtoBuf.ProtoWriter.WriteInt32(3, writer);
					break;
				// A value outside the four declared members, for example one produced by casting
				// an integer, is refused instead of being written as a raw number.
				default:
					ProtoBuf.ProtoWriter.ThrowEnumException(writer, _);
					break;
			}
		}

		/// <summary>
		/// Only the varint value is read here; the field header is consumed by the caller. The
		/// incoming value parameter is ignored because an enum has nothing to merge.
		/// </summary>
		private static Entities.AllianceType Read(Entities.AllianceType _, ProtoBuf.ProtoReader reader)
		{
			Entities.AllianceType result = default(Entities.AllianceType);
			// Negative numbers and numbers above 3 have no member and fall through to the
			// exception below.
			int value = reader.ReadInt32();
			switch(value)
			{
				case 0:
					result = Entities.AllianceType.PLACEHOLDER;
					break;
				case 1:
					result = Entities.AllianceType.NeutralPact;
					break;
				case 2:
					result = Entities.AllianceType.CeasefirePact;
					break;
				case 3:
					result = Entities.AllianceType.Alliance;
					break;
				// The initial default value is not returned for an unknown number, because
				// ThrowEnumException raises instead of returning.
				default:
					reader.ThrowEnumException(typeof(Entities.AllianceType), value);
					break;
			}
			return result;
		}

		/// <summary>
		/// ArmamentType follows the same layout as AllianceType: field 1, varint, wire numbers 0 to
		/// 3, and an exception for any other value.
		/// </summary>
		private static void Write(Entities.ArmamentType _, ProtoBuf.ProtoWriter writer)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
			switch(_)
			{
				case Entities.ArmamentType.Strength:
					ProtoBuf.ProtoWriter.WriteInt32(0, writer);
					break;
				case Entities.ArmamentType.Agility:
					ProtoBuf.ProtoWriter.WriteInt32(1, writer);
					break;
				case Entities.ArmamentType.Speed:
					ProtoBuf.ProtoWriter.WriteInt32(2, writer);
					break;
				case Entities.ArmamentType.Awareness:
					ProtoBuf.ProtoWriter.WriteInt32(3, writer);
					break;
				default:
					ProtoBuf.ProtoWriter.ThrowEnumException(writer, _);
					break;
			}
		}

		/// <summary>
		/// Wire number 0 decodes to Strength. A zero value on the wire is therefore a real member,
		/// not "no armament".
		/// </summary>
		private static Entities.ArmamentType Read(Entities.ArmamentType _, ProtoBuf.ProtoReader reader)
		{
			Entities.ArmamentType result = default(Entities.ArmamentType);
			int value = reader.ReadInt32();
			switch(value)
			{
				case 0:
					result = Entities.ArmamentType.Strength;
					break;
				case 1:
					result = Entities.ArmamentType.Agility;
					break;
				case 2:
					result = Entities.ArmamentType.Speed;
					break;
				case 3:
					result = Entities.ArmamentType.Awareness;
					break;
				default:
					reader.ThrowEnumException(typeof(Entities.ArmamentType), value);
					break;
			}
			return result;
		}

		/// <summary>
		/// ArmourType uses field 1, varint, wire numbers 0 to 3. Plastic is 0, so zero on the wire
		/// decodes to Plastic.
		/// </summary>
		private static void Write(Entities.ArmourType _, ProtoBuf.ProtoWriter writer)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
			switch(_)
			{
				case Entities.ArmourType.Plastic:
					ProtoBuf.ProtoWriter.WriteInt32(0, writer);
					break;
				case Entities.ArmourType.Bronze:
					ProtoBuf.ProtoWriter.WriteInt32(1, writer);
					break;
				case Entities.ArmourType.Iron:
					ProtoBuf.ProtoWriter.WriteInt32(2, writer);
					break;
				case Entities.ArmourType.Carbon:
					ProtoBuf.ProtoWriter.WriteInt32(3, writer);
					break;
				default:
					ProtoBuf.ProtoWriter.ThrowEnumException(writer, _);
					break;
			}
		}

		private static Entities.ArmourType Read(Entities.ArmourType _, ProtoBuf.ProtoReader reader)
		{
			Entities.ArmourType result = default(Entities.ArmourType);
			int value = reader.ReadInt32();
			switch(value)
			{
				case 0:
					result = Entities.ArmourType.Plastic;
					break;
				case 1:
					result = Entities.ArmourType.Bronze;
					break;
				case 2:
					result = Entities.ArmourType.Iron;
					break;
				case 3:
					result = Entities.ArmourType.Carbon;
					break;
				default:
					reader.ThrowEnumException(typeof(Entities.ArmourType), value);
					break;
			}
			return result;
		}

		/// <summary>
		/// BonusType maps 40 members to wire numbers 0 to 39 in this order. Nothing is 0, so a zero
		/// value on the wire means no bonus. New members must be appended as 40 and above so that
		/// stored numbers keep their meaning.
		/// </summary>
		private static void Write(Entities.BonusType _, ProtoBuf.ProtoWriter writer)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
			switch(_)
			{
				case Entities.BonusType.Nothing:
					ProtoBuf.ProtoWriter.WriteInt32(0, writer);
					break;
				case Entities.BonusType.CPollCPow75:
					ProtoBuf.ProtoWriter.WriteInt32(1, writer);
					break;
				case Entities.BonusType.CPollDEF50:
					ProtoBuf.ProtoWriter.WriteInt32(2, writer);
					break;
				case Entities.BonusType.CPollFitnessMinus25:
					ProtoBuf.ProtoWriter.WriteInt32(3, writer);
					break;
				case Entities.BonusType.CPollStress10:
					ProtoBuf.ProtoWriter.WriteInt32(4, writer);
					break;
				case Entities.BonusType.CPollFate5:
					ProtoBuf.ProtoWriter.WriteInt32(5, writer);
					break;
				case Entities.BonusType.CPollFate8:
					ProtoBuf.ProtoWriter.WriteInt32(6, writer);
					break;
				case Entities.BonusType.CPollFate10:
					ProtoBuf.ProtoWriter.WriteInt32(7, writer);
					break;
				case Entities.BonusType.CCosm50:
					ProtoBuf.ProtoWriter.WriteInt32(8, writer);
					break;
				case Entities.BonusType.CCosm80:
					ProtoBuf.ProtoWriter.WriteInt32(9, writer);
					break;
				case Entities.BonusType.CCosm100:
					ProtoBuf.ProtoWriter.WriteInt32(10, writer);
					break;
				case Entities.BonusType.CCosm120:
					ProtoBuf.ProtoWriter.WriteInt32(11, writer);
					break;
				case Entities.BonusType.CCosm150:
					ProtoBuf.ProtoWriter.WriteInt32(12, writer);
					break;
				case Entities.BonusType.CCosm250:
					ProtoBuf.ProtoWriter.WriteInt32(13, writer);
					break;
				case Entities.BonusType.CCosm400:
					ProtoBuf.ProtoWriter.WriteInt32(14, writer);
					break;
				case Entities.BonusType.CCosm500:
					ProtoBuf.ProtoWriter.WriteInt32(15, writer);
					break;
				case Entities.BonusType.CSpyGain100:
					ProtoBuf.ProtoWriter.WriteInt32(16, writer);
					break;
				case Entities.BonusType.CTrajan500:
					ProtoBuf.ProtoWriter.WriteInt32(17, writer);
					break;
				case Entities.BonusType.CAdmin300:
					ProtoBuf.ProtoWriter.WriteInt32(18, writer);
					break;
				case Entities.BonusType.CAlliance100:
					ProtoBuf.ProtoWriter.WriteInt32(19, writer);
					break;
				case Entities.BonusType.CStatRate10:
					ProtoBuf.ProtoWriter.WriteInt32(20, writer);
					break;
				case Entities.BonusType.CFoodRate10:
					ProtoBuf.ProtoWriter.WriteInt32(21, writer);
					break;
				case Entities.BonusType.CTradeRate10:
					ProtoBuf.ProtoWriter.WriteInt32(22, writer);
					break;
				case Entities.BonusType.CPower250:
					ProtoBuf.ProtoWriter.WriteInt32(23, writer);
					break;
				case Entities.BonusType.CPower500:
					ProtoBuf.ProtoWriter.WriteInt32(24, writer);
					break;
				case Entities.BonusType.CPower1500:
					ProtoBuf.ProtoWriter.WriteInt32(25, writer);
					break;
				case Entities.BonusType.CPower2500:
					ProtoBuf.ProtoWriter.WriteInt32(26, writer);
					break;
				case Entities.BonusType.CPow75:
					ProtoBuf.ProtoWriter.WriteInt32(27, writer);
					break;
				case Entities.BonusType.CDEF50:
					ProtoBuf.ProtoWriter.WriteInt32(28, writer);
					break;
				case Entities.BonusType.CFitnessMinus25:
					ProtoBuf.ProtoWriter.WriteInt32(29, writer);
					break;
				case Entities.BonusType.CStress10:
					ProtoBuf.ProtoWriter.WriteInt32(30, writer);
					break;
				case Entities.BonusType.CFate5:
					ProtoBuf.ProtoWriter.WriteInt32(31, writer);
					break;
				case Entities.BonusType.CFate8:
					ProtoBuf.ProtoWriter.WriteInt32(32, writer);
					break;
				case Entities.BonusType.CFate10:
					ProtoBuf.ProtoWriter.WriteInt32(33, writer);
					break;
				// The "b" variants are separate members with their own numbers. CCosm50b is 34,
				// while CCosm50 is 8, so the two are never interchangeable on the wire.
				case Entities.BonusType.CCosm50b:
					ProtoBuf.ProtoWriter.WriteInt32(34, writer);
					break;
				case Entities.BonusType.CCosm80b:
					ProtoBuf.ProtoWriter.WriteInt32(35, writer);
					break;
				case Entities.BonusType.CCosm100b:
					ProtoBuf.ProtoWriter.WriteInt32(36, writer);
					break;
				case Entities.BonusType.CCosm120b:
					ProtoBuf.ProtoWriter.WriteInt32(37, writer);
					break;
				case Entities.BonusType.CCosm150b:
					ProtoBuf.ProtoWriter.WriteInt32(38, writer);
					break;
				case Entities.BonusType.CCosm250b:
					ProtoBuf.ProtoWriter.WriteInt32(39, writer);
					break;
				default:
					ProtoBuf.ProtoWriter.ThrowEnumException(writer, _);
					break;
			}
		}

		/// <summary>
		/// This must stay the exact inverse of the BonusType writer. Any number written there must
		/// decode here to the same member, and 40 or above raises.
		/// </summary>
		private static Entities.BonusType Read(Entities.BonusType _, ProtoBuf.ProtoReader reader)
		{
			Entities.BonusType result = default(Entities.BonusType);
			int value = reader.ReadInt32();
			switch(value)
			{
				case 0:
					result = Entities.BonusType.Nothing;
					break;
				case 1:
					result = Entities.BonusType.CPollCPow75;
					break;
				case 2:
					result = Entities.BonusType.CPollDEF50;
					break;
				case 3:
					result = Entities.BonusType.CPollFitnessMinus25;
					break;
				case 4:
					result = Entities.BonusType.CPollStress10;
					break;
				case 5:
					result = Entities.BonusType.CPollFate5;
					break;
				case 6:
					result = Entities.BonusType.CPollFate8;
					break;
				case 7:
					result = Entities.BonusType.CPollFate10;
					break;
				case 8:
					result = Entities.BonusType.CCosm50;
					break;
				case 9:
					result = Entities.BonusType.CCosm80;
					break;
				case 10:
					result = Entities.BonusType.CCosm100;
					break;
				case 11:
					result = Entities.BonusType.CCosm120;
					break;
				case 12:
					result = Entities.BonusType.CCosm150;
					break;
				case 13:
					result = Entities.BonusType.CCosm250;
					break;
				case 14:
					result = Entities.BonusType.CCosm400;
					break;
				case 15:
					result = Entities.BonusType.CCosm500;
					break;
				case 16:
					result = Entities.BonusType.CSpyGain100;
					break;
				case 17:
					result = Entities.BonusType.CTrajan500;
					break;
				case 18:
					result = Entities.BonusType.CAdmin300;
					break;
				case 19:
					result = Entities.BonusType.CAlliance100;
					break;
				case 20:
					result = Entities.BonusType.CStatRate10;
					break;
				case 21:
					result = Entities.BonusType.CFoodRate10;
					break;
				case 22:
					result = Entities.BonusType.CTradeRate10;
					break;
				case 23:
					result = Entities.BonusType.CPower250;
					break;
				case 24:
					result = Entities.BonusType.CPower500;
					break;
				case 25:
					result = Entities.BonusType.CPower1500;
					break;
				case 26:
					result = Entities.BonusType.CPower2500;
					break;
				case 27:
					result = Entities.BonusType.CPow75;
					break;
				case 28:
					result = Entities.BonusType.CDEF50;
					break;
				case 29:
					result = Entities.BonusType.CFitnessMinus25;
					break;
				case 30:
					result = Entities.BonusType.CStress10;
					break;
				case 31:
					result = Entities.BonusType.CFate5;
					break;
				case 32:
					result = Entities.BonusType.CFate8;
					break;
				case 33:
					result = Entities.BonusType.CFate10;
					break;
				case 34:
					result = Entities.BonusType.CCosm50b;
					break;
				case 35:
					result = Entities.BonusType.CCosm80b;
					break;
				case 36:
					result = Entities.BonusType.CCosm100b;
					break;
				case 37:
					result = Entities.BonusType.CCosm120b;
					break;
				case 38:
					result = Entities.BonusType.CCosm150b;
					break;
				case 39:
					result = Entities.BonusType.CCosm250b;
					break;
				default:
					reader.ThrowEnumException(typeof(Entities.BonusType), value);
					break;
			}
			return result;
		}

		/// <summary>
		/// BanType maps 41 members to wire numbers 0 to 40. Login is 0, so a zero value on the wire
		/// decodes to a login ban, not to "no ban".
		/// </summary>
		private static void Write(Entities.BanType _, ProtoBuf.ProtoWriter writer)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
			switch(_)
			{
				case Entities.BanType.Login:
					ProtoBuf.ProtoWriter.WriteInt32(0, writer);
					break;
				case Entities.BanType.Attack:
					ProtoBuf.ProtoWriter.WriteInt32(1, writer);
					break;
				case Entities.BanType.Forum:
					ProtoBuf.ProtoWriter.WriteInt32(2, writer);
					break;
				case Entities.BanType.Poracle:
					ProtoBuf.ProtoWriter.WriteInt32(3, writer);
					break;
				case Entities.BanType.PM:
					ProtoBuf.ProtoWriter.WriteInt32(4, writer);
					break;
				case Entities.BanType.Shrine:
					ProtoBuf.ProtoWriter.WriteInt32(5, writer);
					break;
				case Entities.BanType.Market:
					ProtoBuf.ProtoWriter.WriteInt32(6, writer);
					break;
				case Entities.BanType.HouseName:
					ProtoBuf.ProtoWriter.WriteInt32(7, writer);
					break;
				case Entities.BanType.LandName:
					ProtoBuf.ProtoWriter.WriteInt32(8, writer);
					break;
				case Entities.BanType.PetName:
					ProtoBuf.ProtoWriter.WriteInt32(9, writer);
					break;
				case Entities.BanType.Reputation:
					ProtoBuf.ProtoWriter.WriteInt32(10, writer);
					break;
				case Entities.BanType.AttackAllowWith:
					ProtoBuf.ProtoWriter.WriteInt32(11, writer);
					break;
				case Entities.BanType.Alliance:
					ProtoBuf.ProtoWriter.WriteInt32(12, writer);
					break;
				case Entities.BanType.SigNotice:
					ProtoBuf.ProtoWriter.WriteInt32(13, writer);
					break;
				case Entities.BanType.Inbox:
					ProtoBuf.ProtoWriter.WriteInt32(14, writer);
					break;
				case Entities.BanType.Submission:
					ProtoBuf.ProtoWriter.WriteInt32(15, writer);
					break;
				case Entities.BanType.Forge:
					ProtoBuf.ProtoWriter.WriteInt32(16, writer);
					break;
				case Entities.BanType.AttackDeclareFiam:
					ProtoBuf.ProtoWriter.WriteInt32(17, writer);
					break;
				case Entities.BanType.PollCreation:
					ProtoBuf.ProtoWriter.WriteInt32(18, writer);
					break;
				case Entities.BanType.NewCouncil:
					ProtoBuf.ProtoWriter.WriteInt32(19, writer);
					break;
				case Entities.BanType.ComCenter:
					ProtoBuf.ProtoWriter.WriteInt32(20, writer);
					break;
				case Entities.BanType.EtherName:
					ProtoBuf.ProtoWriter.WriteInt32(21, writer);
					break;
				case Entities.BanType.EtherDesc:
					ProtoBuf.ProtoWriter.WriteInt32(22, writer);
					break;
				case Entities.BanType.FiatName:
					ProtoBuf.ProtoWriter.WriteInt32(23, writer);
					break;
				case Entities.BanType.FiatDesc:
					ProtoBuf.ProtoWriter.WriteInt32(24, writer);
					break;
				case Entities.BanType.ApprelName:
					ProtoBuf.ProtoWriter.WriteInt32(25, writer);
					break;
				case Entities.BanType.ApprelDesc:
					ProtoBuf.ProtoWriter.WriteInt32(26, writer);
					break;
				case Entities.BanType.ChangeID:
					ProtoBuf.ProtoWriter.WriteInt32(27, writer);
					break;
				case Entities.BanType.TarotName:
					ProtoBuf.ProtoWriter.WriteInt32(28, writer);
					break;
				case Entities.BanType.TarotDesc:
					ProtoBuf.ProtoWriter.WriteInt32(29, writer);
					break;
				case Entities.BanType.NMSubject:
					ProtoBuf.ProtoWriter.WriteInt32(30, writer);
					break;
				case Entities.BanType.NMBody:
					ProtoBuf.ProtoWriter.WriteInt32(31, writer);
					break;
				case Entities.BanType.MessageCollector:
					ProtoBuf.ProtoWriter.WriteInt32(32, writer);
					break;
				case Entities.BanType.VigilanceName:
					ProtoBuf.ProtoWriter.WriteInt32(33, writer);
					break;
				case Entities.BanType.VigilanceDesc:
					ProtoBuf.ProtoWriter.WriteInt32(34, writer);
					break;
				case Entities.BanType.ExonName:
					ProtoBuf.ProtoWriter.WriteInt32(35, writer);
					break;
				case Entities.BanType.ExonDesc:
					ProtoBuf.ProtoWriter.WriteInt32(36, writer);
					break;
				case Entities.BanType.TreasuryName:
					ProtoBuf.ProtoWriter.WriteInt32(37, writer);
					break;
				case Entities.BanType.TreasuryDesc:
					ProtoBuf.ProtoWriter.WriteInt32(38, writer);
					break;
				case Entities.BanType.CanisteerName:
					ProtoBuf.ProtoWriter.WriteInt32(39, writer);
					break;
				case Entities.BanType.CanisteerDesc:
					ProtoBuf.ProtoWriter.WriteInt32(40, writer);
					break;
				default:
					ProtoBuf.ProtoWriter.ThrowEnumException(writer, _);
					break;
			}
		}

		/// <summary>
		/// This is the inverse of the BanType writer. A number outside 0 to 40 raises instead of
		/// producing an undefined BanType.
		/// </summary>
		private static Entities.BanType Read(Entities.BanType _, ProtoBuf.ProtoReader reader)
		{
			Entities.BanType result = default(Entities.BanType);
			int value = reader.ReadInt32();
			switch(value)
			{
				case 0:
					result = Entities.BanType.Login;
					break;
				case 1:
					result = Entities.BanType.Attack;
					break;
				case 2:
					result = Entities.BanType.Forum;
					break;
				case 3:
					result = Entities.BanType.Poracle;
					break;
				case 4:
					result = Entities.BanType.PM;
					break;
				case 5:
					result = Entities.BanType.Shrine;
					break;
				case 6:
					result = Entities.BanType.Market;
					break;
				case 7:
					result = Entities.BanType.HouseName;
					break;
				case 8:
					result = Entities.BanType.LandName;
					break;
				case 9:
					result = Entities.BanType.PetName;
					break;
				case 10:
					result = Entities.BanType.Reputation;
					break;
				case 11:
					result = Entities.BanType.AttackAllowWith;
					break;
				case 12:
					result = Entities.BanType.Alliance;
					break;
				case 13:
					result = Entities.BanType.SigNotice;
					break;
				case 14:
					result = Entities.BanType.Inbox;
					break;
				case 15:
					result = Entities.BanType.Submission;
					break;
				case 16:
					result = Entities.BanType.Forge;
					break;
				case 17:
					result = Entities.BanType.AttackDeclareFiam;
					break;
				case 18:
					result = Entities.BanType.PollCreation;
					break;
				case 19:
					result = Entities.BanType.NewCouncil;
					break;
				case 20:
					result = Entities.BanType.ComCenter;
					break;
				case 21:
					result = Entities.BanType.EtherName;
					break;
				case 22:
					result = Entities.BanType.EtherDesc;
					break;
				case 23:
					result = Entities.BanType.FiatName;
					break;
				case 24:
					result = Entities.BanType.FiatDesc;
					break;
				case 25:
					result = Entities.BanType.ApprelName;
					break;
				case 26:
					result = Entities.BanType.ApprelDesc;
					break;
				case 27:
					result = Entities.BanType.ChangeID;
					break;
				case 28:
					result = Entities.BanType.TarotName;
					break;
				case 29:
					result = Entities.BanType.TarotDesc;
					break;
				case 30:
					result = Entities.BanType.NMSubject;
					break;
				case 31:
					result = Entities.BanType.NMBody;
					break;
				case 32:
					result = Entities.BanType.MessageCollector;
					break;
				case 33:
					result = Entities.BanType.VigilanceName;
					break;
				case 34:
					result = Entities.BanType.VigilanceDesc;
					break;
				case 35:
					result = Entities.BanType.ExonName;
					break;
				case 36:
					result = Entities.BanType.ExonDesc;
					break;
				case 37:
					result = Entities.BanType.TreasuryName;
					break;
				case 38:
					result = Entities.BanType.TreasuryDesc;
					break;
				case 39:
					result = Entities.BanType.CanisteerName;
					break;
				case 40:
					result = Entities.BanType.CanisteerDesc;
					break;
				default:
					reader.ThrowEnumException(typeof(Entities.BanType), value);
					break;
			}
			return result;
		}

		/// <summary>
		/// CategoryType has only two wire numbers: Weapon is 0 and Armour is 1. Any other value
		/// raises on write.
		/// </summary>
		private static void Write(Entities.CategoryType _, ProtoBuf.ProtoWriter writer)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
			switch(_)
			{
				case Entities.CategoryType.Weapon:
					ProtoBuf.ProtoWriter.WriteInt32(0, writer);
					break;
				case Entities.CategoryType.Armour:
					ProtoBuf.ProtoWriter.WriteInt32(1, writer);
					break;
				default:
					ProtoBuf.ProtoWriter.ThrowEnumException(writer, _);
					break;
			}
		}

		/// <summary>
		/// A zero value on the wire decodes to Weapon. Any number other than 0 or 1 raises.
		/// </summary>
		private static Entities.CategoryType Read(Entities.CategoryType _, ProtoBuf.ProtoReader reader)
		{
			Entities.CategoryType result = default(Entities.CategoryType);
			int value = reader.ReadInt32();
			switch(value)
			{
				case 0:
					result = Entities.CategoryType.Weapon;
					break;
				case 1:
					result = Entities.CategoryType.Armour;
					break;
				default:
					reader.ThrowEnumException(typeof(Entities.CategoryType), value);
					break;
			}
			return result;
		}

		/// <summary>
		/// CraftItemType maps 12 members to wire numbers 0 to 11 in this order, starting with
		/// InscriptionPen at 0. Any other value raises after the field header has been written.
		/// </summary>
		private static void Write(Entities.CraftItemType _, ProtoBuf.ProtoWriter writer)
		{
			ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, writer);
			switch(_)
			{
				case Entities.CraftItemType.InscriptionPen:
					ProtoBuf.ProtoWriter.WriteInt32(0, writer);
					break;
				case Entities.CraftItemType.Notice:
					ProtoBuf.ProtoWriter.WriteInt32(1, writer);
					break;
				case Entities.CraftItemType.Longsword:
					ProtoBuf.ProtoWriter.WriteInt32(2, writer);
					break;
				case Entities.CraftItemType.Bow:
					ProtoBuf.ProtoWriter.WriteInt32(3, writer);
					break;
				case Entities.CraftItemType.SteamLance:
					ProtoBuf.ProtoWriter.WriteInt32(4, writer);
					break;
				case Entities.CraftItemType.HamSword:
					ProtoBuf.ProtoWriter.WriteInt32(5, writer);
					break;
				case Entities.CraftItemType.SilverSword:
					ProtoBuf.ProtoWriter.WriteInt32(6, writer);
					break;
				case Entities.CraftItemType.Racknoloft:
					ProtoBuf.ProtoWriter.WriteInt32(7, writer);
					break;
				case Entities.CraftItemType.Warpstrike:
					ProtoBuf.ProtoWriter.WriteInt32(8, writer);
					break;
				case Entities.CraftItemType.AlmandlSword:
					ProtoBuf.ProtoWriter.WriteInt32(9, writer);
					break;
				case Entities.CraftItemType.HugeMythrilAxe:
					ProtoBuf.ProtoWriter.WriteInt32(10, writer);
					break;
				case Entities.CraftItemType.CaligogSword:
					ProtoBuf.ProtoWriter.WriteInt32(11, writer);
					break;
				default:
					ProtoBuf.ProtoWriter.ThrowEnumException(writer, _);
					break;
			}
		}
	}
}
