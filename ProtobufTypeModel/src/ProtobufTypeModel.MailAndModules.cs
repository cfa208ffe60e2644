/*
 * Serializes Mail and Module objects to the protobuf wire format and back, using protobuf-net's
 * ProtoWriter and ProtoReader primitives directly. Each Write method emits a fixed set of field
 * numbers: 151 to 164 for Mail and 165 to 174 for Module. The matching Read method switches on
 * those same numbers, so each Write and its Read must be changed together. Enum members are
 * translated to and from explicit integers on both sides, and any member or integer outside the
 * mapped set throws. Read builds its result lazily and merges into any instance passed in.
 */
using Entities;
using ProtoBuf;
using ProtoBuf.Meta;
using SharedLib;
using System;
using System.Collections.Generic;

public sealed partial class ProtobufTypeModel : TypeModel
{
    #region Write methods

    /// <summary>
    /// Emits the fields of a Mail in ascending field-number order. Nullable ints and strings are
    /// skipped when they hold no value, so the reader sees them as absent. Every value-type member
    /// is written even when it is zero, false or default, provided no earlier step has thrown.
    /// </summary>
    private static void Write(Mail value, ProtoWriter dest)
    {
        Type type = value.GetType();
        Type expected = typeof(Mail);
        // Type objects are compared by reference, so an instance of any subclass of Mail throws
        // here before a single byte is written. Because GetType is called on it, value must not be
        // null.
        if ((object)type != (object)expected) TypeModel.ThrowUnexpectedSubtype(expected, type);
        // num is reused for both nullable ids, AllianceId here and SenderId further down.
        int? num;
        num = value.AllianceId;
        // Only a present AllianceId is written; a null leaves field 151 out entirely. For example,
        // field 151 with wire type Variant gives the tag (151 << 3) | 0 = 1208, which takes two
        // varint bytes, 0xB8 0x09.
        if (num != null)
        {
            int allianceId = num.GetValueOrDefault();
            ProtoWriter.WriteFieldHeader(151, WireType.Variant, dest);
            ProtoWriter.WriteInt32((int)allianceId, dest);
        }
        string content = value.Content;
        // A null Content omits field 152, but an empty string is still written, as a header plus a
        // zero length.
        if (content != null)
        {
            ProtoWriter.WriteFieldHeader(152, WireType.String, dest);
            ProtoWriter.WriteString(content, dest);
        }
        // Id and the other non-nullable members are written without a presence check, so even an
        // Id of 0 costs its two-byte header and one value byte.
        int id = value.Id;
        ProtoWriter.WriteFieldHeader(153, WireType.Variant, dest);
        ProtoWriter.WriteInt32((int)id, dest);
        // The three flags are always written, each as a single varint byte of 0 for false or 1 for
        // true.
        bool isAllianceOfferAccepted = value.IsAllianceOfferAccepted;
        ProtoWriter.WriteFieldHeader(154, WireType.Variant, dest);
        ProtoWriter.WriteBoolean((bool)isAllianceOfferAccepted, dest);
        bool isDeleted = value.IsDeleted;
        ProtoWriter.WriteFieldHeader(155, WireType.Variant, dest);
        ProtoWriter.WriteBoolean((bool)isDeleted, dest);
        bool isViewed = value.IsViewed;
        ProtoWriter.WriteFieldHeader(156, WireType.Variant, dest);
        ProtoWriter.WriteBoolean((bool)isViewed, dest);
        int receiverId = value.ReceiverId;
        ProtoWriter.WriteFieldHeader(157, WireType.Variant, dest);
        ProtoWriter.WriteInt32((int)receiverId, dest);
        // The DateTime header uses WireType.String because BclHelpers.WriteDateTime writes a
        // length-delimited value, not a plain varint. The tag here is (158 << 3) | 2 = 1266.
        // Read(Mail, ProtoReader) must decode field 158 with BclHelpers.ReadDateTime to match.
        DateTime sendDate = value.SendDate;
        ProtoWriter.WriteFieldHeader(158, WireType.String, dest);
        BclHelpers.WriteDateTime((DateTime)sendDate, dest);
        // A null SenderId omits field 159, in the same way that a null AllianceId omits 151.
        num = value.SenderId;
        if (num != null)
        {
            int senderId = num.GetValueOrDefault();
            ProtoWriter.WriteFieldHeader(159, WireType.Variant, dest);
            ProtoWriter.WriteInt32((int)senderId, dest);
        }
        string senderName = value.SenderName;
        if (senderName != null)
        {
            ProtoWriter.WriteFieldHeader(160, WireType.String, dest);
            ProtoWriter.WriteString(senderName, dest);
        }
        // The header for 161 is written before the switch. An unmapped SenderType therefore throws
        // through ThrowEnumException only after part of the message is already in dest. An
        // unmapped value includes an integer cast to the enum that matches none of the four cases.
        MailSenderType senderType = value.SenderType;
        ProtoWriter.WriteFieldHeader(161, WireType.Variant, dest);
        switch (senderType)
        {
            case MailSenderType.SpaceStationCrew:
                ProtoWriter.WriteInt32((int)0, dest);
                break;
            case MailSenderType.TheEmpire:
                ProtoWriter.WriteInt32((int)1, dest);
                break;
            case MailSenderType.Alliance:
                ProtoWriter.WriteInt32((int)2, dest);
                break;
            case MailSenderType.SpaceStationOwner:
                ProtoWriter.WriteInt32((int)3, dest);
                break;
            default:
                ProtoWriter.ThrowEnumException(dest, senderType);
                break;
        }
        // SubjectType maps to the wire numbers 0 to 12 in the order of these cases. Adding a
        // member needs a case here and a matching case for field 162 in Read(Mail, ProtoReader).
        // Keeping the existing numbers unchanged lets messages written earlier still decode.
        MailSubjectType subjectType = value.SubjectType;
        ProtoWriter.WriteFieldHeader(162, WireType.Variant, dest);
        switch (subjectType)
        {
            case MailSubjectType.Default:
                ProtoWriter.WriteInt32((int)0, dest);
                break;
            case MailSubjectType.BattleResult:
                ProtoWriter.WriteInt32((int)1, dest);
                break;
            case MailSubjectType.BuyImperials:
                ProtoWriter.WriteInt32((int)2, dest);
                break;
            case MailSubjectType.CommanderWeeklyRatingsCompetitionResult:
                ProtoWriter.WriteInt32((int)3, dest);
                break;
            case MailSubjectType.CommanderOverallRatingsCompetitionResult:
                ProtoWriter.WriteInt32((int)4, dest);
                break;
            case MailSubjectType.AllianceWeeklyRatingsCompetitionResult:
                ProtoWriter.WriteInt32((int)5, dest);
                break;
            case MailSubjectType.AllianceOverallRatingsCompetitionResult:
                ProtoWriter.WriteInt32((int)6, dest);
                break;
            case MailSubjectType.PackagePurchase:
                ProtoWriter.WriteInt32((int)7, dest);
                break;
            case MailSubjectType.WelcomeToAlliance:
                ProtoWriter.WriteInt32((int)8, dest);
                break;
            case MailSubjectType.NewMember:
                ProtoWriter.WriteInt32((int)9, dest);
                break;
            case MailSubjectType.InvitationRejected:
                ProtoWriter.WriteInt32((int)10, dest);
                break;
            case MailSubjectType.ApplicationRejected:
                ProtoWriter.WriteInt32((int)11, dest);
                break;
            case MailSubjectType.NoPlacesInAlliance:
                ProtoWriter.WriteInt32((int)12, dest);
                break;
            default:
                ProtoWriter.ThrowEnumException(dest, subjectType);
                break;
        }
        // A null Topic omits field 163; an empty Topic is written.
        string topic = value.Topic;
        if (topic != null)
        {
            ProtoWriter.WriteFieldHeader(163, WireType.String, dest);
            ProtoWriter.WriteString(topic, dest);
        }
        MailType mailType = value.Type;
        ProtoWriter.WriteFieldHeader(164, WireType.Variant, dest);
        // Info is sent as 0 and AllianceJoinOffer as 1; any other value throws as above.
        switch (mailType)
        {
            case MailType.Info:
                ProtoWriter.WriteInt32((int)0, dest);
                break;
            case MailType.AllianceJoinOffer:
                ProtoWriter.WriteInt32((int)1, dest);
                break;
            default:
                ProtoWriter.ThrowEnumException(dest, mailType);
                break;
        }
    }

