/*
 * Reads and writes protobuf wire data for User, EnumDescriptionAttribute and AllianceStatResult
 * inside ProtobufTypeModel, calling protobuf-net's ProtoReader and ProtoWriter directly. Each Read
 * loops over field headers until the reader reports the end, dispatches on the field number and
 * skips any number it does not know. Each Write first checks the exact runtime type and then emits
 * its fields in ascending number order. User uses field numbers 294 to 334,
 * EnumDescriptionAttribute uses 335 and AllianceStatResult uses 336 to 345. AllianceStatResult
 * nests Alliance, Bonus, User and dictionary-entry messages by calling the matching Write
 * overloads between sub-item tokens.
 */
using System;
using System.Collections.Generic;
using Entities;
using Entities.RequestResults;
using ProtoBuf;
using ProtoBuf.Meta;

#pragma warning disable CS1591, CS0612, CS3021, IDE1006
public sealed partial class ProtobufTypeModel : TypeModel
{
    /// <summary>
    /// Builds or fills a User from the reader. A caller-supplied obj is updated in place, so any
    /// field absent from the stream keeps its current value. When obj is null, the User is created
    /// on the first field seen, or after the loop if the message has no fields, so the method never
    /// returns null.
    /// </summary>
    private static User Read(User obj, ProtoReader reader)
    {
        // These three enum locals live outside the loop and start at each enum's zero value. Each
        // is overwritten only when its own field appears, so if a field repeats in the stream, the
        // last occurrence wins.
        BanType newBanType = default(BanType);
        Platform newPlatform = default(Platform);
        UserRole newRole = default(UserRole);
        int read;
        // ReadFieldHeader returns the next field number, or zero at the end of the message, which
        // ends the loop.
        while ((read = reader.ReadFieldHeader()) > 0) switch (read)
        {
            case 294: {
                    // NoteObject registers the new User with the reader as soon as it exists,
                    // before any field is stored in it. The same guard repeats in every case, so
                    // creation happens exactly once, on whichever field comes first.
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    // Reading an int32 into an int? means a present field always makes
                    // AffiliateUserId non-null, even when it carries 0. A null value survives only
                    // when the field is missing from the stream.
                    int? newAffiliateUserId = reader.ReadInt32();
                    obj.AffiliateUserId = newAffiliateUserId;
                    break;
                }
            case 295: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    int? newAllianceId = reader.ReadInt32();
                    obj.AllianceId = newAllianceId;
                    break;
                }
            case 296: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    double newAlloys = reader.ReadDouble();
                    obj.Alloys = newAlloys;
                    break;
                }
            case 297: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    // BclHelpers.ReadDateTime decodes protobuf-net's DateTime representation. The
                    // same helper is used for fields 297, 319, 323, 325 and 330.
                    DateTime newBanTime = ProtoBuf.BclHelpers.ReadDateTime(reader);
                    obj.BanTime = newBanTime;
                    break;
                }
            case 298: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    // The ban type arrives as a plain int32. Values 0 to 40 map one-to-one onto
                    // BanType members in order: for example, 5 gives L_3 and 10 gives P_1_1.
                    int banTypeValue = reader.ReadInt32();
                    switch (banTypeValue)
                    {
                        case 0:
                            newBanType = BanType.None;
                            break;
                        case 1:
                            newBanType = BanType.Chat;
                            break;
                        case 2:
                            newBanType = BanType.L_2_A;
                            break;
                        case 3:
                            newBanType = BanType.L_2_B;
                            break;
                        case 4:
                            newBanType = BanType.L_2_C;
                            break;
                        case 5:
                            newBanType = BanType.L_3;
                            break;
                        case 6:
                            newBanType = BanType.L_6_B;
                            break;
                        case 7:
                            newBanType = BanType.L_6_C;
                            break;
                        case 8:
                            newBanType = BanType.L_7_A;
                            break;
                        case 9:
                            newBanType = BanType.L_7_B;
                            break;
                        case 10:
                            newBanType = BanType.P_1_1;
                            break;
                        case 11:
                            newBanType = BanType.P_1_2;
                            break;
                        case 12:
                            newBanType = BanType.P_1_3;
                            break;
                        case 13:
                            newBanType = BanType.P_1_4;
                            break;
                        case 14:
                            newBanType = BanType.P_2_1;
                            break;
                        case 15:
                            newBanType = BanType.P_2_2;
                            break;
                        case 16:
                            newBanType = BanType.P_2_3;
                            break;
                        case 17:
                            newBanType = BanType.P_2_4;
                            break;
                        case 18:
                            newBanType = BanType.P_2_5;
                            break;
                        case 19:
                            newBanType = BanType.P_3_1;
                            break;
                        case 20:
                            newBanType = BanType.P_3_2;
                            break;
                        case 21:
                            newBanType = BanType.P_3_3;
                            break;
                        case 22:
                            newBanType = BanType.P_3_4;
                            break;
                        case 23:
                            newBanType = BanType.P_4_1;
                            break;
                        case 24:
                            newBanType = BanType.P_4_2;
                            break;
                        case 25:
                            newBanType = BanType.P_4_3;
                            break;
                        case 26:
                            newBanType = BanType.P_4_4;
                            break;
                        case 27:
                            newBanType = BanType.P_4_5;
                            break;
                        case 28:
                            newBanType = BanType.P_4_6;
                            break;
                        case 29:
                            newBanType = BanType.P_4_7;
                            break;
                        case 30:
                            newBanType = BanType.P_4_8;
                            break;
                        case 31:
                            newBanType = BanType.P_4_9;
                            break;
                        case 32:
                            newBanType = BanType.P_4_10;
                            break;
                        case 33:
                            newBanType = BanType.P_5_1;
                            break;
                        case 34:
                            newBanType = BanType.P_5_2;
                            break;
                        case 35:
                            newBanType = BanType.P_5_3;
                            break;
                        case 36:
                            newBanType = BanType.P_5_4;
                            break;
                        case 37:
                            newBanType = BanType.P_5_5;
                            break;
                        case 38:
                            newBanType = BanType.P_5_6;
                            break;
                        case 39:
                            newBanType = BanType.P_5_7;
                            break;
                        case 40:
                            newBanType = BanType.P_5_8;
                            break;
                        default:
                            // An out-of-range value such as 41 or -1 goes to ThrowEnumException,
                            // which throws instead of storing an undefined BanType on obj.
                            reader.ThrowEnumException(typeof(BanType), banTypeValue);
                            break;
                    }
                    BanType newBanType1 = newBanType;
                    obj.BanType = newBanType1;
                    break;
                }
            case 299: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    float newCoordX = reader.ReadSingle();
                    // CoordX and CoordY are non-nullable floats, unlike the Dest and Init pairs
                    // below, so on a reused obj a missing field keeps the previous coordinate.
                    obj.CoordX = newCoordX;
                    break;
                }
            case 300: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    float newCoordY = reader.ReadSingle();
                    obj.CoordY = newCoordY;
                    break;
                }
            case 301: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    double newDarkMatter = reader.ReadDouble();
                    obj.DarkMatter = newDarkMatter;
                    break;
                }
            case 302: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    // DestCoordX/Y (302, 303) and InitCoordX/Y (311, 312) are float? properties.
                    // Any present field makes them non-null, because the read itself never yields
                    // null.
                    float? newDestCoordX = reader.ReadSingle();
                    obj.DestCoordX = newDestCoordX;
                    break;
                }
            case 303: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    float? newDestCoordY = reader.ReadSingle();
                    obj.DestCoordY = newDestCoordY;
                    break;
                }
            case 304: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    string newDeviceId = reader.ReadString();
                    // The null check means DeviceId is only ever assigned a non-null string, so an
                    // existing value is never replaced by null. The same guard covers every string
                    // field in this method.
                    if ((object) newDeviceId != null) obj.DeviceId = newDeviceId;
                    break;
                }
            case 305: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    double newElectronics = reader.ReadDouble();
                    obj.Electronics = newElectronics;
                    break;
                }
            case 306: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    string newEmail = reader.ReadString();
                    if ((object) newEmail != null) obj.Email = newEmail;
                    break;
                }
            case 307: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    int newGalaxyId = reader.ReadInt32();
                    obj.GalaxyId = newGalaxyId;
                    break;
                }
            case 308: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    double newHelium = reader.ReadDouble();
                    obj.Helium = newHelium;
                    break;
                }
            case 309: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    // Id is field 309 and is handled like any other field. Nothing here requires
                    // it to arrive first, so it may be set after other properties on obj.
                    int newId = reader.ReadInt32();
                    obj.Id = newId;
                    break;
                }
            case 310: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    // Imperials and the four ratings (326 to 329) are read as int64, so values
                    // beyond the int32 range are kept whole.
                    long newImperials = reader.ReadInt64();
                    obj.Imperials = newImperials;
                    break;
                }
            case 311: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    float? newInitCoordX = reader.ReadSingle();
                    obj.InitCoordX = newInitCoordX;
                    break;
                }
            case 312: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    float? newInitCoordY = reader.ReadSingle();
                    obj.InitCoordY = newInitCoordY;
                    break;
                }
            case 313: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    // Flags 313 to 317 are plain bool. When the field is missing, a reused obj
                    // that already has the flag set keeps true.
                    bool newIsAllianceFounder = reader.ReadBoolean();
                    obj.IsAllianceFounder = newIsAllianceFounder;
                    break;
                }
            case 314: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    bool newIsDeleted = reader.ReadBoolean();
                    obj.IsDeleted = newIsDeleted;
                    break;
                }
            case 315: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    bool newIsEmailApproved = reader.ReadBoolean();
                    obj.IsEmailApproved = newIsEmailApproved;
                    break;
                }
            case 316: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    bool newIsInBattle = reader.ReadBoolean();
                    obj.IsInBattle = newIsInBattle;
                    break;
                }
            case 317: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    bool newIsTutorialDone = reader.ReadBoolean();
                    obj.IsTutorialDone = newIsTutorialDone;
                    break;
                }
            case 318: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    string newLanguage = reader.ReadString();
                    if ((object) newLanguage != null) obj.Language = newLanguage;
                    break;
                }
            case 319: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    DateTime newLastLoginDate = ProtoBuf.BclHelpers.ReadDateTime(reader);
                    obj.LastLoginDate = newLastLoginDate;
                    break;
                }
            case 320: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    string newName = reader.ReadString();
                    if ((object) newName != null) obj.Name = newName;
                    break;
                }
            case 321: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    string newPassword = reader.ReadString();
                    if ((object) newPassword != null) obj.Password = newPassword;
                    break;
                }
            case 322: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    string newPasswordSalt = reader.ReadString();
                    if ((object) newPasswordSalt != null) obj.PasswordSalt = newPasswordSalt;
                    break;
                }
            case 323: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    DateTime newPirateProtectionEndDate = ProtoBuf.BclHelpers.ReadDateTime(reader);
                    obj.PirateProtectionEndDate = newPirateProtectionEndDate;
                    break;
                }
            case 324: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    // Platform values 0 to 6 map in order from Other to Mac: for example, 2 gives
                    // Android. Any other value throws through ThrowEnumException.
                    int platformValue = reader.ReadInt32();
                    switch (platformValue)
                    {
                        case 0:
                            newPlatform = Platform.Other;
                            break;
                        case 1:
                            newPlatform = Platform.Windows;
                            break;
                        case 2:
                            newPlatform = Platform.Android;
                            break;
                        case 3:
                            newPlatform = Platform.iOS;
                            break;
                        case 4:
                            newPlatform = Platform.PC;
                            break;
                        case 5:
                            newPlatform = Platform.WebGL;
                            break;
                        case 6:
                            newPlatform = Platform.Mac;
                            break;
                        default:
                            reader.ThrowEnumException(typeof(Platform), platformValue);
                            break;
                    }
                    Platform newPlatform1 = newPlatform;
                    obj.Platform = newPlatform1;
                    break;
                }
            case 325: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    DateTime newProtectionEndDate = ProtoBuf.BclHelpers.ReadDateTime(reader);
                    obj.ProtectionEndDate = newProtectionEndDate;
                    break;
                }
            case 326: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    long newRatingLastWeek = reader.ReadInt64();
                    obj.RatingLastWeek = newRatingLastWeek;
                    break;
                }
            case 327: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    long newRatingOverall = reader.ReadInt64();
                    obj.RatingOverall = newRatingOverall;
                    break;
                }
            case 328: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    long newRatingPVE = reader.ReadInt64();
                    obj.RatingPVE = newRatingPVE;
                    break;
                }
            case 329: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    long newRatingPVP = reader.ReadInt64();
                    obj.RatingPVP = newRatingPVP;
                    break;
                }
            case 330: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    DateTime newRegistrationDate = ProtoBuf.BclHelpers.ReadDateTime(reader);
                    obj.RegistrationDate = newRegistrationDate;
                    break;
                }
            case 331: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    string newRestoreCode = reader.ReadString();
                    if ((object) newRestoreCode != null) obj.RestoreCode = newRestoreCode;
                    break;
                }
            case 332: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    // UserRole values 0 to 4 follow the same rule. Anything else throws rather
                    // than default to User.
                    int roleValue = reader.ReadInt32();
                    switch (roleValue)
                    {
                        case 0:
                            // 0 maps to UserRole.User, the same zero value the newRole local
                            // starts with before any field is read.
                            newRole = UserRole.User;
                            break;
                        case 1:
                            newRole = UserRole.Tester;
                            break;
                        case 2:
                            newRole = UserRole.Admin;
                            break;
                        case 3:
                            newRole = UserRole.Moderator;
                            break;
                        case 4:
                            newRole = UserRole.Pirate;
                            break;
                        default:
                            reader.ThrowEnumException(typeof(UserRole), roleValue);
                            break;
                    }
                    UserRole newRole1 = newRole;
                    obj.Role = newRole1;
                    break;
                }
            case 333: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    double newSilver = reader.ReadDouble();
                    obj.Silver = newSilver;
                    break;
                }
            case 334: {
                    if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                    // StarId, like AllianceId and AffiliateUserId, is an int? filled by ReadInt32,
                    // so it becomes non-null whenever field 334 is present, including when the
                    // field carries 0.
                    int? newStarId = reader.ReadInt32();
                    obj.StarId = newStarId;
                    break;
                }
            default:
                // An unknown field number still forces the User to be created. SkipField then
                // consumes the field's payload according to its wire type, so the next header read
                // starts at the right place.
                if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
                reader.SkipField();
                break;
        }
        // Reached with a null obj only when the stream had no fields at all. Creating the User
        // here means an empty message still produces a registered, non-null instance.
        if (obj == null) ProtoReader.NoteObject(obj = new User(), reader);
        return obj;
    }

    /// <summary>
    /// Writes one optional string field, 335. A null Description writes nothing, so the message
    /// body can be empty.
    /// </summary>
    private static void Write(EnumDescriptionAttribute obj, ProtoWriter writer)
    {
        // Only the exact type is accepted. An instance of a subclass makes ThrowUnexpectedSubtype
        // throw, rather than having only the base members written.
        if (obj.GetType() != typeof(EnumDescriptionAttribute)) ThrowUnexpectedSubtype(typeof(EnumDescriptionAttribute), obj.GetType()); // throws
        string description = obj.Description;
        if ((object) description != null)
        {
            ProtoWriter.WriteFieldHeader(335, WireType.String, writer);
            ProtoWriter.WriteString(description, writer);
        }
    }

    /// <summary>
    /// Unlike the User reader, this one never constructs an EnumDescriptionAttribute, so the caller
    /// must supply obj. With a null obj it throws on the first field, or after the loop if the
    /// message is empty.
    /// </summary>
    private static EnumDescriptionAttribute Read(EnumDescriptionAttribute obj, ProtoReader reader)
    {
        int read;
        while ((read = reader.ReadFieldHeader()) > 0) switch (read)
        {
            case 335: {
                    // The instance check runs before ReadString, so with a null obj the
                    // description payload is never consumed.
                    if (obj == null) ThrowCannotCreateInstance(typeof(EnumDescriptionAttribute)); // throws
                    string newDescription = reader.ReadString();
                    if ((object) newDescription != null) obj.Description = newDescription;
                    break;
                }
            default:
                if (obj == null) ThrowCannotCreateInstance(typeof(EnumDescriptionAttribute)); // throws
                reader.SkipField();
                break;
        }
        if (obj == null) ThrowCannotCreateInstance(typeof(EnumDescriptionAttribute)); // throws
        return obj;
    }

    /// <summary>
    /// Writes fields 336 to 345 in ascending order. Reference-typed members are skipped when null,
    /// while the five numeric members are always written. For example, a zero MembersCurrent still
    /// costs a two-byte header, since (340 &lt;&lt; 3) | 0 = 2720, plus a one-byte varint.
    /// </summary>
    private static void Write(AllianceStatResult obj, ProtoWriter writer)
    {
        if (obj.GetType() != typeof(AllianceStatResult)) ThrowUnexpectedSubtype(typeof(AllianceStatResult), obj.GetType()); // throws
        Alliance allianceValue = obj.Alliance;
        if (allianceValue != null)
        {
            // StartSubItem opens a length-delimited region and EndSubItem closes it with the token
            // it returned. Each opened sub-item must be closed before the next field header is
            // written, or the nesting goes wrong.
            ProtoWriter.WriteFieldHeader(336, WireType.String, writer);
            SubItemToken allianceToken = ProtoWriter.StartSubItem(allianceValue, writer);
            Write(allianceValue, writer);
            ProtoWriter.EndSubItem(allianceToken, writer);
        }
        List<Bonus> bonusesValues = obj.Bonuses;
        if (bonusesValues != null)
        {
            List<Bonus> bonusesList = bonusesValues;
            foreach (Bonus _item in bonusesList)
            {
                // Each Bonus is written as a separate field-337 occurrence with its own header, so
                // list order becomes stream order and an empty list writes nothing.
                ProtoWriter.WriteFieldHeader(337, WireType.String, writer);
                SubItemToken bonusesToken = ProtoWriter.StartSubItem(_item, writer);
                Write(_item, writer);
                ProtoWriter.EndSubItem(bonusesToken, writer);
            }
        }
        List<float> bonusValuesValues = obj.BonusValues;
        if (bonusValuesValues != null)
        {
            List<float> bonusValuesList = bonusValuesValues;
            foreach (float _item in bonusValuesList)
            {
                // BonusValues are not packed: each float gets its own Fixed32 header and four
                // value bytes. For example, three values take 3 × (2 + 4) = 18 bytes, because the
                // header (338 << 3) | 5 = 2709 needs two varint bytes.
                ProtoWriter.WriteFieldHeader(338, WireType.Fixed32, writer);
                ProtoWriter.WriteSingle(_item, writer);
            }
        }
        Dictionary<int, bool> isUserOnlineValues = obj.IsUserOnline;
        if (isUserOnlineValues != null)
        {
            Dictionary<int, bool> isUserOnlineMap = isUserOnlineValues;
            foreach (var _item in isUserOnlineMap)
            {
                // Each dictionary entry becomes one field-339 sub-message, written in the
                // dictionary's enumeration order. Write resolves to the KeyValuePair<int, bool>
                // overload.
                ProtoWriter.WriteFieldHeader(339, WireType.String, writer);
                // StartSubItem receives null rather than the pair, so no instance is tied to this
                // sub-item.
                SubItemToken isUserOnlineToken = ProtoWriter.StartSubItem(null, writer);
                Write(_item, writer);
                ProtoWriter.EndSubItem(isUserOnlineToken, writer);
            }
        }
        int membersCurrentValue = obj.MembersCurrent;
        // This scalar is written even when it equals zero, unlike the optional string and
        // sub-message fields above.
        ProtoWriter.WriteFieldHeader(340, WireType.Variant, writer);
        ProtoWriter.WriteInt32(membersCurrentValue, writer);
        // MembersMax and OverallRating are int64 varints, while MembersCurrent, PositionInRating
        // and StarSystem are int32. A negative int32 written as a varint is sign-extended and
        // takes ten bytes.
        long membersMaxValue = obj.MembersMax;
        ProtoWriter.WriteFieldHeader(341, WireType.Variant, writer);
        ProtoWriter.WriteInt64(membersMaxValue, writer);
        long overallRatingValue = obj.OverallRating;
        ProtoWriter.WriteFieldHeader(342, WireType.Variant, writer);
        ProtoWriter.WriteInt64(overallRatingValue, writer);
        int positionInRatingValue = obj.PositionInRating;
        ProtoWriter.WriteFieldHeader(343, WireType.Variant, writer);
        ProtoWriter.WriteInt32(positionInRatingValue, writer);
        int starSystemValue = obj.StarSystem;
        ProtoWriter.WriteFieldHeader(344, WireType.Variant, writer);
        ProtoWriter.WriteInt32(starSystemValue, writer);
        List<User> usersValues = obj.Users;
        if (usersValues != null)
        {
            List<User> usersList = usersValues;
            foreach (User _item in usersList)
            {
                // Users come last, as repeated field-345 sub-messages, each using the same start,
                // write and end sequence as Alliance and Bonuses.
                ProtoWriter.WriteFieldHeader(345, WireType.String, writer);
                SubItemToken usersToken = ProtoWriter.StartSubItem(_item, writer);
                Write(_item, writer);
                ProtoWriter.EndSubItem(usersToken, writer);
            }
        }
    }
}
#pragma warning restore CS1591, CS0612, CS3021, IDE1006
