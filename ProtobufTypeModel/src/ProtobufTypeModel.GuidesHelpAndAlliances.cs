/*
 * Converts three entity types (user guide progress, user help and alliance) to and from protobuf
 * wire format by hand, as static Write and Read pairs on a partial TypeModel. Each Write rejects
 * derived runtime types, then emits the members under fixed field numbers, each with a wire type
 * chosen from the member's .NET type. Enum values are range-checked, and nullable or string
 * members are skipped when they are null. Each Read loops over field headers until none remain,
 * creates the object on its first field, and skips unknown field numbers. A Write and its Read
 * must agree on numbers: 28–42, 43–52 and 53–58 respectively.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed partial class ProtobufTypeModel : TypeModel
{
    /// <summary>
    /// Writes a UserGuideProgress in field-number order 28 to 42, leaving out fields 33 and 41 when
    /// their nullable members have no value.
    /// </summary>
    private static void Write(Entities.UserGuideProgress value, ProtoWriter writer)
    {
        // Only the exact type is accepted; an instance of a derived class throws instead of being
        // written with just the base members.
        if (value.GetType() != typeof(Entities.UserGuideProgress))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(Entities.UserGuideProgress), value.GetType());
        }

        // Integer members go out as varints, so small values such as 0 or 1 cost a single byte
        // after the header.
        ProtoWriter.WriteFieldHeader(28, WireType.Variant, writer);
        ProtoWriter.WriteInt64(value.CurrentValue, writer);

        Entities.GuideType guideType = value.GuideType;
        ProtoWriter.WriteFieldHeader(29, WireType.Variant, writer);
        // GuideType is sent as its underlying number. Only 0 through 3 are allowed, so
        // (GuideType)5 reaches ThrowEnumException after the field 29 header has already been
        // written.
        int guideTypeNumber = (int)guideType;
        if (guideTypeNumber >= 0 && guideTypeNumber <= 3)
        {
            ProtoWriter.WriteInt32(guideTypeNumber, writer);
        }
        else
        {
            ProtoWriter.ThrowEnumException(writer, guideType);
        }

        ProtoWriter.WriteFieldHeader(30, WireType.Variant, writer);
        ProtoWriter.WriteInt32(value.Id, writer);

        ProtoWriter.WriteFieldHeader(31, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(value.IsCompleted, writer);

        ProtoWriter.WriteFieldHeader(32, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(value.IsRewardTaked, writer);

        // The header for field 33 is written only when a value is present, so a null
        // ModuleComponentType is simply absent from the stream.
        Entities.ModuleType? moduleComponentType = value.ModuleComponentType;
        if (moduleComponentType.HasValue)
        {
            Entities.ModuleType moduleType = moduleComponentType.GetValueOrDefault();
            ProtoWriter.WriteFieldHeader(33, WireType.Variant, writer);
            int moduleTypeNumber = (int)moduleType;
            // Module types are limited to 0 through 29, the same bounds the Read side checks.
            if (moduleTypeNumber >= 0 && moduleTypeNumber <= 29)
            {
                ProtoWriter.WriteInt32(moduleTypeNumber, writer);
            }
            else
            {
                ProtoWriter.ThrowEnumException(writer, moduleType);
            }
        }

        // Doubles use the Fixed64 wire type, always eight bytes regardless of magnitude.
        ProtoWriter.WriteFieldHeader(34, WireType.Fixed64, writer);
        ProtoWriter.WriteDouble(value.RewardAlloys, writer);

        ProtoWriter.WriteFieldHeader(35, WireType.Fixed64, writer);
        ProtoWriter.WriteDouble(value.RewardDarkMatter, writer);

        ProtoWriter.WriteFieldHeader(36, WireType.Fixed64, writer);
        ProtoWriter.WriteDouble(value.RewardElectronics, writer);

        ProtoWriter.WriteFieldHeader(37, WireType.Fixed64, writer);
        ProtoWriter.WriteDouble(value.RewardHelium, writer);

        // Unlike the other reward amounts, RewardImperials is an Int64 and is therefore written as
        // a varint rather than a fixed double.
        ProtoWriter.WriteFieldHeader(38, WireType.Variant, writer);
        ProtoWriter.WriteInt64(value.RewardImperials, writer);

        ProtoWriter.WriteFieldHeader(39, WireType.Fixed64, writer);
        ProtoWriter.WriteDouble(value.RewardSilver, writer);

        // BclHelpers encodes the DateTime as a nested, length-delimited message, which is why the
        // header uses the String wire type.
        ProtoWriter.WriteFieldHeader(40, WireType.String, writer);
        BclHelpers.WriteDateTime(value.TakeRewardTime, writer);

        // Field 41 is omitted when TechnologyId is null, so the reader leaves that property as it
        // was.
        int? technologyId = value.TechnologyId;
        if (technologyId.HasValue)
        {
            ProtoWriter.WriteFieldHeader(41, WireType.Variant, writer);
            ProtoWriter.WriteInt32(technologyId.GetValueOrDefault(), writer);
        }

        ProtoWriter.WriteFieldHeader(42, WireType.Variant, writer);
        ProtoWriter.WriteInt32(value.UserId, writer);
    }

    /// <summary>
    /// value may be passed in as null. A new instance is created only once the first field header
    /// is seen, and NoteObject registers it with the reader before any member is assigned.
    /// </summary>
    private static Entities.UserGuideProgress Read(Entities.UserGuideProgress value, ProtoReader reader)
    {
        int field;
        // ReadFieldHeader returns zero or less at the end of the message, which ends the loop.
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (value == null)
            {
                value = new Entities.UserGuideProgress();
                ProtoReader.NoteObject(value, reader);
            }

            switch (field)
            {
                case 28:
                    value.CurrentValue = reader.ReadInt64();
                    break;
                case 29:
                    {
                        // Numbers outside 0 through 3 throw, so an out-of-range GuideType is never
                        // stored.
                        int guideTypeNumber = reader.ReadInt32();
                        if (guideTypeNumber < 0 || guideTypeNumber > 3)
                        {
                            reader.ThrowEnumException(typeof(Entities.GuideType), guideTypeNumber);
                        }
                        value.GuideType = (Entities.GuideType)guideTypeNumber;
                        break;
                    }
                case 30:
                    value.Id = reader.ReadInt32();
                    break;
                case 31:
                    value.IsCompleted = reader.ReadBoolean();
                    break;
                case 32:
                    value.IsRewardTaked = reader.ReadBoolean();
                    break;
                case 33:
                    {
                        int moduleTypeNumber = reader.ReadInt32();
                        if (moduleTypeNumber < 0 || moduleTypeNumber > 29)
                        {
                            reader.ThrowEnumException(typeof(Entities.ModuleType), moduleTypeNumber);
                        }
                        // Assigning here gives the nullable property a value; if field 33 never
                        // appears, it keeps its prior value.
                        value.ModuleComponentType = (Entities.ModuleType)moduleTypeNumber;
                        break;
                    }
                case 34:
                    value.RewardAlloys = reader.ReadDouble();
                    break;
                case 35:
                    value.RewardDarkMatter = reader.ReadDouble();
                    break;
                case 36:
                    value.RewardElectronics = reader.ReadDouble();
                    break;
                case 37:
                    value.RewardHelium = reader.ReadDouble();
                    break;
                case 38:
                    value.RewardImperials = reader.ReadInt64();
                    break;
                case 39:
                    value.RewardSilver = reader.ReadDouble();
                    break;
                case 40:
                    value.TakeRewardTime = BclHelpers.ReadDateTime(reader);
                    break;
                case 41:
                    // The plain int read is implicitly wrapped into the nullable TechnologyId.
                    value.TechnologyId = reader.ReadInt32();
                    break;
                case 42:
                    value.UserId = reader.ReadInt32();
                    break;
                // Unknown field numbers are consumed and ignored, so a stream carrying extra
                // fields still reads.
                default:
                    reader.SkipField();
                    break;
            }
        }

        // An empty message with a null value still yields a fresh, registered instance rather than
        // null.
        if (value == null)
        {
            value = new Entities.UserGuideProgress();
            ProtoReader.NoteObject(value, reader);
        }
        return value;
    }

    /// <summary>
    /// Writes a UserHelp under fields 43 to 52. No member here is optional, so every field is
    /// written on each call.
    /// </summary>
    private static void Write(Entities.UserHelp value, ProtoWriter writer)
    {
        if (value.GetType() != typeof(Entities.UserHelp))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(Entities.UserHelp), value.GetType());
        }

        // Resource amounts are Int64 and go out as varints; field numbers follow the alphabetical
        // order of the property names.
        ProtoWriter.WriteFieldHeader(43, WireType.Variant, writer);
        ProtoWriter.WriteInt64(value.Alloys, writer);

        // Both dates, ArrivalDate here and StartDate at field 51, use the BclHelpers
        // length-delimited DateTime encoding.
        ProtoWriter.WriteFieldHeader(44, WireType.String, writer);
        BclHelpers.WriteDateTime(value.ArrivalDate, writer);

        ProtoWriter.WriteFieldHeader(45, WireType.Variant, writer);
        ProtoWriter.WriteInt64(value.DarkMatter, writer);

        ProtoWriter.WriteFieldHeader(46, WireType.Variant, writer);
        ProtoWriter.WriteInt64(value.Electronics, writer);

        ProtoWriter.WriteFieldHeader(47, WireType.Variant, writer);
        ProtoWriter.WriteInt32(value.FromUserId, writer);

        ProtoWriter.WriteFieldHeader(48, WireType.Variant, writer);
        ProtoWriter.WriteInt64(value.Helium, writer);

        ProtoWriter.WriteFieldHeader(49, WireType.Variant, writer);
        ProtoWriter.WriteInt32(value.Id, writer);

        ProtoWriter.WriteFieldHeader(50, WireType.Variant, writer);
        ProtoWriter.WriteInt64(value.Silver, writer);

        ProtoWriter.WriteFieldHeader(51, WireType.String, writer);
        BclHelpers.WriteDateTime(value.StartDate, writer);

        ProtoWriter.WriteFieldHeader(52, WireType.Variant, writer);
        ProtoWriter.WriteInt32(value.ToUserId, writer);
    }

    /// <summary>
    /// Mirrors the UserHelp Write, with the same lazy creation and NoteObject registration on the
    /// first field.
    /// </summary>
    private static Entities.UserHelp Read(Entities.UserHelp value, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (value == null)
            {
                value = new Entities.UserHelp();
                ProtoReader.NoteObject(value, reader);
            }

            switch (field)
            {
                case 43:
                    value.Alloys = reader.ReadInt64();
                    break;
                case 44:
                    value.ArrivalDate = BclHelpers.ReadDateTime(reader);
                    break;
                case 45:
                    value.DarkMatter = reader.ReadInt64();
                    break;
                case 46:
                    value.Electronics = reader.ReadInt64();
                    break;
                case 47:
                    value.FromUserId = reader.ReadInt32();
                    break;
                case 48:
                    value.Helium = reader.ReadInt64();
                    break;
                case 49:
                    value.Id = reader.ReadInt32();
                    break;
                case 50:
                    value.Silver = reader.ReadInt64();
                    break;
                case 51:
                    value.StartDate = BclHelpers.ReadDateTime(reader);
                    break;
                case 52:
                    value.ToUserId = reader.ReadInt32();
                    break;
                // Skipping here also discards a field number that belongs to another type, such as
                // 28.
                default:
                    reader.SkipField();
                    break;
            }
        }

        // An empty message yields a new default UserHelp instead of null.
        if (value == null)
        {
            value = new Entities.UserHelp();
            ProtoReader.NoteObject(value, reader);
        }
        return value;
    }

    /// <summary>
    /// Writes an Alliance under fields 53 to 58. The two string members are optional and the type
    /// enum is range-checked.
    /// </summary>
    private static void Write(Entities.Alliance value, ProtoWriter writer)
    {
        if (value.GetType() != typeof(Entities.Alliance))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(Entities.Alliance), value.GetType());
        }

        ProtoWriter.WriteFieldHeader(53, WireType.String, writer);
        BclHelpers.WriteDateTime(value.EstablishmentDate, writer);

        ProtoWriter.WriteFieldHeader(54, WireType.Variant, writer);
        ProtoWriter.WriteInt32(value.Id, writer);

        // A null Language writes nothing for field 55, so on read the property keeps its
        // constructor default.
        string language = value.Language;
        if (language != null)
        {
            ProtoWriter.WriteFieldHeader(55, WireType.String, writer);
            ProtoWriter.WriteString(language, writer);
        }

        // Name follows the same rule as Language: it is written only when non-null.
        string name = value.Name;
        if (name != null)
        {
            ProtoWriter.WriteFieldHeader(56, WireType.String, writer);
            ProtoWriter.WriteString(name, writer);
        }

        ProtoWriter.WriteFieldHeader(57, WireType.Variant, writer);
        ProtoWriter.WriteInt64(value.RatingLastWeek, writer);

        Entities.AllianceType allianceType = value.Type;
        ProtoWriter.WriteFieldHeader(58, WireType.Variant, writer);
        // AllianceType must lie in 0 through 3; any other number throws after the field 58 header
        // has been written.
        int allianceTypeNumber = (int)allianceType;
        if (allianceTypeNumber >= 0 && allianceTypeNumber <= 3)
        {
            ProtoWriter.WriteInt32(allianceTypeNumber, writer);
        }
        else
        {
            ProtoWriter.ThrowEnumException(writer, allianceType);
        }
    }

    /// <summary>
    /// Reads an Alliance, creating it on the first field header and registering it through
    /// NoteObject.
    /// </summary>
    private static Entities.Alliance Read(Entities.Alliance value, ProtoReader reader)
    {
        int field;
        while ((field = reader.ReadFieldHeader()) > 0)
        {
            if (value == null)
            {
                value = new Entities.Alliance();
                ProtoReader.NoteObject(value, reader);
            }

            switch (field)
            {
                case 53:
                    value.EstablishmentDate = BclHelpers.ReadDateTime(reader);
                    break;
                case 54:
                    value.Id = reader.ReadInt32();
                    break;
                case 55:
                    {
                        // The string is assigned only when the reader returns non-null, so an
                        // existing Language is not cleared.
                        string language = reader.ReadString();
                        if (language != null)
                        {
                            value.Language = language;
                        }
                        break;
                    }
                case 56:
                    {
                        string name = reader.ReadString();
                        if (name != null)
                        {
                            value.Name = name;
                        }
                        break;
                    }
                case 57:
                    value.RatingLastWeek = reader.ReadInt64();
                    break;
                case 58:
                    {
                        // The bounds match the Write side, so any value that can be written can
                        // also be read back.
                        int allianceTypeNumber = reader.ReadInt32();
                        if (allianceTypeNumber < 0 || allianceTypeNumber > 3)
                        {
                            reader.ThrowEnumException(typeof(Entities.AllianceType), allianceTypeNumber);
                        }
                        value.Type = (Entities.AllianceType)allianceTypeNumber;
                        break;
                    }
                default:
                    reader.SkipField();
                    break;
            }
        }

        // As in the other readers, an empty message still produces a new object.
        if (value == null)
        {
            value = new Entities.Alliance();
            ProtoReader.NoteObject(value, reader);
        }
        return value;
    }
}