    /// <summary>
    /// Writes all ten Module fields, 165 to 174. Every property written is a value type with no
    /// presence check, so each of these fields appears in every message this method completes.
    /// </summary>
    private static void Write(Module value, ProtoWriter dest)
    {
        Type type = value.GetType();
        Type expected = typeof(Module);
        // Only an exact Module passes; a subclass instance throws before anything is written, and
        // a null value fails on GetType.
        if ((object)type != (object)expected) TypeModel.ThrowUnexpectedSubtype(expected, type);
        // Both construction dates use the same length-delimited DateTime encoding as SendDate in
        // Write(Mail, ProtoWriter). Nothing here checks that the start date comes before the end
        // date.
        DateTime constructionEndDate = value.ConstructionEndDate;
        ProtoWriter.WriteFieldHeader(165, WireType.String, dest);
        BclHelpers.WriteDateTime((DateTime)constructionEndDate, dest);
        DateTime constructionStartDate = value.ConstructionStartDate;
        ProtoWriter.WriteFieldHeader(166, WireType.String, dest);
        BclHelpers.WriteDateTime((DateTime)constructionStartDate, dest);
        // CoordX, CoordY, Id and Level go through WriteInt32, which does not zigzag-encode. A
        // negative value such as CoordX = -1 therefore takes ten varint bytes, while 0 to 127 take
        // one.
        int coordX = value.CoordX;
        ProtoWriter.WriteFieldHeader(167, WireType.Variant, dest);
        ProtoWriter.WriteInt32((int)coordX, dest);
        int coordY = value.CoordY;
        ProtoWriter.WriteFieldHeader(168, WireType.Variant, dest);
        ProtoWriter.WriteInt32((int)coordY, dest);
        int id = value.Id;
        ProtoWriter.WriteFieldHeader(169, WireType.Variant, dest);
        ProtoWriter.WriteInt32((int)id, dest);
        bool isUnderConstruction = value.IsUnderConstruction;
        ProtoWriter.WriteFieldHeader(170, WireType.Variant, dest);
        ProtoWriter.WriteBoolean((bool)isUnderConstruction, dest);
        int level = value.Level;
        ProtoWriter.WriteFieldHeader(171, WireType.Variant, dest);
        ProtoWriter.WriteInt32((int)level, dest);
        ModuleRotation rotation = value.Rotation;
        ProtoWriter.WriteFieldHeader(172, WireType.Variant, dest);
        // Rotation is written as its angle in degrees, not as an ordinal. Deg270 goes out as the
        // varint 270, which takes two bytes, 0x8E 0x02. Read(Module, ProtoReader) accepts only 0,
        // 90, 180 and 270 for field 172, so changing these numbers here alone would make every
        // rotated module fail to read back.
        switch (rotation)
        {
            case ModuleRotation.Deg0:
                ProtoWriter.WriteInt32((int)0, dest);
                break;
            case ModuleRotation.Deg90:
                ProtoWriter.WriteInt32((int)90, dest);
                break;
            case ModuleRotation.Deg180:
                ProtoWriter.WriteInt32((int)180, dest);
                break;
            case ModuleRotation.Deg270:
                ProtoWriter.WriteInt32((int)270, dest);
                break;
            default:
                ProtoWriter.ThrowEnumException(dest, rotation);
                break;
        }
        ModuleType moduleType = value.Type;
        ProtoWriter.WriteFieldHeader(173, WireType.Variant, dest);
        // ModuleType maps to 0 through 29 in the order of these cases. Any value outside the
        // thirty cases throws after the header for 173 has been written.
        switch (moduleType)
        {
            case ModuleType.SpaceStation:
                ProtoWriter.WriteInt32((int)0, dest);
                break;
            case ModuleType.ConnectionChamberCross:
                ProtoWriter.WriteInt32((int)1, dest);
                break;
            case ModuleType.ConnectionChamberTShape:
                ProtoWriter.WriteInt32((int)2, dest);
                break;
            case ModuleType.ConnectionChamberTube:
                ProtoWriter.WriteInt32((int)3, dest);
                break;
            case ModuleType.SilverDepository:
                ProtoWriter.WriteInt32((int)4, dest);
                break;
            case ModuleType.AlloysWarehouse:
                ProtoWriter.WriteInt32((int)5, dest);
                break;
            case ModuleType.ElectronicsWarehouse:
                ProtoWriter.WriteInt32((int)6, dest);
                break;
            case ModuleType.HeliumReservoir:
                ProtoWriter.WriteInt32((int)7, dest);
                break;
            case ModuleType.SilverMinerDrone:
                ProtoWriter.WriteInt32((int)8, dest);
                break;
            case ModuleType.AlloyWorks:
                ProtoWriter.WriteInt32((int)9, dest);
                break;
            case ModuleType.ElectronicsFactory:
                ProtoWriter.WriteInt32((int)10, dest);
                break;
            case ModuleType.HeliumExtractor:
                ProtoWriter.WriteInt32((int)11, dest);
                break;
            case ModuleType.Spaceshipyard:
                ProtoWriter.WriteInt32((int)12, dest);
                break;
            case ModuleType.SpaceshipsDock:
                ProtoWriter.WriteInt32((int)13, dest);
                break;
            case ModuleType.ModulesWorkshop:
                ProtoWriter.WriteInt32((int)14, dest);
                break;
            case ModuleType.SpaceshipsWorkshop:
                ProtoWriter.WriteInt32((int)15, dest);
                break;
            case ModuleType.LaserArmament:
                ProtoWriter.WriteInt32((int)16, dest);
                break;
            case ModuleType.BlasterArmament:
                ProtoWriter.WriteInt32((int)17, dest);
                break;
            case ModuleType.GunArmament:
                ProtoWriter.WriteInt32((int)18, dest);
                break;
            case ModuleType.MissilesLauncher:
                ProtoWriter.WriteInt32((int)19, dest);
                break;
            case ModuleType.EnergyShield:
                ProtoWriter.WriteInt32((int)20, dest);
                break;
            case ModuleType.ThermalShield:
                ProtoWriter.WriteInt32((int)21, dest);
                break;
            case ModuleType.HeavyArmour:
                ProtoWriter.WriteInt32((int)22, dest);
                break;
            case ModuleType.AntiMissileSystem:
                ProtoWriter.WriteInt32((int)23, dest);
                break;
            case ModuleType.ScienceLab:
                ProtoWriter.WriteInt32((int)24, dest);
                break;
            case ModuleType.EspionageBureau:
                ProtoWriter.WriteInt32((int)25, dest);
                break;
            case ModuleType.TradeCenter:
                ProtoWriter.WriteInt32((int)26, dest);
                break;
            case ModuleType.Embassy:
                ProtoWriter.WriteInt32((int)27, dest);
                break;
            case ModuleType.Congress:
                ProtoWriter.WriteInt32((int)28, dest);
                break;
            case ModuleType.InterstellarPropagandaEmmiter:
                ProtoWriter.WriteInt32((int)29, dest);
                break;
            default:
                ProtoWriter.ThrowEnumException(dest, moduleType);
                break;
        }
        // UserId, field 174, is the last field written, and no end marker follows it.
        int userId = value.UserId;
        ProtoWriter.WriteFieldHeader(174, WireType.Variant, dest);
        ProtoWriter.WriteInt32((int)userId, dest);
    }

