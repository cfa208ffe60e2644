/*
 * Serializes entity objects field by field to the protobuf wire format with protobuf-net's
 * ProtoWriter, and reads one back with ProtoReader. Each Write first checks the object's exact
 * runtime type. It then emits, for each property in ascending field-number order, a field header
 * (field number plus wire type) followed by the value. Null strings and nullable values without a
 * value are left out, while numbers, booleans, enums and dates are written even when they hold
 * their default. The Read method loops over incoming field headers until the reader reports zero,
 * creating its target on demand and skipping field numbers it does not know. A reader matches on
 * field numbers, so changing one here breaks reading of data already stored.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;
    using Entities;

    public sealed partial class ProtobufTypeModel : global::ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Writes only the Id, as field 293 with varint wire type. The tag is (293 &lt;&lt; 3) | 0
        /// = 2344, which encodes as the varint bytes 0xA8 0x12, so an Id of 5 produces A8 12 05. A
        /// null obj throws a NullReferenceException at the GetType call before anything is written.
        /// </summary>
        private static void Write(global::Entities.IHasId obj, global::ProtoBuf.ProtoWriter dest)
        {
            global::System.Type actualType = obj.GetType();
            // Compares against the exact declared type rather than testing assignability, so any
            // object whose runtime type differs is handed to ThrowUnexpectedSubtype instead of
            // being written with this layout.
            if(actualType != typeof(global::Entities.IHasId)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Entities.IHasId), actualType);
            }
            int Id__ = obj.Id;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(293, global::ProtoBuf.WireType.Variant, dest);
            // WriteInt32 uses plain varint encoding: values 0 to 127 take one byte, while a
            // negative Id is sign-extended and takes ten bytes.
            global::ProtoBuf.ProtoWriter.WriteInt32(Id__, dest);
        }
        /// <summary>
        /// Merges fields from source into obj, or into a new instance when obj is null, and returns
        /// the object it filled. Only field 293 is understood. A repeated 293 overwrites the
        /// earlier value, so the last one in the stream wins.
        /// </summary>
        private static global::Entities.IHasId Read(global::Entities.IHasId obj, global::ProtoBuf.ProtoReader source)
        {
            int field;
            // ReadFieldHeader returns the next field number, and 0 once the current message or
            // stream has ended, which ends the loop.
            while((field = source.ReadFieldHeader()) > 0) {
                switch(field) {
                    default:
                        // Even for an unknown field, the instance is created before skipping. The
                        // object then exists and is registered with the reader from the first
                        // field on, whichever field that is.
                        if(obj == null) {
                            global::Entities.IHasId newObj = (global::Entities.IHasId)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::Entities.IHasId));
                            // NoteObject registers the new instance with the reader before any
                            // value is assigned. Each branch guards these three steps with obj ==
                            // null, so registration happens at most once per call, and not at all
                            // when a non-null obj was passed in.
                            global::ProtoBuf.ProtoReader.NoteObject(newObj, source);
                            obj = newObj;
                        }
                        // SkipField consumes the value according to the wire type in the header
                        // just read, so the next ReadFieldHeader starts at the following field.
                        source.SkipField();
                        break;
                    case 293:
                        if(obj == null) {
                            global::Entities.IHasId newObj = (global::Entities.IHasId)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::Entities.IHasId));
                            global::ProtoBuf.ProtoReader.NoteObject(newObj, source);
                            obj = newObj;
                        }
                        // Read as a plain varint int32, the counterpart of WriteInt32 in the
                        // writer above.
                        int tmp3 = source.ReadInt32();
                        obj.Id = tmp3;
                        break;
                }
            }
            // Reached when obj was null and the stream held no fields at all, for example an empty
            // message. The caller still gets a fresh, registered instance rather than null.
            if(obj == null) {
                global::Entities.IHasId newObj = (global::Entities.IHasId)global::ProtoBuf.BclHelpers.GetUninitializedObject(typeof(global::Entities.IHasId));
                global::ProtoBuf.ProtoReader.NoteObject(newObj, source);
                obj = newObj;
            }
            return (global::Entities.IHasId)obj;
        }
        /// <summary>
        /// Writes the User properties as fields 294 to 334 in ascending order. Id goes to 309 here,
        /// not 293 as in the IHasId writer, so the two layouts are not interchangeable.
        /// </summary>
        private static void Write(global::Entities.User obj, global::ProtoBuf.ProtoWriter dest)
        {
            // Same exact-type check as above. A subclass of User is passed to
            // ThrowUnexpectedSubtype rather than written with only the User fields.
            global::System.Type actualType = obj.GetType();
            if(actualType != typeof(global::Entities.User)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Entities.User), actualType);
            }
            // tmp4 is reused for each int? property (AffiliateUserId, AllianceId, StarId), and
            // tmp5 for each float? property. Every use reassigns the variable before its null
            // check, so no value carries over from one field to the next.
            int? tmp4 = obj.AffiliateUserId;
            // A null value emits neither header nor value, so a reader sees the field as absent. A
            // value of 0, by contrast, is written.
            if(tmp4 != null) {
                int AffiliateUserId__ = (int)tmp4.GetValueOrDefault();
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(294, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(AffiliateUserId__, dest);
            }
            tmp4 = obj.AllianceId;
            if(tmp4 != null) {
                int AllianceId__ = (int)tmp4.GetValueOrDefault();
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(295, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(AllianceId__, dest);
            }
            double Alloys__ = obj.Alloys;
            // Doubles use Fixed64 and always take eight bytes after the header. For field 296 the
            // tag is (296 << 3) | 1 = 2369, a two-byte varint, so even 0.0 costs ten bytes.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(296, global::ProtoBuf.WireType.Fixed64, dest);
            global::ProtoBuf.ProtoWriter.WriteDouble(Alloys__, dest);
            global::System.DateTime BanTime__ = obj.BanTime;
            // BclHelpers.WriteDateTime writes the date as a nested length-prefixed value, which is
            // why the header declares WireType.String. LastLoginDate, PirateProtectionEndDate,
            // ProtectionEndDate and RegistrationDate use the same pairing.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(297, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.BclHelpers.WriteDateTime(BanTime__, dest);
            global::Entities.BanType BanType__ = obj.BanType;
            // The header is emitted before the switch, and the number written comes from the
            // switch's explicit mapping rather than the enum's own underlying value. For example,
            // BanType.Chat becomes 1 and P_5_8 becomes 40.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(298, global::ProtoBuf.WireType.Variant, dest);
            switch(BanType__){
                // None is still written as 0 rather than being omitted.
                case global::Entities.BanType.None:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)0, dest);
                    break;
                case global::Entities.BanType.Chat:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)1, dest);
                    break;
                case global::Entities.BanType.L_2_A:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)2, dest);
                    break;
                case global::Entities.BanType.L_2_B:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)3, dest);
                    break;
                case global::Entities.BanType.L_2_C:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)4, dest);
                    break;
                case global::Entities.BanType.L_3:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)5, dest);
                    break;
                case global::Entities.BanType.L_6_B:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)6, dest);
                    break;
                case global::Entities.BanType.L_6_C:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)7, dest);
                    break;
                case global::Entities.BanType.L_7_A:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)8, dest);
                    break;
                case global::Entities.BanType.L_7_B:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)9, dest);
                    break;
                case global::Entities.BanType.P_1_1:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)10, dest);
                    break;
                case global::Entities.BanType.P_1_2:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)11, dest);
                    break;
                case global::Entities.BanType.P_1_3:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)12, dest);
                    break;
                case global::Entities.BanType.P_1_4:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)13, dest);
                    break;
                case global::Entities.BanType.P_2_1:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)14, dest);
                    break;
                case global::Entities.BanType.P_2_2:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)15, dest);
                    break;
                case global::Entities.BanType.P_2_3:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)16, dest);
                    break;
                case global::Entities.BanType.P_2_4:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)17, dest);
                    break;
                case global::Entities.BanType.P_2_5:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)18, dest);
                    break;
                case global::Entities.BanType.P_3_1:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)19, dest);
                    break;
                case global::Entities.BanType.P_3_2:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)20, dest);
                    break;
                case global::Entities.BanType.P_3_3:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)21, dest);
                    break;
                case global::Entities.BanType.P_3_4:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)22, dest);
                    break;
                case global::Entities.BanType.P_4_1:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)23, dest);
                    break;
                case global::Entities.BanType.P_4_2:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)24, dest);
                    break;
                case global::Entities.BanType.P_4_3:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)25, dest);
                    break;
                case global::Entities.BanType.P_4_4:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)26, dest);
                    break;
                case global::Entities.BanType.P_4_5:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)27, dest);
                    break;
                case global::Entities.BanType.P_4_6:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)28, dest);
                    break;
                case global::Entities.BanType.P_4_7:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)29, dest);
                    break;
                case global::Entities.BanType.P_4_8:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)30, dest);
                    break;
                case global::Entities.BanType.P_4_9:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)31, dest);
                    break;
                case global::Entities.BanType.P_4_10:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)32, dest);
                    break;
                case global::Entities.BanType.P_5_1:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)33, dest);
                    break;
                case global::Entities.BanType.P_5_2:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)34, dest);
                    break;
                case global::Entities.BanType.P_5_3:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)35, dest);
                    break;
                case global::Entities.BanType.P_5_4:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)36, dest);
                    break;
                case global::Entities.BanType.P_5_5:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)37, dest);
                    break;
                case global::Entities.BanType.P_5_6:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)38, dest);
                    break;
                case global::Entities.BanType.P_5_7:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)39, dest);
                    break;
                case global::Entities.BanType.P_5_8:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)40, dest);
                    break;
                // Any value not listed, such as an integer cast to BanType that matches no member,
                // goes to ThrowEnumException. A new BanType member needs its own case with a new
                // wire number here, or writing a user holding it will throw.
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, BanType__);
                    break;
            }
            float CoordX__ = obj.CoordX;
            // Floats use Fixed32 and always take four bytes after the header.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(299, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(CoordX__, dest);
            float CoordY__ = obj.CoordY;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(300, global::ProtoBuf.WireType.Fixed32, dest);
            global::ProtoBuf.ProtoWriter.WriteSingle(CoordY__, dest);
            double DarkMatter__ = obj.DarkMatter;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(301, global::ProtoBuf.WireType.Fixed64, dest);
            global::ProtoBuf.ProtoWriter.WriteDouble(DarkMatter__, dest);
            // DestCoordX and DestCoordY are checked separately, so one can be written without the
            // other, and a reader may get only one coordinate of the pair. InitCoordX and
            // InitCoordY below behave the same way.
            float? tmp5 = obj.DestCoordX;
            if(tmp5 != null) {
                float DestCoordX__ = (float)tmp5.GetValueOrDefault();
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(302, global::ProtoBuf.WireType.Fixed32, dest);
                global::ProtoBuf.ProtoWriter.WriteSingle(DestCoordX__, dest);
            }
            tmp5 = obj.DestCoordY;
            if(tmp5 != null) {
                float DestCoordY__ = (float)tmp5.GetValueOrDefault();
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(303, global::ProtoBuf.WireType.Fixed32, dest);
                global::ProtoBuf.ProtoWriter.WriteSingle(DestCoordY__, dest);
            }
            string DeviceId__ = obj.DeviceId;
            // A string is skipped only when null. An empty string is still written, as a header
            // followed by a zero length.
            if(DeviceId__ != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(304, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(DeviceId__, dest);
            }
            double Electronics__ = obj.Electronics;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(305, global::ProtoBuf.WireType.Fixed64, dest);
            global::ProtoBuf.ProtoWriter.WriteDouble(Electronics__, dest);
            string Email__ = obj.Email;
            if(Email__ != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(306, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(Email__, dest);
            }
            int GalaxyId__ = obj.GalaxyId;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(307, global::ProtoBuf.WireType.Variant, dest);
            // GalaxyId is non-nullable and is written even when it is 0.
            global::ProtoBuf.ProtoWriter.WriteInt32(GalaxyId__, dest);
            double Helium__ = obj.Helium;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(308, global::ProtoBuf.WireType.Fixed64, dest);
            global::ProtoBuf.ProtoWriter.WriteDouble(Helium__, dest);
            int Id__ = obj.Id;
            // This is the same Id property the IHasId writer emits, but under field number 309.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(309, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(Id__, dest);
            long Imperials__ = obj.Imperials;
            // Imperials is a long written by WriteInt64 as a varint. Values up to 127 take one
            // byte, and negative values take ten.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(310, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(Imperials__, dest);
            tmp5 = obj.InitCoordX;
            if(tmp5 != null) {
                float InitCoordX__ = (float)tmp5.GetValueOrDefault();
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(311, global::ProtoBuf.WireType.Fixed32, dest);
                global::ProtoBuf.ProtoWriter.WriteSingle(InitCoordX__, dest);
            }
            tmp5 = obj.InitCoordY;
            if(tmp5 != null) {
                float InitCoordY__ = (float)tmp5.GetValueOrDefault();
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(312, global::ProtoBuf.WireType.Fixed32, dest);
                global::ProtoBuf.ProtoWriter.WriteSingle(InitCoordY__, dest);
            }
            bool IsAllianceFounder__ = obj.IsAllianceFounder;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(313, global::ProtoBuf.WireType.Variant, dest);
            // Each boolean is a one-byte varint, 0 or 1, after its header, with false included.
            // The same holds for all five flags in this run.
            global::ProtoBuf.ProtoWriter.WriteBoolean(IsAllianceFounder__, dest);
            bool IsDeleted__ = obj.IsDeleted;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(314, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(IsDeleted__, dest);
            bool IsEmailApproved__ = obj.IsEmailApproved;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(315, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(IsEmailApproved__, dest);
            bool IsInBattle__ = obj.IsInBattle;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(316, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(IsInBattle__, dest);
            bool IsTutorialDone__ = obj.IsTutorialDone;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(317, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteBoolean(IsTutorialDone__, dest);
            string Language__ = obj.Language;
            if(Language__ != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(318, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(Language__, dest);
            }
            global::System.DateTime LastLoginDate__ = obj.LastLoginDate;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(319, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.BclHelpers.WriteDateTime(LastLoginDate__, dest);
            string Name__ = obj.Name;
            if(Name__ != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(320, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(Name__, dest);
            }
            string Password__ = obj.Password;
            // Password and PasswordSalt follow the same rule as the other strings. Each is left
            // out only when it is null, independently of the other.
            if(Password__ != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(321, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(Password__, dest);
            }
            string PasswordSalt__ = obj.PasswordSalt;
            if(PasswordSalt__ != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(322, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(PasswordSalt__, dest);
            }
            global::System.DateTime PirateProtectionEndDate__ = obj.PirateProtectionEndDate;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(323, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.BclHelpers.WriteDateTime(PirateProtectionEndDate__, dest);
            global::Entities.Platform Platform__ = obj.Platform;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(324, global::ProtoBuf.WireType.Variant, dest);
            // Platform gets the same kind of explicit mapping, from Other as 0 through Mac as 6.
            // Reordering the enum's members does not change what is written, but a member with no
            // case reaches ThrowEnumException below.
            switch(Platform__){
                case global::Entities.Platform.Other:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)0, dest);
                    break;
                case global::Entities.Platform.Windows:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)1, dest);
                    break;
                case global::Entities.Platform.Android:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)2, dest);
                    break;
                case global::Entities.Platform.iOS:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)3, dest);
                    break;
                case global::Entities.Platform.PC:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)4, dest);
                    break;
                case global::Entities.Platform.WebGL:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)5, dest);
                    break;
                case global::Entities.Platform.Mac:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)6, dest);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, Platform__);
                    break;
            }
            global::System.DateTime ProtectionEndDate__ = obj.ProtectionEndDate;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(325, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.BclHelpers.WriteDateTime(ProtectionEndDate__, dest);
            // The four ratings are longs written as varints and always present, so a stored 0 is
            // written explicitly rather than shown by absence.
            long RatingLastWeek__ = obj.RatingLastWeek;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(326, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(RatingLastWeek__, dest);
            long RatingOverall__ = obj.RatingOverall;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(327, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(RatingOverall__, dest);
            long RatingPVE__ = obj.RatingPVE;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(328, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(RatingPVE__, dest);
            long RatingPVP__ = obj.RatingPVP;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(329, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(RatingPVP__, dest);
            global::System.DateTime RegistrationDate__ = obj.RegistrationDate;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(330, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.BclHelpers.WriteDateTime(RegistrationDate__, dest);
            string RestoreCode__ = obj.RestoreCode;
            if(RestoreCode__ != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(331, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(RestoreCode__, dest);
            }
            global::Entities.UserRole Role__ = obj.Role;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(332, global::ProtoBuf.WireType.Variant, dest);
            // UserRole maps User to 0, Tester to 1, Admin to 2, Moderator to 3 and Pirate to 4.
            // Any other value is rejected through ThrowEnumException.
            switch(Role__){
                case global::Entities.UserRole.User:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)0, dest);
                    break;
                case global::Entities.UserRole.Tester:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)1, dest);
                    break;
                case global::Entities.UserRole.Admin:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)2, dest);
                    break;
                case global::Entities.UserRole.Moderator:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)3, dest);
                    break;
                case global::Entities.UserRole.Pirate:
                    global::ProtoBuf.ProtoWriter.WriteInt32((int)4, dest);
                    break;
                default:
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, Role__);
                    break;
            }
            double Silver__ = obj.Silver;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(333, global::ProtoBuf.WireType.Fixed64, dest);
            global::ProtoBuf.ProtoWriter.WriteDouble(Silver__, dest);
            // StarId, field 334, is the last field written. It reuses tmp4 and, like the other
            // nullable ints, is omitted when null.
            tmp4 = obj.StarId;
            if(tmp4 != null) {
                int StarId__ = (int)tmp4.GetValueOrDefault();
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(334, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(StarId__, dest);
            }
        }
    }
