    
    
    public sealed partial class ProtobufTypeModel : global::ProtoBuf.Meta.TypeModel {
        /// <summary>
        /// Serializes one ModuleComponents as fields 175 to 198, in ascending number order.
        /// Non-nullable properties are always written, even when zero. The three nullable ones
        /// (176, 177 and 184) are written only when they hold a value. Enums go through explicit
        /// member-to-number tables, and doubles are written as fixed 8-byte values.
        /// </summary>
        private static void Write(Entities.ModuleComponents value, global::ProtoBuf.ProtoWriter dest) {
            // Compares exact runtime types, so a derived instance is rejected rather than written
            // with this base layout. Without the check, a subclass's extra data would be dropped
            // without notice, and Read would rebuild it as a plain ModuleComponents.
            if ((object)(value.GetType()) != (object)(typeof(global::Entities.ModuleComponents))) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Entities.ModuleComponents), value.GetType());
            }
            // Each field starts with a header holding (field << 3) | wire type. For field 175 that
            // is 1400, which takes two varint bytes because it is at least 128 and below 16384.
            // Every field number in this document costs two header bytes.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(175, global::ProtoBuf.WireType.Variant, dest);
            // Written unconditionally, so a zero here still costs a header plus one value byte.
            // Under protobuf's varint rules a negative int32 is sign-extended and takes ten bytes.
            global::ProtoBuf.ProtoWriter.WriteInt32(value.AdditionalPerLevelMaxQuantity, dest);
            // The property is read once into a local so that the HasValue test and the value
            // written come from the same read. When it is null, field 176 is left out of the
            // output entirely.
            global::System.Nullable<global::Entities.ArmamentType> tmp873 = value.ArmamentType;
            if (tmp873.HasValue) {
                // The header goes out before the enum value is checked. If the switch below
                // reaches its default branch, the throw happens with field 176 already started in
                // dest.
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(176, global::ProtoBuf.WireType.Variant, dest);
                // The wire number is a literal chosen per member, not the member's own numeric
                // value. For example, Missile is always sent as 3. Read turns the number back into
                // a member by casting it to ArmamentType and matching it against these members.
                switch (tmp873.GetValueOrDefault()) {
                    case global::Entities.ArmamentType.Laser:
                        global::ProtoBuf.ProtoWriter.WriteInt32(((int)(0)), dest);
                        break;
                    case global::Entities.ArmamentType.Blaster:
                        global::ProtoBuf.ProtoWriter.WriteInt32(((int)(1)), dest);
                        break;
                    case global::Entities.ArmamentType.HeavyGun:
                        global::ProtoBuf.ProtoWriter.WriteInt32(((int)(2)), dest);
                        break;
                    case global::Entities.ArmamentType.Missile:
                        global::ProtoBuf.ProtoWriter.WriteInt32(((int)(3)), dest);
                        break;
                    default:
                        // Reached by any ArmamentType value that is not one of the four named
                        // members, such as one cast from an out-of-range integer. The value is
                        // handed to the library so the exception can report it.
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, tmp873.GetValueOrDefault());
                        break;
                }
            }
            // ArmourType has no None member and its wire value 0 is EnergyShield. A module without
            // armour is told apart from EnergyShield only by the field being left out when the
            // property is null.
            global::System.Nullable<global::Entities.ArmourType> tmp874 = value.ArmourType;
            // Same scheme as field 176: the header and value are written only when the nullable
            // property holds a value.
            if (tmp874.HasValue) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(177, global::ProtoBuf.WireType.Variant, dest);
                // Fixed mapping: EnergyShield 0, HeavyArmour 1, AntiMissileSystem 2, ThermalShield
                // 3. Any other value falls to the default branch and throws after the header has
                // been written.
                switch (tmp874.GetValueOrDefault()) {
                    case global::Entities.ArmourType.EnergyShield:
                        global::ProtoBuf.ProtoWriter.WriteInt32(((int)(0)), dest);
                        break;
                    case global::Entities.ArmourType.HeavyArmour:
                        global::ProtoBuf.ProtoWriter.WriteInt32(((int)(1)), dest);
                        break;
                    case global::Entities.ArmourType.AntiMissileSystem:
                        global::ProtoBuf.ProtoWriter.WriteInt32(((int)(2)), dest);
                        break;
                    case global::Entities.ArmourType.ThermalShield:
                        global::ProtoBuf.ProtoWriter.WriteInt32(((int)(3)), dest);
                        break;
                    default:
                        global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, tmp874.GetValueOrDefault());
                        break;
                }
            }
            // Connections is an int32 varint that is always present. Small non-negative counts fit
            // in one value byte, so a value of 4 costs three bytes with its two-byte header.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(178, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(value.Connections, dest);
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(179, global::ProtoBuf.WireType.Variant, dest);
            // ConstructionTimeSec, HitPoints and the other long fields use 64-bit varints. The
            // size grows with the value: 300 takes two bytes, and any negative long takes ten.
            global::ProtoBuf.ProtoWriter.WriteInt64(value.ConstructionTimeSec, dest);
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(180, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(value.HitPoints, dest);
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(181, global::ProtoBuf.WireType.Variant, dest);
            // InitMaxQuantity and ModelIndex are plain int32 varints, written every time. A reader
            // sees zero in the same way whether the property was zero or the field was never set.
            global::ProtoBuf.ProtoWriter.WriteInt32(value.InitMaxQuantity, dest);
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(182, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(value.ModelIndex, dest);
            // Fixed64 matches WriteDouble: the double is written as its 8 raw IEEE 754 bytes. Each
            // double field therefore costs 10 bytes in total (two header bytes for 1465, plus
            // eight) whatever its value, including 0.0 and NaN.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(183, global::ProtoBuf.WireType.Fixed64, dest);
            global::ProtoBuf.ProtoWriter.WriteDouble(value.ProductionPower, dest);
            // Optional int: null leaves out field 184, but 0 is written as a header plus one zero
            // byte. Read wraps the number back into a nullable, so 0 survives a round trip as 0
            // and not as null.
            global::System.Nullable<int> tmp875 = value.ProvidedBonusId;
            if (tmp875.HasValue) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(184, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp875.GetValueOrDefault(), dest);
            }
            // RatingPts and the five Req* costs (185 to 190) are unconditional int64 varints,
            // written one after another in field-number order.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(185, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(value.RatingPts, dest);
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(186, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(value.ReqAlloys, dest);
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(187, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(value.ReqDarkMatter, dest);
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(188, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(value.ReqElectronics, dest);
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(189, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(value.ReqHelium, dest);
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(190, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(value.ReqSilver, dest);
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(191, global::ProtoBuf.WireType.Variant, dest);
            // ReqTechnologyId is a non-nullable int32, so the field is written even when it is
            // zero.
            global::ProtoBuf.ProtoWriter.WriteInt32(value.ReqTechnologyId, dest);
            // Type is non-nullable, so field 192 is written for every module. Its header goes out
            // before the value is validated by the switch.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(192, global::ProtoBuf.WireType.Variant, dest);
            // Thirty members map to wire numbers 0 through 29 in declaration order here. For
            // example, HeliumExtractor is sent as 11 and InterstellarPropagandaEmmiter as 29. A
            // ModuleType member added without a case here will throw when written.
            switch (value.Type) {
                case global::Entities.ModuleType.SpaceStation:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(0)), dest);
                    break;
                case global::Entities.ModuleType.ConnectionChamberCross:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(1)), dest);
                    break;
                case global::Entities.ModuleType.ConnectionChamberTShape:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(2)), dest);
                    break;
                case global::Entities.ModuleType.ConnectionChamberTube:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(3)), dest);
                    break;
                case global::Entities.ModuleType.SilverDepository:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(4)), dest);
                    break;
                case global::Entities.ModuleType.AlloysWarehouse:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(5)), dest);
                    break;
                case global::Entities.ModuleType.ElectronicsWarehouse:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(6)), dest);
                    break;
                case global::Entities.ModuleType.HeliumReservoir:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(7)), dest);
                    break;
                case global::Entities.ModuleType.SilverMinerDrone:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(8)), dest);
                    break;
                case global::Entities.ModuleType.AlloyWorks:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(9)), dest);
                    break;
                case global::Entities.ModuleType.ElectronicsFactory:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(10)), dest);
                    break;
                case global::Entities.ModuleType.HeliumExtractor:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(11)), dest);
                    break;
                case global::Entities.ModuleType.Spaceshipyard:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(12)), dest);
                    break;
                case global::Entities.ModuleType.SpaceshipsDock:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(13)), dest);
                    break;
                case global::Entities.ModuleType.ModulesWorkshop:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(14)), dest);
                    break;
                case global::Entities.ModuleType.SpaceshipsWorkshop:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(15)), dest);
                    break;
                case global::Entities.ModuleType.LaserArmament:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(16)), dest);
                    break;
                case global::Entities.ModuleType.BlasterArmament:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(17)), dest);
                    break;
                case global::Entities.ModuleType.GunArmament:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(18)), dest);
                    break;
                case global::Entities.ModuleType.MissilesLauncher:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(19)), dest);
                    break;
                case global::Entities.ModuleType.EnergyShield:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(20)), dest);
                    break;
                case global::Entities.ModuleType.ThermalShield:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(21)), dest);
                    break;
                case global::Entities.ModuleType.HeavyArmour:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(22)), dest);
                    break;
                case global::Entities.ModuleType.AntiMissileSystem:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(23)), dest);
                    break;
                case global::Entities.ModuleType.ScienceLab:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(24)), dest);
                    break;
                case global::Entities.ModuleType.EspionageBureau:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(25)), dest);
                    break;
                case global::Entities.ModuleType.TradeCenter:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(26)), dest);
                    break;
                case global::Entities.ModuleType.Embassy:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(27)), dest);
                    break;
                case global::Entities.ModuleType.Congress:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(28)), dest);
                    break;
                case global::Entities.ModuleType.InterstellarPropagandaEmmiter:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(29)), dest);
                    break;
                default:
                    // Catches any ModuleType value outside the thirty cases above, so an unnamed
                    // numeric enum value never reaches the stream as a plain integer.
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, value.Type);
                    break;
            }
            // The five Warehouse* capacities (193 to 197) are unconditional int64 varints,
            // following the same size rules as the cost fields.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(193, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(value.WarehouseForAlloys, dest);
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(194, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(value.WarehouseForDarkMatter, dest);
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(195, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(value.WarehouseForElectronics, dest);
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(196, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(value.WarehouseForHelium, dest);
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(197, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt64(value.WarehouseForSilver, dest);
            // WeaponPower, field 198, is the last field written, and it is a fixed 8-byte double
            // like ProductionPower.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(198, global::ProtoBuf.WireType.Fixed64, dest);
            global::ProtoBuf.ProtoWriter.WriteDouble(value.WeaponPower, dest);
        }
        
        /// <summary>
        /// Reads fields until the reader reports no further header, assigning each recognised field
        /// onto value. When value is passed in non-null, only the fields present change and the
        /// rest keep their current values. When value is null, an instance is created on the first
        /// field of any kind. The result is never null.
        /// </summary>
        private static global::Entities.ModuleComponents Read(global::Entities.ModuleComponents value, global::ProtoBuf.ProtoReader source) {
            // Holds the current field number for the loop. The enum cases also reuse it to hold
            // the raw wire value just read, so their exception can report that number.
            int num;
            // A header number of zero or less ends the loop, which marks the end of this message's
            // data. Fields may arrive in any order, and a field that appears twice is simply
            // assigned twice, so the last one wins.
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 175:
                        // This same create-and-register block repeats in every case: the instance
                        // is made only once, when the first field arrives, and NoteObject
                        // registers it with source right away, before any property is assigned.
                        if (((object)(value)) == null) {
                            value = new global::Entities.ModuleComponents();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        // A plain assignment, so a repeated field 175 overwrites the earlier value
                        // instead of adding to it.
                        value.AdditionalPerLevelMaxQuantity = source.ReadInt32();
                        break;
                    case 176:
                        if (((object)(value)) == null) {
                            value = new global::Entities.ModuleComponents();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        // Starts at the enum default. The switch below either replaces it with a
                        // named member or throws, so that default is never stored on its own.
                        global::Entities.ArmamentType tmp876 = default(global::Entities.ArmamentType);
                        // The raw int is stored in num before it is cast, so ThrowEnumException
                        // can name the exact number received, for example 9, when it matches no
                        // member.
                        switch (((global::Entities.ArmamentType)(num = source.ReadInt32()))) {
                            default:
                                // The default label comes first in the source, but a C# switch
                                // picks a case by value, not by position. Only integers that match
                                // none of the four members get here.
                                source.ThrowEnumException(typeof(global::Entities.ArmamentType), num);
                                break;
                            case global::Entities.ArmamentType.Laser:
                                tmp876 = global::Entities.ArmamentType.Laser;
                                break;
                            case global::Entities.ArmamentType.Blaster:
                                tmp876 = global::Entities.ArmamentType.Blaster;
                                break;
                            case global::Entities.ArmamentType.HeavyGun:
                                tmp876 = global::Entities.ArmamentType.HeavyGun;
                                break;
                            case global::Entities.ArmamentType.Missile:
                                tmp876 = global::Entities.ArmamentType.Missile;
                                break;
                        }
                        // Wrapping always gives HasValue, so a field 176 that is present never
                        // reads back as null, even for Laser (0). Null comes only from the field
                        // being absent, and Write omits it only when the property is null.
                        global::System.Nullable<global::Entities.ArmamentType> tmp877 = new global::System.Nullable<global::Entities.ArmamentType>(tmp876);
                        value.ArmamentType = tmp877;
                        break;
                    case 177:
                        if (((object)(value)) == null) {
                            value = new global::Entities.ModuleComponents();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        // Mirrors the ArmamentType case for field 177: the default value is
                        // replaced by a matched member or the read throws.
                        global::Entities.ArmourType tmp878 = default(global::Entities.ArmourType);
                        // A wire 0 matches EnergyShield here, so a module written with
                        // EnergyShield armour reads back as EnergyShield and not as a missing
                        // value.
                        switch (((global::Entities.ArmourType)(num = source.ReadInt32()))) {
                            default:
                                source.ThrowEnumException(typeof(global::Entities.ArmourType), num);
                                break;
                            case global::Entities.ArmourType.EnergyShield:
                                tmp878 = global::Entities.ArmourType.EnergyShield;
                                break;
                            case global::Entities.ArmourType.HeavyArmour:
                                tmp878 = global::Entities.ArmourType.HeavyArmour;
                                break;
                            case global::Entities.ArmourType.AntiMissileSystem:
                                tmp878 = global::Entities.ArmourType.AntiMissileSystem;
                                break;
                            case global::Entities.ArmourType.ThermalShield:
                                tmp878 = global::Entities.ArmourType.ThermalShield;
                                break;
                        }
                        // As with field 176, the value is always wrapped with HasValue set.
                        // ArmourType becomes null after a read only if field 177 never appears and
                        // value started out null, or already held null.
                        global::System.Nullable<global::Entities.ArmourType> tmp879 = new global::System.Nullable<global::Entities.ArmourType>(tmp878);
                        value.ArmourType = tmp879;
                        break;
                    case 178:
                        if (((object)(value)) == null) {
                            value = new global::Entities.ModuleComponents();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        // Int32 fields such as Connections, InitMaxQuantity, ModelIndex and
                        // ReqTechnologyId are read with ReadInt32, matching the WriteInt32 calls
                        // used for them in Write.
                        value.Connections = source.ReadInt32();
                        break;
                    case 179:
                        if (((object)(value)) == null) {
                            value = new global::Entities.ModuleComponents();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        // The long fields (179, 180, 185 to 190 and 193 to 197) are read with
                        // ReadInt64, matching the WriteInt64 calls in Write, so values beyond the
                        // int range are kept.
                        value.ConstructionTimeSec = source.ReadInt64();
                        break;
                    case 180:
                        if (((object)(value)) == null) {
                            value = new global::Entities.ModuleComponents();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        value.HitPoints = source.ReadInt64();
                        break;
                    case 181:
                        if (((object)(value)) == null) {
                            value = new global::Entities.ModuleComponents();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        value.InitMaxQuantity = source.ReadInt32();
                        break;
                    case 182:
                        if (((object)(value)) == null) {
                            value = new global::Entities.ModuleComponents();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        value.ModelIndex = source.ReadInt32();
                        break;
                    case 183:
                        if (((object)(value)) == null) {
                            value = new global::Entities.ModuleComponents();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        // Fields 183 and 198 come back through ReadDouble, matching the Fixed64
                        // doubles written by Write.
                        value.ProductionPower = source.ReadDouble();
                        break;
                    case 184:
                        if (((object)(value)) == null) {
                            value = new global::Entities.ModuleComponents();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        // Any value that is present, including 0, becomes a non-null
                        // ProvidedBonusId. Only a missing field 184 leaves the property as it was.
                        global::System.Nullable<int> tmp880 = new global::System.Nullable<int>(source.ReadInt32());
                        value.ProvidedBonusId = tmp880;
                        break;
                    case 185:
                        if (((object)(value)) == null) {
                            value = new global::Entities.ModuleComponents();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        value.RatingPts = source.ReadInt64();
                        break;
                    case 186:
                        if (((object)(value)) == null) {
                            value = new global::Entities.ModuleComponents();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        value.ReqAlloys = source.ReadInt64();
                        break;
                    case 187:
                        if (((object)(value)) == null) {
                            value = new global::Entities.ModuleComponents();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        value.ReqDarkMatter = source.ReadInt64();
                        break;
                    case 188:
                        if (((object)(value)) == null) {
                            value = new global::Entities.ModuleComponents();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        value.ReqElectronics = source.ReadInt64();
                        break;
                    case 189:
                        if (((object)(value)) == null) {
                            value = new global::Entities.ModuleComponents();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        value.ReqHelium = source.ReadInt64();
                        break;
                    case 190:
                        if (((object)(value)) == null) {
                            value = new global::Entities.ModuleComponents();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        value.ReqSilver = source.ReadInt64();
                        break;
                    case 191:
                        if (((object)(value)) == null) {
                            value = new global::Entities.ModuleComponents();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        value.ReqTechnologyId = source.ReadInt32();
                        break;
                    case 192:
                        if (((object)(value)) == null) {
                            value = new global::Entities.ModuleComponents();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        // Starts at SpaceStation, the member for wire value 0. Every case that does not
                        // throw replaces it.
                        global::Entities.ModuleType tmp881 = default(global::Entities.ModuleType);
                        // The cast wire number is matched against all thirty members. For example,
                        // wire 12 selects Spaceshipyard, and wire 30 or -1 falls to the default
                        // branch and throws.
                        switch (((global::Entities.ModuleType)(num = source.ReadInt32()))) {
                            case global::Entities.ModuleType.SpaceStation:
                                tmp881 = global::Entities.ModuleType.SpaceStation;
                                break;
                            case global::Entities.ModuleType.ConnectionChamberCross:
                                tmp881 = global::Entities.ModuleType.ConnectionChamberCross;
                                break;
                            case global::Entities.ModuleType.ConnectionChamberTShape:
                                tmp881 = global::Entities.ModuleType.ConnectionChamberTShape;
                                break;
                            case global::Entities.ModuleType.ConnectionChamberTube:
                                tmp881 = global::Entities.ModuleType.ConnectionChamberTube;
                                break;
                            case global::Entities.ModuleType.SilverDepository:
                                tmp881 = global::Entities.ModuleType.SilverDepository;
                                break;
                            case global::Entities.ModuleType.AlloysWarehouse:
                                tmp881 = global::Entities.ModuleType.AlloysWarehouse;
                                break;
                            case global::Entities.ModuleType.ElectronicsWarehouse:
                                tmp881 = global::Entities.ModuleType.ElectronicsWarehouse;
                                break;
                            case global::Entities.ModuleType.HeliumReservoir:
                                tmp881 = global::Entities.ModuleType.HeliumReservoir;
                                break;
                            case global::Entities.ModuleType.SilverMinerDrone:
                                tmp881 = global::Entities.ModuleType.SilverMinerDrone;
                                break;
                            case global::Entities.ModuleType.AlloyWorks:
                                tmp881 = global::Entities.ModuleType.AlloyWorks;
                                break;
                            case global::Entities.ModuleType.ElectronicsFactory:
                                tmp881 = global::Entities.ModuleType.ElectronicsFactory;
                                break;
                            case global::Entities.ModuleType.HeliumExtractor:
                                tmp881 = global::Entities.ModuleType.HeliumExtractor;
                                break;
                            case global::Entities.ModuleType.Spaceshipyard:
                                tmp881 = global::Entities.ModuleType.Spaceshipyard;
                                break;
                            case global::Entities.ModuleType.SpaceshipsDock:
                                tmp881 = global::Entities.ModuleType.SpaceshipsDock;
                                break;
                            case global::Entities.ModuleType.ModulesWorkshop:
                                tmp881 = global::Entities.ModuleType.ModulesWorkshop;
                                break;
                            case global::Entities.ModuleType.SpaceshipsWorkshop:
                                tmp881 = global::Entities.ModuleType.SpaceshipsWorkshop;
                                break;
                            case global::Entities.ModuleType.LaserArmament:
                                tmp881 = global::Entities.ModuleType.LaserArmament;
                                break;
                            case global::Entities.ModuleType.BlasterArmament:
                                tmp881 = global::Entities.ModuleType.BlasterArmament;
                                break;
                            case global::Entities.ModuleType.GunArmament:
                                tmp881 = global::Entities.ModuleType.GunArmament;
                                break;
                            case global::Entities.ModuleType.MissilesLauncher:
                                tmp881 = global::Entities.ModuleType.MissilesLauncher;
                                break;
                            case global::Entities.ModuleType.EnergyShield:
                                tmp881 = global::Entities.ModuleType.EnergyShield;
                                break;
                            case global::Entities.ModuleType.ThermalShield:
                                tmp881 = global::Entities.ModuleType.ThermalShield;
                                break;
                            case global::Entities.ModuleType.HeavyArmour:
                                tmp881 = global::Entities.ModuleType.HeavyArmour;
                                break;
                            case global::Entities.ModuleType.AntiMissileSystem:
                                tmp881 = global::Entities.ModuleType.AntiMissileSystem;
                                break;
                            case global::Entities.ModuleType.ScienceLab:
                                tmp881 = global::Entities.ModuleType.ScienceLab;
                                break;
                            case global::Entities.ModuleType.EspionageBureau:
                                tmp881 = global::Entities.ModuleType.EspionageBureau;
                                break;
                            case global::Entities.ModuleType.TradeCenter:
                                tmp881 = global::Entities.ModuleType.TradeCenter;
                                break;
                            case global::Entities.ModuleType.Embassy:
                                tmp881 = global::Entities.ModuleType.Embassy;
                                break;
                            case global::Entities.ModuleType.Congress:
                                tmp881 = global::Entities.ModuleType.Congress;
                                break;
                            case global::Entities.ModuleType.InterstellarPropagandaEmmiter:
                                tmp881 = global::Entities.ModuleType.InterstellarPropagandaEmmiter;
                                break;
                            default:
                                // Throwing here stops the read partway through, so any fields
                                // already assigned to value stay assigned.
                                source.ThrowEnumException(typeof(global::Entities.ModuleType), num);
                                break;
                        }
                        // Type is assigned only after the switch has accepted the number, so a bad
                        // number never reaches the property.
                        value.Type = tmp881;
                        break;
                    case 193:
                        if (((object)(value)) == null) {
                            value = new global::Entities.ModuleComponents();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        value.WarehouseForAlloys = source.ReadInt64();
                        break;
                    case 194:
                        if (((object)(value)) == null) {
                            value = new global::Entities.ModuleComponents();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        value.WarehouseForDarkMatter = source.ReadInt64();
                        break;
                    case 195:
                        if (((object)(value)) == null) {
                            value = new global::Entities.ModuleComponents();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        value.WarehouseForElectronics = source.ReadInt64();
                        break;
                    case 196:
                        if (((object)(value)) == null) {
                            value = new global::Entities.ModuleComponents();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        value.WarehouseForHelium = source.ReadInt64();
                        break;
                    case 197:
                        if (((object)(value)) == null) {
                            value = new global::Entities.ModuleComponents();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        value.WarehouseForSilver = source.ReadInt64();
                        break;
                    case 198:
                        if (((object)(value)) == null) {
                            value = new global::Entities.ModuleComponents();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        value.WeaponPower = source.ReadDouble();
                        break;
                    // Unrecognised field numbers still trigger creation of the instance. A message
                    // made up only of unknown fields therefore produces a default ModuleComponents
                    // instead of null.
                    default:
                        if (((object)(value)) == null) {
                            value = new global::Entities.ModuleComponents();
                            global::ProtoBuf.ProtoReader.NoteObject(value, source);
                        }
                        // SkipField uses the wire type from the header to consume the field's
                        // payload, leaving source at the next header. Without this step, the next
                        // ReadFieldHeader would read payload bytes as a header.
                        source.SkipField();
                        break;
                }
            }
            // Covers a message with no fields at all and a null value passed in: the caller still
            // receives a new, registered instance with every property at its default.
            if (((object)(value)) == null) {
                value = new global::Entities.ModuleComponents();
                global::ProtoBuf.ProtoReader.NoteObject(value, source);
            }
            // Returns either the instance the caller passed in, now updated, or the one created
            // during the loop.
            return value;
        }
        
        /// <summary>
        /// Serializes a Ship as fields 199 to 206 in ascending order. The two dates, Id,
        /// IsUnderConstruction, Quantity, Type and UserId are always written, and FleetId only when
        /// it has a value.
        /// </summary>
        private static void Write(global::Entities.Ship value, global::ProtoBuf.ProtoWriter dest) {
            // Exact-type check, as for ModuleComponents: a subclass of Ship is refused instead of
            // being written with only the Ship fields.
            if ((object)(value.GetType()) != (object)(typeof(global::Entities.Ship))) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Entities.Ship), value.GetType());
            }
            // The header declares a length-delimited value. BclHelpers then writes the DateTime
            // inside it as a nested block in its own layout, so the date is not written as a bare
            // integer.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(199, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.BclHelpers.WriteDateTime(value.ConstructionEndDate, dest);
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(200, global::ProtoBuf.WireType.String, dest);
            // The start date follows the same encoding as the end date. Both are always written,
            // so a default DateTime still produces field 200.
            global::ProtoBuf.BclHelpers.WriteDateTime(value.ConstructionStartDate, dest);
            // FleetId is optional. Null leaves out field 201, and any present value, including 0,
            // is written as an int32 varint.
            global::System.Nullable<int> tmp882 = value.FleetId;
            if (tmp882.HasValue) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(201, global::ProtoBuf.WireType.Variant, dest);
                global::ProtoBuf.ProtoWriter.WriteInt32(tmp882.GetValueOrDefault(), dest);
            }
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(202, global::ProtoBuf.WireType.Variant, dest);
            // Id is an unconditional int32 varint, so an unsaved ship with Id 0 still writes field
            // 202 with a zero value.
            global::ProtoBuf.ProtoWriter.WriteInt32(value.Id, dest);
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(203, global::ProtoBuf.WireType.Variant, dest);
            // The bool goes out as a varint, 1 for true and 0 for false. Because the property is
            // non-nullable, false is still written with its header.
            global::ProtoBuf.ProtoWriter.WriteBoolean(value.IsUnderConstruction, dest);
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(204, global::ProtoBuf.WireType.Fixed64, dest);
            // Quantity is a double and not an integer, so it takes a fixed 8 bytes after its
            // two-byte header and can carry fractional amounts.
            global::ProtoBuf.ProtoWriter.WriteDouble(value.Quantity, dest);
            // Type is non-nullable, so field 205 is always present, and its header is written
            // before the switch checks the value.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(205, global::ProtoBuf.WireType.Variant, dest);
            // Twenty-seven ShipType members map to wire numbers 0 through 26 in the order listed.
            // For example, ScoutLS is 0, Wanderer is 21 and TransportBarge is 26.
            switch (value.Type) {
                case global::Entities.ShipType.ScoutLS:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(0)), dest);
                    break;
                case global::Entities.ShipType.ScoutBL:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(1)), dest);
                    break;
                case global::Entities.ShipType.ScoutGN:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(2)), dest);
                    break;
                case global::Entities.ShipType.ScoutMS:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(3)), dest);
                    break;
                case global::Entities.ShipType.FighterLS_ES:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(4)), dest);
                    break;
                case global::Entities.ShipType.FighterBL_TH:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(5)), dest);
                    break;
                case global::Entities.ShipType.FighterGN_HA:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(6)), dest);
                    break;
                case global::Entities.ShipType.FighterMS_AMS:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(7)), dest);
                    break;
                case global::Entities.ShipType.DestroyerLSBL_ES:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(8)), dest);
                    break;
                case global::Entities.ShipType.DestroyerBLGN_TH:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(9)), dest);
                    break;
                case global::Entities.ShipType.DestroyerGNMS_HA:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(10)), dest);
                    break;
                case global::Entities.ShipType.DestroyerMSLS_AMS:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(11)), dest);
                    break;
                case global::Entities.ShipType.CruiserLSGN_ESTH:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(12)), dest);
                    break;
                case global::Entities.ShipType.CruiserGNMS_HAAMS:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(13)), dest);
                    break;
                case global::Entities.ShipType.CruiserBLGN_ESHA:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(14)), dest);
                    break;
                case global::Entities.ShipType.CruiserBLMS_THAMS:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(15)), dest);
                    break;
                case global::Entities.ShipType.BattleshipLSBLGN_ESTH:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(16)), dest);
                    break;
                case global::Entities.ShipType.BattleshipLSBLMS_HAAMS:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(17)), dest);
                    break;
                case global::Entities.ShipType.BattleshipLSBLGN_ESHA:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(18)), dest);
                    break;
                case global::Entities.ShipType.DreadnoughtLSGNMS_ESHAAMS:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(19)), dest);
                    break;
                case global::Entities.ShipType.DreadnoughtBLGNMS_THHAAMS:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(20)), dest);
                    break;
                case global::Entities.ShipType.Wanderer:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(21)), dest);
                    break;
                case global::Entities.ShipType.Peacemaker:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(22)), dest);
                    break;
                case global::Entities.ShipType.Guardian:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(23)), dest);
                    break;
                case global::Entities.ShipType.Whip:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(24)), dest);
                    break;
                case global::Entities.ShipType.MiningBarge:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(25)), dest);
                    break;
                case global::Entities.ShipType.TransportBarge:
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)(26)), dest);
                    break;
                default:
                    // Any ShipType value outside the twenty-seven cases throws here instead of
                    // being written as a raw number.
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, value.Type);
                    break;
            }
            // UserId, field 206, is the last field and an unconditional int32 varint. With it,
            // every Ship writes at least seven fields, eight when FleetId is set.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(206, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(value.UserId, dest);
        }
    }
    