    #endregion
    #region Read methods

    /// <summary>
    /// Reads field headers until ReadFieldHeader returns zero or less, assigning each known field
    /// as it arrives. Fields may come in any order. If a field is repeated, the later value
    /// overwrites the earlier one. When value is non-null it is updated in place, so properties
    /// whose fields are absent from the stream keep their current values.
    /// </summary>
    private static Mail Read(Mail value, ProtoReader source)
    {
        int num;
        while (((num = source.ReadFieldHeader()) > 0))
        {
            // enumValue and text are scratch locals shared by every case that needs an enum number
            // or a string.
            int enumValue;
            string text;
            switch (num)
            {
                case 151:
                    // Each case creates the Mail on first use and registers it with the reader
                    // through NoteObject before assigning anything. This makes the instance exist
                    // whichever field arrives first.
                    if (value == null) ProtoReader.NoteObject(value = new Mail(), source);
                    // Assigning the int to the nullable AllianceId always gives it a value, so a
                    // transmitted 0 reads back as 0, not null. A null result comes only when field
                    // 151 is absent and the property was already null.
                    value.AllianceId = source.ReadInt32();
                    continue;
                case 152:
                    if (value == null) ProtoReader.NoteObject(value = new Mail(), source);
                    // A null from ReadString leaves Content as it was instead of clearing it; an
                    // empty string does replace it.
                    text = source.ReadString();
                    if (text != null) value.Content = text;
                    continue;
                case 153:
                    if (value == null) ProtoReader.NoteObject(value = new Mail(), source);
                    value.Id = source.ReadInt32();
                    continue;
                case 154:
                    if (value == null) ProtoReader.NoteObject(value = new Mail(), source);
                    value.IsAllianceOfferAccepted = source.ReadBoolean();
                    continue;
                case 155:
                    if (value == null) ProtoReader.NoteObject(value = new Mail(), source);
                    value.IsDeleted = source.ReadBoolean();
                    continue;
                case 156:
                    if (value == null) ProtoReader.NoteObject(value = new Mail(), source);
                    value.IsViewed = source.ReadBoolean();
                    continue;
                case 157:
                    if (value == null) ProtoReader.NoteObject(value = new Mail(), source);
                    value.ReceiverId = source.ReadInt32();
                    continue;
                case 158:
                    if (value == null) ProtoReader.NoteObject(value = new Mail(), source);
                    // Field 158 pairs with the BclHelpers.WriteDateTime call in Write(Mail,
                    // ProtoWriter), so both sides must use the same DateTime encoding.
                    value.SendDate = BclHelpers.ReadDateTime(source);
                    continue;
                case 159:
                    if (value == null) ProtoReader.NoteObject(value = new Mail(), source);
                    // As with AllianceId, any SenderId that arrives, including 0, makes the
                    // nullable property non-null.
                    value.SenderId = source.ReadInt32();
                    continue;
                case 160:
                    if (value == null) ProtoReader.NoteObject(value = new Mail(), source);
                    text = source.ReadString();
                    if (text != null) value.SenderName = text;
                    continue;
                case 161:
                    if (value == null) ProtoReader.NoteObject(value = new Mail(), source);
                    // The integer is checked against the four numbers that Write(Mail,
                    // ProtoWriter) produces for SenderType. For example, 2 becomes Alliance, while
                    // 4 or -1 throws through ThrowEnumException.
                    enumValue = source.ReadInt32();
                    switch (enumValue)
                    {
                        case 0:
                            value.SenderType = MailSenderType.SpaceStationCrew;
                            break;
                        case 1:
                            value.SenderType = MailSenderType.TheEmpire;
                            break;
                        case 2:
                            value.SenderType = MailSenderType.Alliance;
                            break;
                        case 3:
                            value.SenderType = MailSenderType.SpaceStationOwner;
                            break;
                        default:
                            source.ThrowEnumException(typeof(MailSenderType), enumValue);
                            break;
                    }
                    continue;
                case 162:
                    if (value == null) ProtoReader.NoteObject(value = new Mail(), source);
                    // Only 0 to 12 are accepted for SubjectType, mirroring the writer's cases
                    // exactly; 13 or any negative number throws.
                    enumValue = source.ReadInt32();
                    switch (enumValue)
                    {
                        case 0:
                            value.SubjectType = MailSubjectType.Default;
                            break;
                        case 1:
                            value.SubjectType = MailSubjectType.BattleResult;
                            break;
                        case 2:
                            value.SubjectType = MailSubjectType.BuyImperials;
                            break;
                        case 3:
                            value.SubjectType = MailSubjectType.CommanderWeeklyRatingsCompetitionResult;
                            break;
                        case 4:
                            value.SubjectType = MailSubjectType.CommanderOverallRatingsCompetitionResult;
                            break;
                        case 5:
                            value.SubjectType = MailSubjectType.AllianceWeeklyRatingsCompetitionResult;
                            break;
                        case 6:
                            value.SubjectType = MailSubjectType.AllianceOverallRatingsCompetitionResult;
                            break;
                        case 7:
                            value.SubjectType = MailSubjectType.PackagePurchase;
                            break;
                        case 8:
                            value.SubjectType = MailSubjectType.WelcomeToAlliance;
                            break;
                        case 9:
                            value.SubjectType = MailSubjectType.NewMember;
                            break;
                        case 10:
                            value.SubjectType = MailSubjectType.InvitationRejected;
                            break;
                        case 11:
                            value.SubjectType = MailSubjectType.ApplicationRejected;
                            break;
                        case 12:
                            value.SubjectType = MailSubjectType.NoPlacesInAlliance;
                            break;
                        default:
                            source.ThrowEnumException(typeof(MailSubjectType), enumValue);
                            break;
                    }
                    continue;
                case 163:
                    if (value == null) ProtoReader.NoteObject(value = new Mail(), source);
                    // A null from ReadString keeps the current Topic rather than overwriting it.
                    text = source.ReadString();
                    if (text != null) value.Topic = text;
                    continue;
                case 164:
                    if (value == null) ProtoReader.NoteObject(value = new Mail(), source);
                    // Only 0 for Info and 1 for AllianceJoinOffer are valid here; any other number
                    // throws.
                    enumValue = source.ReadInt32();
                    switch (enumValue)
                    {
                        case 0:
                            value.Type = MailType.Info;
                            break;
                        case 1:
                            value.Type = MailType.AllianceJoinOffer;
                            break;
                        default:
                            source.ThrowEnumException(typeof(MailType), enumValue);
                            break;
                    }
                    continue;
                default:
                    // An unrecognized field number still creates the Mail. SkipField then steps
                    // over the field's value according to its wire type, so unknown fields are
                    // passed over instead of stopping the read.
                    if (value == null) ProtoReader.NoteObject(value = new Mail(), source);
                    source.SkipField();
                    continue;
            }
        }
        // If the stream holds no fields and no instance was passed in, a new Mail with its
        // constructor defaults is returned, never null.
        if (value == null) ProtoReader.NoteObject(value = new Mail(), source);
        return value;
    }

