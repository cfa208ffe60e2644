/*
 * Hand-written protobuf-net serializers for two entity types: a reader that fills a Ship from wire
 * fields 199 to 206, and a writer that emits a ShipComponents as wire fields 207 to 236. Both go
 * straight through ProtoReader and ProtoWriter calls, with explicit field numbers, wire types and
 * per-value enum switches, instead of reflection-driven metadata. The reader creates a Ship
 * lazily, the first time it needs one, and registers it with NoteObject. It returns the object it
 * was given, or the one it created, so reading can merge into an existing instance. The writer
 * emits fields in ascending number order and throws on unexpected subtypes or enum values it does
 * not list.
 */
using System;
using System.Collections.Generic;
using Entities;
using ProtoBuf;
using ProtoBuf.Meta;
using SharedLib;

public sealed partial class ProtobufTypeModel : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Fills a Ship from the current message and returns it. If value is non-null, fields present
    /// on the wire overwrite its properties and absent fields keep whatever they held, so the call
    /// merges. If value is null, a Ship is created on the first field seen, or after the loop when
    /// the message has no fields at all. The result is never null.
    /// </summary>
    private static Ship Read(Ship value, ProtoBuf.ProtoReader source)
    {
        // Holds the raw integer read for the Type field, so the enum switch and its default branch
        // can both use the value.
        int num2;
        int field;
        // ReadFieldHeader returns the next field number and returns 0 or less at the end of the
        // message. The loop therefore reads every field present, in whatever order it arrives on
        // the wire.
        while ((field = source.ReadFieldHeader()) > 0)
        {
            switch (field)
            {
                // Field 199 (0xc7) is ConstructionEndDate, read as a DateTime with protobuf-net's
                // BCL helper.
                case 0xc7:
                {
                    // Every case, including the default one, repeats this lazy creation, because
                    // any field can be the first one on the wire.
                    if (object.ReferenceEquals(value, null))
                    {
                        Ship newObj;
                        // NoteObject registers the new Ship with the reader before any property is
                        // set, so that reference tracking within the same stream can resolve back
                        // to this instance.
                        ProtoBuf.ProtoReader.NoteObject(newObj = new Ship(), source);
                        value = newObj;
                    }
                    value.ConstructionEndDate = ProtoBuf.BclHelpers.ReadDateTime(source);
                    break;
                }
                // Field 200 is ConstructionStartDate, written in decimal where its neighbours are
                // written in hex; the numbers run consecutively from 199 to 206.
                case 200:
                {
                    if (object.ReferenceEquals(value, null))
                    {
                        Ship newObj;
                        ProtoBuf.ProtoReader.NoteObject(newObj = new Ship(), source);
                        value = newObj;
                    }
                    value.ConstructionStartDate = ProtoBuf.BclHelpers.ReadDateTime(source);
                    break;
                }
                // Field 201 (0xc9) sets FleetId, which takes a nullable int. A field on the wire
                // always becomes a non-null value; an absent field leaves FleetId untouched.
                case 0xc9:
                {
                    if (object.ReferenceEquals(value, null))
                    {
                        Ship newObj;
                        ProtoBuf.ProtoReader.NoteObject(newObj = new Ship(), source);
                        value = newObj;
                    }
                    value.FleetId = new int?(source.ReadInt32());
                    break;
                }
                // Field 202 (0xca) is the ship's Id as a 32-bit integer.
                case 0xca:
                {
                    if (object.ReferenceEquals(value, null))
                    {
                        Ship newObj;
                        ProtoBuf.ProtoReader.NoteObject(newObj = new Ship(), source);
                        value = newObj;
                    }
                    value.Id = source.ReadInt32();
                    break;
                }
                // Field 203 (0xcb) is IsUnderConstruction. ReadBoolean treats a varint as true
                // when it is not zero.
                case 0xcb:
                {
                    if (object.ReferenceEquals(value, null))
                    {
                        Ship newObj;
                        ProtoBuf.ProtoReader.NoteObject(newObj = new Ship(), source);
                        value = newObj;
                    }
                    value.IsUnderConstruction = source.ReadBoolean();
                    break;
                }
                // Field 204 (0xcc) is Quantity, read as a double.
                case 0xcc:
                {
                    if (object.ReferenceEquals(value, null))
                    {
                        Ship newObj;
                        ProtoBuf.ProtoReader.NoteObject(newObj = new Ship(), source);
                        value = newObj;
                    }
                    value.Quantity = source.ReadDouble();
                    break;
                }
                // Field 205 (0xcd) is Type. The integer is mapped to ShipType only for the values
                // 0 through 26 (0x1a). For example, a 5 on the wire becomes (ShipType)5, while a
                // 27 or a negative value falls to the default branch and throws.
                case 0xcd:
                {
                    if (object.ReferenceEquals(value, null))
                    {
                        Ship newObj;
                        ProtoBuf.ProtoReader.NoteObject(newObj = new Ship(), source);
                        value = newObj;
                    }
                    // The value is kept in num2 so that the default branch can report the exact
                    // rejected number.
                    switch ((num2 = source.ReadInt32()))
                    {
                        case 0:
                            value.Type = 0;
                            break;

                        case 1:
                            value.Type = (ShipType) 1;
                            break;

                        case 2:
                            value.Type = (ShipType) 2;
                            break;

                        case 3:
                            value.Type = (ShipType) 3;
                            break;

                        case 4:
                            value.Type = (ShipType) 4;
                            break;

                        case 5:
                            value.Type = (ShipType) 5;
                            break;

                        case 6:
                            value.Type = (ShipType) 6;
                            break;

                        case 7:
                            value.Type = (ShipType) 7;
                            break;

                        case 8:
                            value.Type = (ShipType) 8;
                            break;

                        case 9:
                            value.Type = (ShipType) 9;
                            break;

                        case 10:
                            value.Type = (ShipType) 10;
                            break;

                        case 11:
                            value.Type = (ShipType) 11;
                            break;

                        case 12:
                            value.Type = (ShipType) 12;
                            break;

                        case 13:
                            value.Type = (ShipType) 13;
                            break;

                        case 14:
                            value.Type = (ShipType) 14;
                            break;

                        case 15:
                            value.Type = (ShipType) 15;
                            break;

                        case 0x10:
                            value.Type = (ShipType) 0x10;
                            break;

                        case 0x11:
                            value.Type = (ShipType) 0x11;
                            break;

                        case 0x12:
                            value.Type = (ShipType) 0x12;
                            break;

                        case 0x13:
                            value.Type = (ShipType) 0x13;
                            break;

                        case 20:
                            value.Type = (ShipType) 20;
                            break;

                        case 0x15:
                            value.Type = (ShipType) 0x15;
                            break;

                        case 0x16:
                            value.Type = (ShipType) 0x16;
                            break;

                        case 0x17:
                            value.Type = (ShipType) 0x17;
                            break;

                        case 0x18:
                            value.Type = (ShipType) 0x18;
                            break;

                        case 0x19:
                            value.Type = (ShipType) 0x19;
                            break;

                        case 0x1a:
                            value.Type = (ShipType) 0x1a;
                            break;

                        default:
                            // ThrowEnumException raises an exception naming ShipType and the
                            // unmapped value, so an unknown ship type aborts the whole read
                            // instead of being stored as a raw cast.
                            source.ThrowEnumException(typeof(ShipType), num2);
                            break;
                    }
                    break;
                }
                // Field 206 (0xce) is UserId, the last field number this reader understands.
                case 0xce:
                {
                    if (object.ReferenceEquals(value, null))
                    {
                        Ship newObj;
                        ProtoBuf.ProtoReader.NoteObject(newObj = new Ship(), source);
                        value = newObj;
                    }
                    value.UserId = source.ReadInt32();
                    break;
                }
                // Unknown field numbers are skipped rather than rejected, so streams that carry
                // extra fields still deserialize. Even so, a Ship is created for them, which keeps
                // the non-null result consistent.
                default:
                {
                    if (object.ReferenceEquals(value, null))
                    {
                        Ship newObj;
                        ProtoBuf.ProtoReader.NoteObject(newObj = new Ship(), source);
                        value = newObj;
                    }
                    // SkipField consumes the field's payload according to its wire type. Without
                    // it, the next ReadFieldHeader would misread the unconsumed bytes as a header.
                    source.SkipField();
                    break;
                }
            }
        }
        // Covers an empty message, where the loop never runs. The caller still receives a new Ship
        // that has been registered with NoteObject.
        if (object.ReferenceEquals(value, null))
        {
            Ship newObj;
            ProtoBuf.ProtoReader.NoteObject(newObj = new Ship(), source);
            value = newObj;
        }
        return value;
    }

    /// <summary>
    /// Serializes a ShipComponents as fields 207 (0xcf) through 236 (0xec), in ascending order.
    /// Non-nullable properties are always written, zero included. Nullable enum properties are
    /// written only when they have a value.
    /// </summary>
    private static void Write(ShipComponents value, ProtoBuf.ProtoWriter dest)
    {
        // Reused for the integer form of each enum value, so every switch can branch on a plain
        // int.
        int num2;
        // Only the exact ShipComponents type is accepted. A derived instance would carry data this
        // writer does not know, so it is rejected instead of being silently truncated.
        if (value.GetType() != typeof(ShipComponents))
        {
            ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(ShipComponents), value.GetType());
        }
        // Field 207 is ConstructionTimeSec as a varint. Its tag is 207 shifted left by 3, OR wire
        // type 0, which gives 1656. That encodes as the two varint bytes F8 0C.
        long num = value.ConstructionTimeSec;
        ProtoBuf.ProtoWriter.WriteFieldHeader(0xcf, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt64(num, dest);
        // Field 208 is DiameterPerc, written as a 32-bit varint.
        int num3 = value.DiameterPerc;
        ProtoBuf.ProtoWriter.WriteFieldHeader(0xd0, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num3, dest);
        // Field 209 is ExtraArmamentType. It is nullable, so no header is written when it has no
        // value and the field is simply missing from the output.
        ArmamentType? extraArmamentType = value.ExtraArmamentType;
        if (extraArmamentType.HasValue)
        {
            ArmamentType type = extraArmamentType.GetValueOrDefault();
            ProtoBuf.ProtoWriter.WriteFieldHeader(0xd1, WireType.Variant, dest);
            // ArmamentType is accepted only for the values 0 through 3. Any other value goes to
            // ThrowEnumException.
            switch ((num2 = (int) type))
            {
                case 0:
                    ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                    break;

                case 1:
                    ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                    break;

                case 2:
                    ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                    break;

                case 3:
                    ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                    break;

                default:
                    ProtoBuf.ProtoWriter.ThrowEnumException(dest, type);
                    break;
            }
        }
        // Field 210 is ExtraArmourType, handled like the armament field: it is omitted when null
        // and accepts only the values 0 through 3.
        ArmourType? extraArmourType = value.ExtraArmourType;
        if (extraArmourType.HasValue)
        {
            ArmourType type2 = extraArmourType.GetValueOrDefault();
            ProtoBuf.ProtoWriter.WriteFieldHeader(210, WireType.Variant, dest);
            switch ((num2 = (int) type2))
            {
                case 0:
                    ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                    break;

                case 1:
                    ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                    break;

                case 2:
                    ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                    break;

                case 3:
                    ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                    break;

                default:
                    ProtoBuf.ProtoWriter.ThrowEnumException(dest, type2);
                    break;
            }
        }
        // Fields 211 and 212 are ExtraDmg and ExtraWeaponShootsMin, both written unconditionally
        // as 32-bit varints.
        int num4 = value.ExtraDmg;
        ProtoBuf.ProtoWriter.WriteFieldHeader(0xd3, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num4, dest);
        int num5 = value.ExtraWeaponShootsMin;
        ProtoBuf.ProtoWriter.WriteFieldHeader(0xd4, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num5, dest);
        // Field 213 is HitPoints and field 214 is MaintenanceCostHelium, both written as 64-bit
        // varints.
        long num6 = value.HitPoints;
        ProtoBuf.ProtoWriter.WriteFieldHeader(0xd5, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt64(num6, dest);
        long num7 = value.MaintenanceCostHelium;
        ProtoBuf.ProtoWriter.WriteFieldHeader(0xd6, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt64(num7, dest);
        // Field 215 is MiningPower, a double. It uses wire type Fixed64, so it always takes 8
        // bytes after its tag, whatever its value.
        double num8 = value.MiningPower;
        ProtoBuf.ProtoWriter.WriteFieldHeader(0xd7, WireType.Fixed64, dest);
        ProtoBuf.ProtoWriter.WriteDouble(num8, dest);
        // Field 216 is ModelIndex, written as a 32-bit varint.
        int num9 = value.ModelIndex;
        ProtoBuf.ProtoWriter.WriteFieldHeader(0xd8, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num9, dest);
        // Field 217 is PrimaryArmamentType. Unlike the extra and secondary armament fields it is
        // not nullable, so its header and value are always written.
        ArmamentType primaryArmamentType = value.PrimaryArmamentType;
        ProtoBuf.ProtoWriter.WriteFieldHeader(0xd9, WireType.Variant, dest);
        switch ((num2 = (int) primaryArmamentType))
        {
            case 0:
                ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                break;

            case 1:
                ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                break;

            case 2:
                ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                break;

            case 3:
                ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                break;

            default:
                ProtoBuf.ProtoWriter.ThrowEnumException(dest, primaryArmamentType);
                break;
        }
        // Field 218 is PrimaryArmourType, which is nullable and is omitted when it has no value.
        ArmourType? primaryArmourType = value.PrimaryArmourType;
        if (primaryArmourType.HasValue)
        {
            ArmourType type3 = primaryArmourType.GetValueOrDefault();
            ProtoBuf.ProtoWriter.WriteFieldHeader(0xda, WireType.Variant, dest);
            switch ((num2 = (int) type3))
            {
                case 0:
                    ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                    break;

                case 1:
                    ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                    break;

                case 2:
                    ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                    break;

                case 3:
                    ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                    break;

                default:
                    ProtoBuf.ProtoWriter.ThrowEnumException(dest, type3);
                    break;
            }
        }
        // Fields 219 and 220 are PrimaryDmg and PrimaryWeaponShootsMin, both written
        // unconditionally.
        int num10 = value.PrimaryDmg;
        ProtoBuf.ProtoWriter.WriteFieldHeader(0xdb, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num10, dest);
        int num11 = value.PrimaryWeaponShootsMin;
        ProtoBuf.ProtoWriter.WriteFieldHeader(220, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num11, dest);
        // Field 221 is RatingPts. Fields 222 through 227 are the Req resource amounts, each
        // written as a 64-bit varint even when it is zero.
        long num12 = value.RatingPts;
        ProtoBuf.ProtoWriter.WriteFieldHeader(0xdd, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt64(num12, dest);
        long num13 = value.ReqAlloys;
        ProtoBuf.ProtoWriter.WriteFieldHeader(0xde, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt64(num13, dest);
        long num14 = value.ReqCommandPoints;
        ProtoBuf.ProtoWriter.WriteFieldHeader(0xdf, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt64(num14, dest);
        long num15 = value.ReqDarkMatter;
        ProtoBuf.ProtoWriter.WriteFieldHeader(0xe0, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt64(num15, dest);
        long num16 = value.ReqElectronics;
        ProtoBuf.ProtoWriter.WriteFieldHeader(0xe1, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt64(num16, dest);
        long num17 = value.ReqHelium;
        ProtoBuf.ProtoWriter.WriteFieldHeader(0xe2, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt64(num17, dest);
        long num18 = value.ReqSilver;
        ProtoBuf.ProtoWriter.WriteFieldHeader(0xe3, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt64(num18, dest);
        // Field 228 is ReqTechnologyId, written as a 32-bit varint.
        int num19 = value.ReqTechnologyId;
        ProtoBuf.ProtoWriter.WriteFieldHeader(0xe4, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num19, dest);
        // The local declared for ExtraArmamentType is reused here because SecondaryArmamentType
        // has the same nullable type. It is reassigned before it is checked, so no stale value
        // leaks into field 229.
        extraArmamentType = value.SecondaryArmamentType;
        if (extraArmamentType.HasValue)
        {
            ArmamentType type4 = extraArmamentType.GetValueOrDefault();
            ProtoBuf.ProtoWriter.WriteFieldHeader(0xe5, WireType.Variant, dest);
            switch ((num2 = (int) type4))
            {
                case 0:
                    ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                    break;

                case 1:
                    ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                    break;

                case 2:
                    ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                    break;

                case 3:
                    ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                    break;

                default:
                    ProtoBuf.ProtoWriter.ThrowEnumException(dest, type4);
                    break;
            }
        }
        // Field 230 is SecondaryArmourType, which reuses the ArmourType? local in the same way as
        // the armament field above.
        extraArmourType = value.SecondaryArmourType;
        if (extraArmourType.HasValue)
        {
            ArmourType type5 = extraArmourType.GetValueOrDefault();
            ProtoBuf.ProtoWriter.WriteFieldHeader(230, WireType.Variant, dest);
            switch ((num2 = (int) type5))
            {
                case 0:
                    ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                    break;

                case 1:
                    ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                    break;

                case 2:
                    ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                    break;

                case 3:
                    ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                    break;

                default:
                    ProtoBuf.ProtoWriter.ThrowEnumException(dest, type5);
                    break;
            }
        }
        // Fields 231 and 232 are SecondaryDmg and SecondaryWeaponShootsMin.
        int num20 = value.SecondaryDmg;
        ProtoBuf.ProtoWriter.WriteFieldHeader(0xe7, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num20, dest);
        int num21 = value.SecondaryWeaponShootsMin;
        ProtoBuf.ProtoWriter.WriteFieldHeader(0xe8, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt32(num21, dest);
        // Field 233 is Speed, written as a 64-bit varint.
        long num22 = value.Speed;
        ProtoBuf.ProtoWriter.WriteFieldHeader(0xe9, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt64(num22, dest);
        // Field 234 is SpeedInBattle, a float. It uses wire type Fixed32, so it takes 4 bytes
        // after its tag.
        float num23 = value.SpeedInBattle;
        ProtoBuf.ProtoWriter.WriteFieldHeader(0xea, WireType.Fixed32, dest);
        ProtoBuf.ProtoWriter.WriteSingle(num23, dest);
        // Field 235 is Type. The writer accepts the same ShipType range as the Ship reader, 0
        // through 26, and any other value throws.
        ShipType type6 = value.Type;
        ProtoBuf.ProtoWriter.WriteFieldHeader(0xeb, WireType.Variant, dest);
        switch ((num2 = (int) type6))
        {
            case 0:
                ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                break;

            case 1:
                ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                break;

            case 2:
                ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                break;

            case 3:
                ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                break;

            case 4:
                ProtoBuf.ProtoWriter.WriteInt32(4, dest);
                break;

            case 5:
                ProtoBuf.ProtoWriter.WriteInt32(5, dest);
                break;

            case 6:
                ProtoBuf.ProtoWriter.WriteInt32(6, dest);
                break;

            case 7:
                ProtoBuf.ProtoWriter.WriteInt32(7, dest);
                break;

            case 8:
                ProtoBuf.ProtoWriter.WriteInt32(8, dest);
                break;

            case 9:
                ProtoBuf.ProtoWriter.WriteInt32(9, dest);
                break;

            case 10:
                ProtoBuf.ProtoWriter.WriteInt32(10, dest);
                break;

            case 11:
                ProtoBuf.ProtoWriter.WriteInt32(11, dest);
                break;

            case 12:
                ProtoBuf.ProtoWriter.WriteInt32(12, dest);
                break;

            case 13:
                ProtoBuf.ProtoWriter.WriteInt32(13, dest);
                break;

            case 14:
                ProtoBuf.ProtoWriter.WriteInt32(14, dest);
                break;

            case 15:
                ProtoBuf.ProtoWriter.WriteInt32(15, dest);
                break;

            case 0x10:
                ProtoBuf.ProtoWriter.WriteInt32(0x10, dest);
                break;

            case 0x11:
                ProtoBuf.ProtoWriter.WriteInt32(0x11, dest);
                break;

            case 0x12:
                ProtoBuf.ProtoWriter.WriteInt32(0x12, dest);
                break;

            case 0x13:
                ProtoBuf.ProtoWriter.WriteInt32(0x13, dest);
                break;

            case 20:
                ProtoBuf.ProtoWriter.WriteInt32(20, dest);
                break;

            case 0x15:
                ProtoBuf.ProtoWriter.WriteInt32(0x15, dest);
                break;

            case 0x16:
                ProtoBuf.ProtoWriter.WriteInt32(0x16, dest);
                break;

            case 0x17:
                ProtoBuf.ProtoWriter.WriteInt32(0x17, dest);
                break;

            case 0x18:
                ProtoBuf.ProtoWriter.WriteInt32(0x18, dest);
                break;

            case 0x19:
                ProtoBuf.ProtoWriter.WriteInt32(0x19, dest);
                break;

            case 0x1a:
                ProtoBuf.ProtoWriter.WriteInt32(0x1a, dest);
                break;

            default:
                ProtoBuf.ProtoWriter.ThrowEnumException(dest, type6);
                break;
        }
        // Field 236 is Warehouse, the highest field number this writer emits.
        long num24 = value.Warehouse;
        ProtoBuf.ProtoWriter.WriteFieldHeader(0xec, WireType.Variant, dest);
        ProtoBuf.ProtoWriter.WriteInt64(num24, dest);
    }
}
