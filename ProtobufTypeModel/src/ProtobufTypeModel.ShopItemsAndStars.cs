/*
 * Converts three entity types to and from the protobuf wire format through the protobuf-net reader
 * and writer: a Read for ShipComponents, a Write and a Read for ShopItem, and a Write for Star.
 * Each Read pulls field headers in a loop and routes each field number to one property. It skips
 * numbers it does not know and creates the target object lazily, so an empty message still yields
 * an instance. Each Write first rejects any runtime subtype, then emits fields in ascending
 * field-number order, leaving out nullable values and strings that are null. Enums cross the wire
 * as fixed position codes through explicit switch tables, so writer and reader must share the same
 * table.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using Entities;
public sealed partial class ProtobufTypeModel : TypeModel {
    /// <summary>
    /// Fills value, or a new ShipComponents when value is null, from fields 207 through 236 of the
    /// current message and returns it; the returned object is never null. Passing an existing
    /// object merges into it: fields absent from the stream keep their old values, and a field that
    /// appears twice ends with its last value.
    /// </summary>
    private static Entities.ShipComponents Read(ShipComponents value, ProtoReader source) {
        // Scratch holders for decoded enums, shared by every field of the same enum type: tmp1
        // serves fields 209, 217 and 229, tmp2 serves 210, 218 and 230, and tmp3 serves 235. Each
        // case sets its holder in the switch before copying it into the property.
        global::Entities.ArmamentType tmp1 = default(global::Entities.ArmamentType);
        global::Entities.ArmourType tmp2 = default(global::Entities.ArmourType);
        global::Entities.ShipType tmp3 = default(global::Entities.ShipType);
        int num;
        // ReadFieldHeader returns the next field number, or zero or less at the end of this
        // message, which ends the loop. The reader also keeps the wire type of that field, which
        // the following ReadInt32, ReadInt64, ReadDouble, ReadSingle or SkipField call uses to
        // decode or step over the payload.
        while ((num = source.ReadFieldHeader()) > 0) {
            switch(num) {
                // Each case number is the protobuf field number of one property; cases run in the
                // order fields appear in the stream, not in numeric order.
                case 207: {
                    // The object is created only when the first field arrives, and NoteObject
                    // registers the new instance with the reader at once. This same block repeats
                    // in every case, so a new case needs it too, before its first property
                    // assignment.
                    if(value == null) {
                        value = new ShipComponents();
                        ProtoReader.NoteObject(value, source);
                    }
                    // ReadInt64 serves every long property here, such as HitPoints, Speed,
                    // Warehouse and the Req resource costs.
                    long tmp4 = (long)source.ReadInt64();
                    value.ConstructionTimeSec = tmp4;
                    break;
                }
                case 208: {
                    if(value == null) {
                        value = new ShipComponents();
                        ProtoReader.NoteObject(value, source);
                    }
                    int tmp5 = (int)source.ReadInt32();
                    value.DiameterPerc = tmp5;
                    break;
                }
                case 209: {
                    if(value == null) {
                        value = new ShipComponents();
                        ProtoReader.NoteObject(value, source);
                    }
                    int tmp6 = (int)source.ReadInt32();
                    // The mapping is explicit: wire 0 to 3 become Laser, Blaster, HeavyGun and Missile,
                    // whatever their underlying enum values. A wire value of 4 or -1 throws
                    // instead of producing an undefined enum.
                    switch(tmp6) {
                        case 0: tmp1 = global::Entities.ArmamentType.Laser; break;
                        case 1: tmp1 = global::Entities.ArmamentType.Blaster; break;
                        case 2: tmp1 = global::Entities.ArmamentType.HeavyGun; break;
                        case 3: tmp1 = global::Entities.ArmamentType.Missile; break;
                        default: source.ThrowEnumException(typeof(global::Entities.ArmamentType), tmp6); break;
                    }
                    // ExtraArmamentType is nullable, so the cast wraps the decoded member; once
                    // field 209 is present the property gets a value, and only an absent field
                    // leaves it at its earlier state.
                    global::Entities.ArmamentType? tmp7 = (global::Entities.ArmamentType?)(tmp1);
                    value.ExtraArmamentType = tmp7;
                    break;
                }
                case 210: {
                    if(value == null) {
                        value = new ShipComponents();
                        ProtoReader.NoteObject(value, source);
                    }
                    int tmp8 = (int)source.ReadInt32();
                    switch(tmp8) {
                        case 0: tmp2 = global::Entities.ArmourType.EnergyShield; break;
                        case 1: tmp2 = global::Entities.ArmourType.HeavyArmour; break;
                        case 2: tmp2 = global::Entities.ArmourType.AntiMissileSystem; break;
                        case 3: tmp2 = global::Entities.ArmourType.ThermalShield; break;
                        default: source.ThrowEnumException(typeof(global::Entities.ArmourType), tmp8); break;
                    }
                    global::Entities.ArmourType? tmp9 = (global::Entities.ArmourType?)(tmp2);
                    value.ExtraArmourType = tmp9;
                    break;
                }
                case 211: {
                    if(value == null) {
                        value = new ShipComponents();
                        ProtoReader.NoteObject(value, source);
                    }
                    int tmp10 = (int)source.ReadInt32();
                    value.ExtraDmg = tmp10;
                    break;
                }
                case 212: {
                    if(value == null) {
                        value = new ShipComponents();
                        ProtoReader.NoteObject(value, source);
                    }
                    int tmp11 = (int)source.ReadInt32();
                    value.ExtraWeaponShootsMin = tmp11;
                    break;
                }
                case 213: {
                    if(value == null) {
                        value = new ShipComponents();
                        ProtoReader.NoteObject(value, source);
                    }
                    long tmp12 = (long)source.ReadInt64();
                    value.HitPoints = tmp12;
                    break;
                }
                case 214: {
                    if(value == null) {
                        value = new ShipComponents();
                        ProtoReader.NoteObject(value, source);
                    }
                    long tmp13 = (long)source.ReadInt64();
                    value.MaintenanceCostHelium = tmp13;
                    break;
                }
                case 215: {
                    if(value == null) {
                        value = new ShipComponents();
                        ProtoReader.NoteObject(value, source);
                    }
                    // MiningPower is the only double among these fields and SpeedInBattle the only
                    // float; every other numeric field is an int or a long.
                    double tmp14 = (double)source.ReadDouble();
                    value.MiningPower = tmp14;
                    break;
                }
                case 216: {
                    if(value == null) {
                        value = new ShipComponents();
                        ProtoReader.NoteObject(value, source);
                    }
                    int tmp15 = (int)source.ReadInt32();
                    value.ModelIndex = tmp15;
                    break;
                }
                case 217: {
                    if(value == null) {
                        value = new ShipComponents();
                        ProtoReader.NoteObject(value, source);
                    }
                    int tmp16 = (int)source.ReadInt32();
                    // Same armament table as field 209, so a given wire code means the same member
                    // for primary, extra and secondary armament.
                    switch(tmp16) {
                        case 0: tmp1 = global::Entities.ArmamentType.Laser; break;
                        case 1: tmp1 = global::Entities.ArmamentType.Blaster; break;
                        case 2: tmp1 = global::Entities.ArmamentType.HeavyGun; break;
                        case 3: tmp1 = global::Entities.ArmamentType.Missile; break;
                        default: source.ThrowEnumException(typeof(global::Entities.ArmamentType), tmp16); break;
                    }
                    // PrimaryArmamentType is not nullable, unlike the Extra and Secondary armament
                    // properties, so the decoded member is assigned directly.
                    global::Entities.ArmamentType tmp17 = (global::Entities.ArmamentType)(tmp1);
                    value.PrimaryArmamentType = tmp17;
                    break;
                }
                case 218: {
                    if(value == null) {
                        value = new ShipComponents();
                        ProtoReader.NoteObject(value, source);
                    }
                    int tmp18 = (int)source.ReadInt32();
                    switch(tmp18) {
                        case 0: tmp2 = global::Entities.ArmourType.EnergyShield; break;
                        case 1: tmp2 = global::Entities.ArmourType.HeavyArmour; break;
                        case 2: tmp2 = global::Entities.ArmourType.AntiMissileSystem; break;
                        case 3: tmp2 = global::Entities.ArmourType.ThermalShield; break;
                        default: source.ThrowEnumException(typeof(global::Entities.ArmourType), tmp18); break;
                    }
                    // PrimaryArmourType is nullable, unlike PrimaryArmamentType, so on a fresh
                    // object primary armour stays null when field 218 is absent.
                    global::Entities.ArmourType? tmp19 = (global::Entities.ArmourType?)(tmp2);
                    value.PrimaryArmourType = tmp19;
                    break;
                }
                case 219: {
                    if(value == null) {
                        value = new ShipComponents();
                        ProtoReader.NoteObject(value, source);
                    }
                    int tmp20 = (int)source.ReadInt32();
                    value.PrimaryDmg = tmp20;
                    break;
                }
                case 220: {
                    if(value == null) {
                        value = new ShipComponents();
                        ProtoReader.NoteObject(value, source);
                    }
                    int tmp21 = (int)source.ReadInt32();
                    value.PrimaryWeaponShootsMin = tmp21;
                    break;
                }
                case 221: {
                    if(value == null) {
                        value = new ShipComponents();
                        ProtoReader.NoteObject(value, source);
                    }
                    long tmp22 = (long)source.ReadInt64();
                    value.RatingPts = tmp22;
                    break;
                }
                case 222: {
                    if(value == null) {
                        value = new ShipComponents();
                        ProtoReader.NoteObject(value, source);
                    }
                    long tmp23 = (long)source.ReadInt64();
                    value.ReqAlloys = tmp23;
                    break;
                }
                case 223: {
                    if(value == null) {
                        value = new ShipComponents();
                        ProtoReader.NoteObject(value, source);
                    }
                    long tmp24 = (long)source.ReadInt64();
                    value.ReqCommandPoints = tmp24;
                    break;
                }
                case 224: {
                    if(value == null) {
                        value = new ShipComponents();
                        ProtoReader.NoteObject(value, source);
                    }
                    long tmp25 = (long)source.ReadInt64();
                    value.ReqDarkMatter = tmp25;
                    break;
                }
                case 225: {
                    if(value == null) {
                        value = new ShipComponents();
                        ProtoReader.NoteObject(value, source);
                    }
                    long tmp26 = (long)source.ReadInt64();
                    value.ReqElectronics = tmp26;
                    break;
                }
                case 226: {
                    if(value == null) {
                        value = new ShipComponents();
                        ProtoReader.NoteObject(value, source);
                    }
                    long tmp27 = (long)source.ReadInt64();
                    value.ReqHelium = tmp27;
                    break;
                }
                case 227: {
                    if(value == null) {
                        value = new ShipComponents();
                        ProtoReader.NoteObject(value, source);
                    }
                    long tmp28 = (long)source.ReadInt64();
                    value.ReqSilver = tmp28;
                    break;
                }
                case 228: {
                    if(value == null) {
                        value = new ShipComponents();
                        ProtoReader.NoteObject(value, source);
                    }
                    int tmp29 = (int)source.ReadInt32();
                    value.ReqTechnologyId = tmp29;
                    break;
                }
                case 229: {
                    if(value == null) {
                        value = new ShipComponents();
                        ProtoReader.NoteObject(value, source);
                    }
                    int tmp30 = (int)source.ReadInt32();
                    switch(tmp30) {
                        case 0: tmp1 = global::Entities.ArmamentType.Laser; break;
                        case 1: tmp1 = global::Entities.ArmamentType.Blaster; break;
                        case 2: tmp1 = global::Entities.ArmamentType.HeavyGun; break;
                        case 3: tmp1 = global::Entities.ArmamentType.Missile; break;
                        default: source.ThrowEnumException(typeof(global::Entities.ArmamentType), tmp30); break;
                    }
                    global::Entities.ArmamentType? tmp31 = (global::Entities.ArmamentType?)(tmp1);
                    value.SecondaryArmamentType = tmp31;
                    break;
                }
                case 230: {
                    if(value == null) {
                        value = new ShipComponents();
                        ProtoReader.NoteObject(value, source);
                    }
                    int tmp32 = (int)source.ReadInt32();
                    switch(tmp32) {
                        case 0: tmp2 = global::Entities.ArmourType.EnergyShield; break;
                        case 1: tmp2 = global::Entities.ArmourType.HeavyArmour; break;
                        case 2: tmp2 = global::Entities.ArmourType.AntiMissileSystem; break;
                        case 3: tmp2 = global::Entities.ArmourType.ThermalShield; break;
                        default: source.ThrowEnumException(typeof(global::Entities.ArmourType), tmp32); break;
                    }
                    global::Entities.ArmourType? tmp33 = (global::Entities.ArmourType?)(tmp2);
                    value.SecondaryArmourType = tmp33;
                    break;
                }
                case 231: {
                    if(value == null) {
                        value = new ShipComponents();
                        ProtoReader.NoteObject(value, source);
                    }
                    int tmp34 = (int)source.ReadInt32();
                    value.SecondaryDmg = tmp34;
                    break;
                }
                case 232: {
                    if(value == null) {
                        value = new ShipComponents();
                        ProtoReader.NoteObject(value, source);
                    }
                    int tmp35 = (int)source.ReadInt32();
                    value.SecondaryWeaponShootsMin = tmp35;
                    break;
                }
                case 233: {
                    if(value == null) {
                        value = new ShipComponents();
                        ProtoReader.NoteObject(value, source);
                    }
                    long tmp36 = (long)source.ReadInt64();
                    value.Speed = tmp36;
                    break;
                }
                case 234: {
                    if(value == null) {
                        value = new ShipComponents();
                        ProtoReader.NoteObject(value, source);
                    }
                    float tmp37 = (float)source.ReadSingle();
                    value.SpeedInBattle = tmp37;
                    break;
                }
                case 235: {
                    if(value == null) {
                        value = new ShipComponents();
                        ProtoReader.NoteObject(value, source);
                    }
                    int tmp38 = (int)source.ReadInt32();
                    // Wire codes 0 to 26 map in this order onto the ShipType members, independent
                    // of their underlying values. For example wire 12 yields CruiserLSGN_ESTH and
                    // 21 yields Wanderer, while 27 or any negative code goes to
                    // ThrowEnumException.
                    switch(tmp38) {
                        case 0: tmp3 = global::Entities.ShipType.ScoutLS; break;
                        case 1: tmp3 = global::Entities.ShipType.ScoutBL; break;
                        case 2: tmp3 = global::Entities.ShipType.ScoutGN; break;
                        case 3: tmp3 = global::Entities.ShipType.ScoutMS; break;
                        case 4: tmp3 = global::Entities.ShipType.FighterLS_ES; break;
                        case 5: tmp3 = global::Entities.ShipType.FighterBL_TH; break;
                        case 6: tmp3 = global::Entities.ShipType.FighterGN_HA; break;
                        case 7: tmp3 = global::Entities.ShipType.FighterMS_AMS; break;
                        case 8: tmp3 = global::Entities.ShipType.DestroyerLSBL_ES; break;
                        case 9: tmp3 = global::Entities.ShipType.DestroyerBLGN_TH; break;
                        case 10: tmp3 = global::Entities.ShipType.DestroyerGNMS_HA; break;
                        case 11: tmp3 = global::Entities.ShipType.DestroyerMSLS_AMS; break;
                        case 12: tmp3 = global::Entities.ShipType.CruiserLSGN_ESTH; break;
                        case 13: tmp3 = global::Entities.ShipType.CruiserGNMS_HAAMS; break;
                        case 14: tmp3 = global::Entities.ShipType.CruiserBLGN_ESHA; break;
                        case 15: tmp3 = global::Entities.ShipType.CruiserBLMS_THAMS; break;
                        case 16: tmp3 = global::Entities.ShipType.BattleshipLSBLGN_ESTH; break;
                        case 17: tmp3 = global::Entities.ShipType.BattleshipLSBLMS_HAAMS; break;
                        case 18: tmp3 = global::Entities.ShipType.BattleshipLSBLGN_ESHA; break;
                        case 19: tmp3 = global::Entities.ShipType.DreadnoughtLSGNMS_ESHAAMS; break;
                        case 20: tmp3 = global::Entities.ShipType.DreadnoughtBLGNMS_THHAAMS; break;
                        case 21: tmp3 = global::Entities.ShipType.Wanderer; break;
                        case 22: tmp3 = global::Entities.ShipType.Peacemaker; break;
                        case 23: tmp3 = global::Entities.ShipType.Guardian; break;
                        case 24: tmp3 = global::Entities.ShipType.Whip; break;
                        case 25: tmp3 = global::Entities.ShipType.MiningBarge; break;
                        case 26: tmp3 = global::Entities.ShipType.TransportBarge; break;
                        default: source.ThrowEnumException(typeof(global::Entities.ShipType), tmp38); break;
                    }
                    // Type is a non-nullable ShipType, so the decoded member is assigned as is.
                    global::Entities.ShipType tmp39 = (global::Entities.ShipType)(tmp3);
                    value.Type = tmp39;
                    break;
                }
                case 236: {
                    if(value == null) {
                        value = new ShipComponents();
                        ProtoReader.NoteObject(value, source);
                    }
                    long tmp40 = (long)source.ReadInt64();
                    value.Warehouse = tmp40;
                    break;
                }
                // Unknown field numbers are stepped over with SkipField, so a stream carrying
                // extra fields still loads; the object is created first, so a message of only
                // unknown fields still yields an instance.
                default: {
                    if(value == null) {
                        value = new ShipComponents();
                        ProtoReader.NoteObject(value, source);
                    }
                    source.SkipField();
                    break;
                }
            }
        }
        // Reached when the message held no fields at all: an empty payload produces a fresh
        // ShipComponents with default property values instead of null.
        if(value == null) {
            value = new ShipComponents();
            ProtoReader.NoteObject(value, source);
        }
        return value;
    }
    /// <summary>
    /// Serializes a ShopItem as fields 237 to 244. Id, Card1Id and CostUSD are written on every
    /// call, even when zero, while Card2Id to Card4Id and the two strings are written only when
    /// they hold a value.
    /// </summary>
    private static void Write(ShopItem value, ProtoWriter source) {
        // Only an exact ShopItem is accepted: a derived instance goes to ThrowUnexpectedSubtype
        // before any field is written.
        if(value.GetType() != typeof(global::Entities.ShopItem)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Entities.ShopItem), value.GetType());
        {
            // Field numbers above 15 need a two-byte tag. For example field 237 with wire type
            // Variant gives tag 237 * 8 = 1896, sent as the bytes 0xE8 0x0E, followed by the
            // varint of Card1Id.
            int tmpField = (int)(value.Card1Id);
            ProtoWriter.WriteFieldHeader(237, ProtoBuf.WireType.Variant, source);
            ProtoWriter.WriteInt32(tmpField, source);
        }
        {
            // A null Card2Id writes nothing, so on reading the property keeps its prior value,
            // null for a fresh object; a zero Card2Id is written and reads back as 0, not null.
            // Card3Id and Card4Id follow the same rule.
            global::System.Int32? tmpValue = value.Card2Id;
            if(tmpValue != null) {
                int tmpField = (int)(global::System.Int32)(tmpValue);
                ProtoWriter.WriteFieldHeader(238, ProtoBuf.WireType.Variant, source);
                ProtoWriter.WriteInt32(tmpField, source);
            }
        }
        {
            global::System.Int32? tmpValue = value.Card3Id;
            if(tmpValue != null) {
                int tmpField = (int)(global::System.Int32)(tmpValue);
                ProtoWriter.WriteFieldHeader(239, ProtoBuf.WireType.Variant, source);
                ProtoWriter.WriteInt32(tmpField, source);
            }
        }
        {
            global::System.Int32? tmpValue = value.Card4Id;
            if(tmpValue != null) {
                int tmpField = (int)(global::System.Int32)(tmpValue);
                ProtoWriter.WriteFieldHeader(240, ProtoBuf.WireType.Variant, source);
                ProtoWriter.WriteInt32(tmpField, source);
            }
        }
        {
            // CostUSD goes out as a 4-byte Fixed32 float, so it has single precision; a price like
            // 0.1 comes back as the nearest float, not an exact decimal.
            float tmpField = (float)(value.CostUSD);
            ProtoWriter.WriteFieldHeader(241, ProtoBuf.WireType.Fixed32, source);
            ProtoWriter.WriteSingle(tmpField, source);
        }
        {
            // Id is written even when 0. WriteInt32 encodes a negative number as a 10-byte varint,
            // as protobuf does for int32, so an Id of -1 costs ten payload bytes.
            int tmpField = (int)(value.Id);
            ProtoWriter.WriteFieldHeader(242, ProtoBuf.WireType.Variant, source);
            ProtoWriter.WriteInt32(tmpField, source);
        }
        {
            // Name is left out only when null; an empty string is still written as a zero-length
            // field. After a round trip into a fresh object, a null Name stays null and an empty
            // one stays empty.
            string tmpField = value.Name;
            if ((object)tmpField != null) {
                ProtoWriter.WriteFieldHeader(243, ProtoBuf.WireType.String, source);
                ProtoWriter.WriteString(tmpField, source);
            }
        }
        {
            // ServiceShopItemId follows the same null rule as Name, under field 244.
            string tmpField = value.ServiceShopItemId;
            if ((object)tmpField != null) {
                ProtoWriter.WriteFieldHeader(244, ProtoBuf.WireType.String, source);
                ProtoWriter.WriteString(tmpField, source);
            }
        }
    }
    /// <summary>
    /// Reads fields 237 to 244 into value, creating it lazily when null, and returns a non-null
    /// ShopItem. Properties whose fields the stream lacks keep their existing values, and a
    /// repeated field ends with its last value.
    /// </summary>
    private static Entities.ShopItem Read(ShopItem value, ProtoReader source) {
        int num;
        // Same header loop as the ShipComponents reader: zero or less ends this message.
        while ((num = source.ReadFieldHeader()) > 0) {
            switch(num) {
                case 237: {
                    if(value == null) {
                        value = new ShopItem();
                        ProtoReader.NoteObject(value, source);
                    }
                    // Card1Id is a plain int, so it is assigned directly; when field 237 is
                    // absent, a fresh item keeps 0.
                    int tmp1 = (int)source.ReadInt32();
                    value.Card1Id = tmp1;
                    break;
                }
                case 238: {
                    if(value == null) {
                        value = new ShopItem();
                        ProtoReader.NoteObject(value, source);
                    }
                    // The int is read and then wrapped in a nullable, so any Card2Id present on
                    // the wire becomes a non-null value, including 0.
                    global::System.Int32? tmp2 = (global::System.Int32?)(source.ReadInt32());
                    value.Card2Id = tmp2;
                    break;
                }
                case 239: {
                    if(value == null) {
                        value = new ShopItem();
                        ProtoReader.NoteObject(value, source);
                    }
                    global::System.Int32? tmp3 = (global::System.Int32?)(source.ReadInt32());
                    value.Card3Id = tmp3;
                    break;
                }
                case 240: {
                    if(value == null) {
                        value = new ShopItem();
                        ProtoReader.NoteObject(value, source);
                    }
                    global::System.Int32? tmp4 = (global::System.Int32?)(source.ReadInt32());
                    value.Card4Id = tmp4;
                    break;
                }
                case 241: {
                    if(value == null) {
                        value = new ShopItem();
                        ProtoReader.NoteObject(value, source);
                    }
                    // ReadSingle matches the Fixed32 float the writer emits for CostUSD.
                    float tmp5 = (float)source.ReadSingle();
                    value.CostUSD = tmp5;
                    break;
                }
                case 242: {
                    if(value == null) {
                        value = new ShopItem();
                        ProtoReader.NoteObject(value, source);
                    }
                    int tmp6 = (int)source.ReadInt32();
                    value.Id = tmp6;
                    break;
                }
                case 243: {
                    if(value == null) {
                        value = new ShopItem();
                        ProtoReader.NoteObject(value, source);
                    }
                    string tmp7 = (string)source.ReadString();
                    // A null from ReadString leaves Name untouched rather than clearing it, so
                    // merging into an existing item keeps its old name in that case.
                    if((object)tmp7 != null) {
                        value.Name = tmp7;
                    }
                    break;
                }
                case 244: {
                    if(value == null) {
                        value = new ShopItem();
                        ProtoReader.NoteObject(value, source);
                    }
                    string tmp8 = (string)source.ReadString();
                    if((object)tmp8 != null) {
                        value.ServiceShopItemId = tmp8;
                    }
                    break;
                }
                // Unrecognized fields are skipped after the item exists, so unknown data neither
                // stops the read nor drops the instance.
                default: {
                    if(value == null) {
                        value = new ShopItem();
                        ProtoReader.NoteObject(value, source);
                    }
                    source.SkipField();
                    break;
                }
            }
        }
        // An empty message still yields a new ShopItem with default values instead of null.
        if(value == null) {
            value = new ShopItem();
            ProtoReader.NoteObject(value, source);
        }
        return value;
    }
    /// <summary>
    /// Serializes a Star as fields 245 to 257. Resource amounts are doubles in fixed 8-byte form,
    /// coordinates and ids are varints, and Name and ResourcesAttritionDate are written only when
    /// set. Both enums go through position tables that send an unlisted member to
    /// ThrowEnumException.
    /// </summary>
    private static void Write(Star value, ProtoWriter source) {
        // Exact-type check as in the ShopItem writer: a subclass of Star goes to
        // ThrowUnexpectedSubtype before any field is written.
        if(value.GetType() != typeof(global::Entities.Star)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Entities.Star), value.GetType());
        {
            // Alloys is sent as Fixed64, eight bytes whatever its magnitude, so 0 and 1e12 take
            // the same space; DarkMatter, Electronics, Helium and Silver use the same form.
            double tmpField = (double)(value.Alloys);
            ProtoWriter.WriteFieldHeader(245, ProtoBuf.WireType.Fixed64, source);
            ProtoWriter.WriteDouble(tmpField, source);
        }
        {
            // CoordX and CoordY are int32 varints: a small positive coordinate takes one or two
            // bytes, a negative one ten.
            int tmpField = (int)(value.CoordX);
            ProtoWriter.WriteFieldHeader(246, ProtoBuf.WireType.Variant, source);
            ProtoWriter.WriteInt32(tmpField, source);
        }
        {
            int tmpField = (int)(value.CoordY);
            ProtoWriter.WriteFieldHeader(247, ProtoBuf.WireType.Variant, source);
            ProtoWriter.WriteInt32(tmpField, source);
        }
        {
            double tmpField = (double)(value.DarkMatter);
            ProtoWriter.WriteFieldHeader(248, ProtoBuf.WireType.Fixed64, source);
            ProtoWriter.WriteDouble(tmpField, source);
        }
        {
            double tmpField = (double)(value.Electronics);
            ProtoWriter.WriteFieldHeader(249, ProtoBuf.WireType.Fixed64, source);
            ProtoWriter.WriteDouble(tmpField, source);
        }
        {
            // GalaxyId and Id are written on every call, even when 0, so a reader always sees
            // them.
            int tmpField = (int)(value.GalaxyId);
            ProtoWriter.WriteFieldHeader(250, ProtoBuf.WireType.Variant, source);
            ProtoWriter.WriteInt32(tmpField, source);
        }
        {
            double tmpField = (double)(value.Helium);
            ProtoWriter.WriteFieldHeader(251, ProtoBuf.WireType.Fixed64, source);
            ProtoWriter.WriteDouble(tmpField, source);
        }
        {
            int tmpField = (int)(value.Id);
            ProtoWriter.WriteFieldHeader(252, ProtoBuf.WireType.Variant, source);
            ProtoWriter.WriteInt32(tmpField, source);
        }
        {
            // Name is omitted only when null; an empty string is written as a zero-length field.
            string tmpField = value.Name;
            if ((object)tmpField != null) {
                ProtoWriter.WriteFieldHeader(253, ProtoBuf.WireType.String, source);
                ProtoWriter.WriteString(tmpField, source);
            }
        }
        {
            // ResourcesAttritionDate is nullable, and null writes nothing, so "no date" is
            // expressed only by leaving field 254 out.
            global::System.DateTime? tmpValue = value.ResourcesAttritionDate;
            if(tmpValue != null) {
                global::System.DateTime tmpField = (global::System.DateTime)(global::System.DateTime)(tmpValue);
                // The header uses the String wire type because BclHelpers.WriteDateTime emits the
                // date as a length-delimited nested message rather than a single scalar.
                ProtoWriter.WriteFieldHeader(254, ProtoBuf.WireType.String, source);
                ProtoBuf.BclHelpers.WriteDateTime(tmpField, source);
            }
        }
        {
            global::Entities.ResourceWealthType tmpValue = value.ResourceWealthType;
            // The header is written before the switch, so for an unlisted member
            // ThrowEnumException is reached after the header for field 255 is already on the
            // stream.
            ProtoWriter.WriteFieldHeader(255, ProtoBuf.WireType.Variant, source);
            // Wire codes follow this list: Poor 0, Mediocre 1, Average 2, Secure 3, Rich 4. They are
            // independent of the enum's own underlying values.
            switch(tmpValue) {
                // With field 255 and Variant the tag is 255 * 8 = 2040, sent as 0xF8 0x0F. A
                // Secure star therefore writes the three bytes 0xF8 0x0F 0x03.
                case global::Entities.ResourceWealthType.Poor: {
                    ProtoWriter.WriteInt32(0, source);
                    break;
                }
                case global::Entities.ResourceWealthType.Mediocre: {
                    ProtoWriter.WriteInt32(1, source);
                    break;
                }
                case global::Entities.ResourceWealthType.Average: {
                    ProtoWriter.WriteInt32(2, source);
                    break;
                }
                case global::Entities.ResourceWealthType.Secure: {
                    ProtoWriter.WriteInt32(3, source);
                    break;
                }
                case global::Entities.ResourceWealthType.Rich: {
                    ProtoWriter.WriteInt32(4, source);
                    break;
                }
                // Any value outside the five listed members, such as an integer cast to
                // ResourceWealthType, goes to the writer's ThrowEnumException instead of being
                // written.
                default: ProtoWriter.ThrowEnumException(source, tmpValue); break;
            }
        }
        {
            // Silver sits between the two enum fields because the order follows field numbers: 255
            // for wealth, 256 for Silver, 257 for Type. Its Fixed64 tag is 256 * 8 + 1 = 2049,
            // sent as 0x81 0x10.
            double tmpField = (double)(value.Silver);
            ProtoWriter.WriteFieldHeader(256, ProtoBuf.WireType.Fixed64, source);
            ProtoWriter.WriteDouble(tmpField, source);
        }
        {
            global::Entities.StarType tmpValue = value.Type;
            ProtoWriter.WriteFieldHeader(257, ProtoBuf.WireType.Variant, source);
            // StarType maps by position: BlueSuperGiant 0, YellowGiant 1, RedDwarf to BlackHole as 2
            // to 4. Readers must use the same table.
            switch(tmpValue) {
                case global::Entities.StarType.BlueSuperGiant: {
                    ProtoWriter.WriteInt32(0, source);
                    break;
                }
                case global::Entities.StarType.YellowGiant: {
                    ProtoWriter.WriteInt32(1, source);
                    break;
                }
                case global::Entities.StarType.RedDwarf: {
                    ProtoWriter.WriteInt32(2, source);
                    break;
                }
                case global::Entities.StarType.WhiteDwarf: {
                    ProtoWriter.WriteInt32(3, source);
                    break;
                }
                case global::Entities.StarType.BlackHole: {
                    ProtoWriter.WriteInt32(4, source);
                    break;
                }
                // A StarType value that is not one of the five listed members is not written as a
                // number but goes to ThrowEnumException.
                default: ProtoWriter.ThrowEnumException(source, tmpValue); break;
            }
        }
    }
}