    /// <summary>
    /// Uses the same lazy-create, merge-in-place loop as Read(Mail, ProtoReader), for field numbers
    /// 165 to 174. Properties whose fields are missing keep their current or constructor values. If
    /// a field repeats, the last occurrence wins.
    /// </summary>
    private static Module Read(Module value, ProtoReader source)
    {
        int num;
        while (((num = source.ReadFieldHeader()) > 0))
        {
            int enumValue;
            switch (num)
            {
                case 165:
                    if (value == null) ProtoReader.NoteObject(value = new Module(), source);
                    // Both dates are decoded with BclHelpers.ReadDateTime to match the writer's
                    // length-delimited encoding for fields 165 and 166.
                    value.ConstructionEndDate = BclHelpers.ReadDateTime(source);
                    continue;
                case 166:
                    if (value == null) ProtoReader.NoteObject(value = new Module(), source);
                    value.ConstructionStartDate = BclHelpers.ReadDateTime(source);
                    continue;
                case 167:
                    if (value == null) ProtoReader.NoteObject(value = new Module(), source);
                    // CoordX, CoordY, Id and Level accept any int32, including negatives, with no
                    // range check.
                    value.CoordX = source.ReadInt32();
                    continue;
                case 168:
                    if (value == null) ProtoReader.NoteObject(value = new Module(), source);
                    value.CoordY = source.ReadInt32();
                    continue;
                case 169:
                    if (value == null) ProtoReader.NoteObject(value = new Module(), source);
                    value.Id = source.ReadInt32();
                    continue;
                case 170:
                    if (value == null) ProtoReader.NoteObject(value = new Module(), source);
                    value.IsUnderConstruction = source.ReadBoolean();
                    continue;
                case 171:
                    if (value == null) ProtoReader.NoteObject(value = new Module(), source);
                    value.Level = source.ReadInt32();
                    continue;
                case 172:
                    if (value == null) ProtoReader.NoteObject(value = new Module(), source);
                    // Rotation numbers are degrees, so 90 maps to Deg90. A value of 1 or 45
                    // throws, because only the four angles written by Write(Module, ProtoWriter)
                    // are recognized.
                    enumValue = source.ReadInt32();
                    switch (enumValue)
                    {
                        case 0:
                            value.Rotation = ModuleRotation.Deg0;
                            break;
                        case 90:
                            value.Rotation = ModuleRotation.Deg90;
                            break;
                        case 180:
                            value.Rotation = ModuleRotation.Deg180;
                            break;
                        case 270:
                            value.Rotation = ModuleRotation.Deg270;
                            break;
                        default:
                            source.ThrowEnumException(typeof(ModuleRotation), enumValue);
                            break;
                    }
                    continue;
                case 173:
                    if (value == null) ProtoReader.NoteObject(value = new Module(), source);
                    // ModuleType numbers 0 to 29 map in the same order that Write(Module,
                    // ProtoWriter) uses; 30 or any negative value throws.
                    enumValue = source.ReadInt32();
                    switch (enumValue)
                    {
                        case 0:
                            value.Type = ModuleType.SpaceStation;
                            break;
                        case 1:
                            value.Type = ModuleType.ConnectionChamberCross;
                            break;
                        case 2:
                            value.Type = ModuleType.ConnectionChamberTShape;
                            break;
                        case 3:
                            value.Type = ModuleType.ConnectionChamberTube;
                            break;
                        case 4:
                            value.Type = ModuleType.SilverDepository;
                            break;
                        case 5:
                            value.Type = ModuleType.AlloysWarehouse;
                            break;
                        case 6:
                            value.Type = ModuleType.ElectronicsWarehouse;
                            break;
                        case 7:
                            value.Type = ModuleType.HeliumReservoir;
                            break;
                        case 8:
                            value.Type = ModuleType.SilverMinerDrone;
                            break;
                        case 9:
                            value.Type = ModuleType.AlloyWorks;
                            break;
                        case 10:
                            value.Type = ModuleType.ElectronicsFactory;
                            break;
                        case 11:
                            value.Type = ModuleType.HeliumExtractor;
                            break;
                        case 12:
                            value.Type = ModuleType.Spaceshipyard;
                            break;
                        case 13:
                            value.Type = ModuleType.SpaceshipsDock;
                            break;
                        case 14:
                            value.Type = ModuleType.ModulesWorkshop;
                            break;
                        case 15:
                            value.Type = ModuleType.SpaceshipsWorkshop;
                            break;
                        case 16:
                            value.Type = ModuleType.LaserArmament;
                            break;
                        case 17:
                            value.Type = ModuleType.BlasterArmament;
                            break;
                        case 18:
                            value.Type = ModuleType.GunArmament;
                            break;
                        case 19:
                            value.Type = ModuleType.MissilesLauncher;
                            break;
                        case 20:
                            value.Type = ModuleType.EnergyShield;
                            break;
                        case 21:
                            value.Type = ModuleType.ThermalShield;
                            break;
                        case 22:
                            value.Type = ModuleType.HeavyArmour;
                            break;
                        case 23:
                            value.Type = ModuleType.AntiMissileSystem;
                            break;
                        case 24:
                            value.Type = ModuleType.ScienceLab;
                            break;
                        case 25:
                            value.Type = ModuleType.EspionageBureau;
                            break;
                        case 26:
                            value.Type = ModuleType.TradeCenter;
                            break;
                        case 27:
                            value.Type = ModuleType.Embassy;
                            break;
                        case 28:
                            value.Type = ModuleType.Congress;
                            break;
                        case 29:
                            value.Type = ModuleType.InterstellarPropagandaEmmiter;
                            break;
                        default:
                            source.ThrowEnumException(typeof(ModuleType), enumValue);
                            break;
                    }
                    continue;
                case 174:
                    if (value == null) ProtoReader.NoteObject(value = new Module(), source);
                    value.UserId = source.ReadInt32();
                    continue;
                default:
                    // An unknown field number still creates the Module before SkipField discards
                    // the value.
                    if (value == null) ProtoReader.NoteObject(value = new Module(), source);
                    source.SkipField();
                    continue;
            }
        }
        // An empty message with no instance passed in yields a new Module with constructor
        // defaults rather than null.
        if (value == null) ProtoReader.NoteObject(value = new Module(), source);
        return value;
    }

    #endregion
}
