/*
 * Converts four entity types to and from protocol buffers by hand through protobuf-net's
 * ProtoReader and ProtoWriter, inside a partial TypeModel subclass. Each Read loops over field
 * headers until the reader returns 0 and dispatches on the field number. It creates the target
 * lazily when the caller passes none and merges decoded values into it. Each Write emits fields in
 * ascending number order and omits only null strings and unset nullables. Enums travel as integer
 * codes mapped case by case, and each type's field numbers sit in a separate range: Fleet 70–91,
 * PackageItem 92–95, Package 96–105, LogEntry 106–127.
 */
using ProtoBuf.Meta;

#pragma warning disable CS1591, CS0612, CS3021, IDE1006
    public sealed partial class ProtobufTypeModel : global::ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Decodes one Fleet message into value, or into a new Fleet when value is null, and
        /// returns that instance. Fields missing from the stream leave the matching property as it
        /// was, so passing an existing Fleet merges the message into it instead of replacing it.
        /// Fields may arrive in any order and repeat; the last occurrence of a field wins because
        /// every case simply assigns.
        /// </summary>
        private static global::Entities.Fleet Read(global::Entities.Fleet value, global::ProtoBuf.ProtoReader source)
        {
            // These locals hold the decoded enum between the integer switch and the property
            // assignment. They are declared outside the loop, so a repeated field 77 or 86
            // overwrites them; they start as each enum's default but are only copied to the Fleet
            // when their field is actually present.
            global::Entities.FleetType field5 = default;
            global::Entities.ResourceType field22 = default;
            int num;
            // ReadFieldHeader yields the next field number, or 0 when the message or stream ends,
            // which stops the loop. Every header it returns must have its payload consumed by
            // exactly one Read call or by SkipField; otherwise the next header would be read from
            // the middle of a value.
            while ((num = source.ReadFieldHeader()) > 0)
            {
                
                switch (num)
                {
                    case 70:
                        // The instance is created on the first field rather than before the loop,
                        // so a caller-supplied object is reused untouched until data arrives.
                        // NoteObject registers the new object with the reader immediately, before
                        // any property is set, which is the order protobuf-net's object tracking
                        // expects.
                        if(value == default(global::Entities.Fleet))
                        {
                            var tmp = new global::Entities.Fleet();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        // The warehouse amounts are doubles read as 8-byte fixed64 values, so the
                        // sender must use the same wire type for field 70.
                        var field64 = source.ReadDouble();
                        value.AlloysInWarehouse = field64;
                        break;
                    case 71:
                        if(value == default(global::Entities.Fleet))
                        {
                            var tmp = new global::Entities.Fleet();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        // Coordinates are floats read as 4-byte fixed32 values; a sender writing
                        // field 71 as a double would not match this read.
                        var field65 = source.ReadSingle();
                        value.CoordX = field65;
                        break;
                    case 72:
                        if(value == default(global::Entities.Fleet))
                        {
                            var tmp = new global::Entities.Fleet();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        var field66 = source.ReadSingle();
                        value.CoordY = field66;
                        break;
                    case 73:
                        if(value == default(global::Entities.Fleet))
                        {
                            var tmp = new global::Entities.Fleet();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        var field67 = source.ReadDouble();
                        value.DarkMatterInWarehouse = field67;
                        break;
                    case 74:
                        if(value == default(global::Entities.Fleet))
                        {
                            var tmp = new global::Entities.Fleet();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        // DestCoordX is nullable, but a present field always yields a real float,
                        // so the property can only become non-null here. A Fleet that should keep
                        // a null destination simply has no field 74 in the message, and the
                        // property keeps whatever the instance already held.
                        float? field68 = source.ReadSingle();
                        value.DestCoordX = field68;
                        break;
                    case 75:
                        if(value == default(global::Entities.Fleet))
                        {
                            var tmp = new global::Entities.Fleet();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        float? field69 = source.ReadSingle();
                        value.DestCoordY = field69;
                        break;
                    case 76:
                        if(value == default(global::Entities.Fleet))
                        {
                            var tmp = new global::Entities.Fleet();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        var field70 = source.ReadDouble();
                        value.ElectronicsInWarehouse = field70;
                        break;
                    case 77:
                        // Comparing with null is the same test as the default(Fleet) checks in the
                        // other cases, since Fleet is a reference type here.
                        if (value == null)
                        {
                            var tmp = new global::Entities.Fleet();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        // The integer code is translated by an explicit switch, not a cast, so the
                        // wire numbers stay fixed even if the FleetType members are reordered. For
                        // example, a code of 3 selects Brigade and a code of 7 selects Base.
                        int fleetTypeValue = source.ReadInt32();
                        switch (fleetTypeValue)
                        {
                            case 0:
                                field5 = global::Entities.FleetType.Company;
                                break;
                            case 1:
                                field5 = global::Entities.FleetType.Division;
                                break;
                            case 2:
                                field5 = global::Entities.FleetType.Regiment;
                                break;
                            case 3:
                                field5 = global::Entities.FleetType.Brigade;
                                break;
                            case 4:
                                field5 = global::Entities.FleetType.Corps;
                                break;
                            case 5:
                                field5 = global::Entities.FleetType.Army;
                                break;
                            case 6:
                                field5 = global::Entities.FleetType.Front;
                                break;
                            case 7:
                                field5 = global::Entities.FleetType.Base;
                                break;
                            // Any code outside 0–7, such as 8 or -1, goes to the reader's
                            // ThrowEnumException, which in protobuf-net raises a ProtoException
                            // naming FleetType and the code, so decoding stops instead of storing
                            // an undefined value.
                            default:
                                source.ThrowEnumException(typeof(global::Entities.FleetType), fleetTypeValue);
                                break;
                        }
                        // The assignment comes after the switch, so FleetType is set only when a
                        // known code was decoded.
                        var field71 = field5;
                        value.FleetType = field71;
                        break;
                    case 78:
                        if(value == default(global::Entities.Fleet))
                        {
                            var tmp = new global::Entities.Fleet();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        // As with the destination coordinates, a present FollowFleetId is always
                        // non-null after this read; null is expressed only by leaving field 78
                        // out.
                        int? field72 = source.ReadInt32();
                        value.FollowFleetId = field72;
                        break;
                    case 79:
                        if(value == default(global::Entities.Fleet))
                        {
                            var tmp = new global::Entities.Fleet();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        // GalaxyId, Id and UserId are plain ints read as varints; negative values
                        // are valid on the wire but, under the protobuf standard, a negative int32
                        // varint occupies ten bytes.
                        var field73 = source.ReadInt32();
                        value.GalaxyId = field73;
                        break;
                    case 80:
                        if(value == default(global::Entities.Fleet))
                        {
                            var tmp = new global::Entities.Fleet();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        var field74 = source.ReadDouble();
                        value.HeliumInWarehouse = field74;
                        break;
                    case 81:
                        if(value == default(global::Entities.Fleet))
                        {
                            var tmp = new global::Entities.Fleet();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        var field75 = source.ReadInt32();
                        value.Id = field75;
                        break;
                    case 82:
                        if(value == default(global::Entities.Fleet))
                        {
                            var tmp = new global::Entities.Fleet();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        float? field76 = source.ReadSingle();
                        value.InitCoordX = field76;
                        break;
                    case 83:
                        if(value == default(global::Entities.Fleet))
                        {
                            var tmp = new global::Entities.Fleet();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        float? field77 = source.ReadSingle();
                        value.InitCoordY = field77;
                        break;
                    case 84:
                        if(value == default(global::Entities.Fleet))
                        {
                            var tmp = new global::Entities.Fleet();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        // Booleans arrive as varints; ReadBoolean turns 0 into false and any other
                        // value into true.
                        var field78 = source.ReadBoolean();
                        value.IsInBattle = field78;
                        break;
                    case 85:
                        if(value == default(global::Entities.Fleet))
                        {
                            var tmp = new global::Entities.Fleet();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        var field79 = source.ReadBoolean();
                        value.IsReturnToInitialCoords = field79;
                        break;
                    case 86:
                        if (value == null)
                        {
                            var tmp = new global::Entities.Fleet();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        // ResourceType uses the same explicit mapping as FleetType; for example,
                        // code 0 yields DarkMatter and code 4 yields Helium, and only codes 0–4
                        // are accepted.
                        int resourceTypeValue = source.ReadInt32();
                        switch (resourceTypeValue)
                        {
                            case 0:
                                field22 = global::Entities.ResourceType.DarkMatter;
                                break;
                            case 1:
                                field22 = global::Entities.ResourceType.Silver;
                                break;
                            case 2:
                                field22 = global::Entities.ResourceType.Alloys;
                                break;
                            case 3:
                                field22 = global::Entities.ResourceType.Electronics;
                                break;
                            case 4:
                                field22 = global::Entities.ResourceType.Helium;
                                break;
                            default:
                                // A code outside 0–4 is rejected the same way as an unknown
                                // FleetType, so MinedResource is never given a value outside the
                                // mapped set.
                                source.ThrowEnumException(typeof(global::Entities.ResourceType), resourceTypeValue);
                                break;
                        }
                        var field80 = field22;
                        value.MinedResource = field80;
                        break;
                    case 87:
                        if(value == default(global::Entities.Fleet))
                        {
                            var tmp = new global::Entities.Fleet();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        // Name is assigned only when the reader returns a non-null string, so an
                        // existing Name is not cleared by this path; a zero-length payload still
                        // replaces it with an empty string.
                        string field39 = source.ReadString();
                        if (field39 != null) value.Name = field39;
                        break;
                    case 88:
                        if(value == default(global::Entities.Fleet))
                        {
                            var tmp = new global::Entities.Fleet();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        var field81 = source.ReadDouble();
                        value.SilverInWarehouse = field81;
                        break;
                    case 89:
                        if(value == default(global::Entities.Fleet))
                        {
                            var tmp = new global::Entities.Fleet();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        // Speed is a 64-bit integer read as a varint, so it must be written with a
                        // 64-bit varint write to round-trip large values.
                        var field82 = source.ReadInt64();
                        value.Speed = field82;
                        break;
                    case 90:
                        if(value == default(global::Entities.Fleet))
                        {
                            var tmp = new global::Entities.Fleet();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        // StarId follows the nullable pattern: a present field 90 always sets a
                        // number, and an absent one leaves the current value, including null.
                        int? field83 = source.ReadInt32();
                        value.StarId = field83;
                        break;
                    case 91:
                        if(value == default(global::Entities.Fleet))
                        {
                            var tmp = new global::Entities.Fleet();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        var field84 = source.ReadInt32();
                        value.UserId = field84;
                        break;
                    // Field numbers not listed above, including numbers used by other types in
                    // this model, are skipped according to their wire type and discarded, not
                    // preserved. The instance is still created first, so a message holding only
                    // unknown fields produces a Fleet.
                    default:
                        if(value == default(global::Entities.Fleet))
                        {
                            var tmp = new global::Entities.Fleet();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        source.SkipField();
                        break;
                }
            }
            // This check covers a message with no fields at all, so the method returns a non-null
            // Fleet for every stream that does not fail.
            if(value == default(global::Entities.Fleet))
            {
                var tmp = new global::Entities.Fleet();
                global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                value = tmp;
            }
            return value;
        }

        /// <summary>
        /// Encodes one PackageItem as four varint fields, 92 to 95, in ascending order. No field is
        /// skipped: zero values are written explicitly, so a reader always sees all four.
        /// </summary>
        private static void Write(global::Entities.PackageItem obj, global::ProtoBuf.ProtoWriter dest)
        {
            // Only the exact PackageItem type is accepted; an instance of a derived class is
            // rejected through ThrowUnexpectedSubtype, because this writer knows nothing about
            // extra members a subclass might carry.
            if(obj != null && obj.GetType() != typeof(global::Entities.PackageItem)) ThrowUnexpectedSubtype(typeof(global::Entities.PackageItem), obj.GetType());
int field92 = obj.CardId;

                                                                                // Each field is a header followed by its value. For
                                                                                // field 92 with wire type 0 the tag is 92 × 8 + 0 =
                                                                                // 736, which needs two varint bytes, so a CardId of
                                                                                // 5 costs three bytes in total.
                                                                                ProtoBuf.ProtoWriter.WriteFieldHeader(92, ProtoBuf.WireType.Variant, dest);
                                                                                ProtoBuf.ProtoWriter.WriteInt32(field92, dest);

                                                                                               int field93 = obj.Id;

                                                                                ProtoBuf.ProtoWriter.WriteFieldHeader(93, ProtoBuf.WireType.Variant, dest);
                                                                                ProtoBuf.ProtoWriter.WriteInt32(field93, dest);

                                                                                               int field94 = obj.PackageId;

                                                                                ProtoBuf.ProtoWriter.WriteFieldHeader(94, ProtoBuf.WireType.Variant, dest);
                                                                                ProtoBuf.ProtoWriter.WriteInt32(field94, dest);

                                                                                               // Quantity is a long and goes out as a 64-bit
                                                                                               // varint, matching the ReadInt64 used for field 95
                                                                                               // when decoding.
                                                                                               long field95 = obj.Quantity;

                                                                                ProtoBuf.ProtoWriter.WriteFieldHeader(95, ProtoBuf.WireType.Variant, dest);
                                                                                ProtoBuf.ProtoWriter.WriteInt64(field95, dest);
        }

        /// <summary>
        /// Mirrors the PackageItem writer field for field: 92 CardId, 93 Id, 94 PackageId, 95
        /// Quantity. The Write and Read numbers must change together, or values land in the wrong
        /// property or are skipped. It follows the same lazy-create and merge rules as the Fleet
        /// reader.
        /// </summary>
        private static global::Entities.PackageItem Read(global::Entities.PackageItem value, global::ProtoBuf.ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                
                switch (num)
                {
                    case 92:
                        if(value == default(global::Entities.PackageItem))
                        {
                            var tmp = new global::Entities.PackageItem();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        var field91 = source.ReadInt32();
                        value.CardId = field91;
                        break;
                    case 93:
                        if(value == default(global::Entities.PackageItem))
                        {
                            var tmp = new global::Entities.PackageItem();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        var field92 = source.ReadInt32();
                        value.Id = field92;
                        break;
                    case 94:
                        if(value == default(global::Entities.PackageItem))
                        {
                            var tmp = new global::Entities.PackageItem();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        var field93 = source.ReadInt32();
                        value.PackageId = field93;
                        break;
                    case 95:
                        if(value == default(global::Entities.PackageItem))
                        {
                            var tmp = new global::Entities.PackageItem();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        // Quantity is read back as a 64-bit varint, so values beyond the int range
                        // written at field 95 survive the round trip.
                        var field94 = source.ReadInt64();
                        value.Quantity = field94;
                        break;
                    // Unknown numbers are skipped here too, so a PackageItem reader ignores, for
                    // example, Package fields 96–105 if they appear in the same message.
                    default:
                        if(value == default(global::Entities.PackageItem))
                        {
                            var tmp = new global::Entities.PackageItem();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        source.SkipField();
                        break;
                }
            }
            // An empty PackageItem message still returns a new instance, never null.
            if(value == default(global::Entities.PackageItem))
            {
                var tmp = new global::Entities.PackageItem();
                global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                value = tmp;
            }
            return value;
        }

        /// <summary>
        /// Encodes one Package with fields 96 to 105 in ascending order. The nullable purchase and
        /// level limits and the Name are written only when they have a value; every other member is
        /// always written, even when zero. StartDate goes through protobuf-net's DateTime helper,
        /// and Type through an explicit enum table.
        /// </summary>
        private static void Write(global::Entities.Package obj, global::ProtoBuf.ProtoWriter dest)
        {
            // Derived Package types are refused, as in the PackageItem writer.
            if(obj != null && obj.GetType() != typeof(global::Entities.Package)) ThrowUnexpectedSubtype(typeof(global::Entities.Package), obj.GetType());
long field96 = obj.CostImp;

                                                                                // CostImp is a long written as a 64-bit varint under
                                                                                // field 96.
                                                                                ProtoBuf.ProtoWriter.WriteFieldHeader(96, ProtoBuf.WireType.Variant, dest);
                                                                                ProtoBuf.ProtoWriter.WriteInt64(field96, dest);

                                                                                               int field97 = obj.Id;

                                                                                ProtoBuf.ProtoWriter.WriteFieldHeader(97, ProtoBuf.WireType.Variant, dest);
                                                                                ProtoBuf.ProtoWriter.WriteInt32(field97, dest);

                                                					// A null MaxPurchasesPerMonth produces no field 98
                                                					// at all. On decoding, the property of a freshly
                                                					// created Package then keeps whatever its
                                                					// constructor gives it, which is how null survives a
                                                					// round trip.
                                                					if(obj.MaxPurchasesPerMonth != null)
                					{

                                                                                    // After the null check GetValueOrDefault returns the
                                                                                    // stored number itself; the default is never used on
                                                                                    // this path.
                                                                                    var field98 = obj.MaxPurchasesPerMonth.GetValueOrDefault();

                                                                        ProtoBuf.ProtoWriter.WriteFieldHeader(98, ProtoBuf.WireType.Variant, dest);
                                                                        ProtoBuf.ProtoWriter.WriteInt32(field98, dest);

                					}
                					// Same rule for MaxSpaceStationLevel: field 99 exists on the
                					// wire only when a level is set.
                					if(obj.MaxSpaceStationLevel != null)
                					{

                                                                                    var field99 = obj.MaxSpaceStationLevel.GetValueOrDefault();

                                                                        ProtoBuf.ProtoWriter.WriteFieldHeader(99, ProtoBuf.WireType.Variant, dest);
                                                                        ProtoBuf.ProtoWriter.WriteInt32(field99, dest);

                					}
                                                                                   // MinSpaceStationLevel is a plain int, so field 100
                                                                                   // is always written, even for 0.
                                                                                   int field100 = obj.MinSpaceStationLevel;

                                                                                ProtoBuf.ProtoWriter.WriteFieldHeader(100, ProtoBuf.WireType.Variant, dest);
                                                                                ProtoBuf.ProtoWriter.WriteInt32(field100, dest);

                // A null Name is left out entirely rather than written as an empty string, so the
                // reader's null guard leaves its own Name untouched.
                if(obj.Name != null)

                                                                                    {string field101 = obj.Name;

                                                                        ProtoBuf.ProtoWriter.WriteFieldHeader(101, ProtoBuf.WireType.String, dest);
                                                                        ProtoBuf.ProtoWriter.WriteString(field101, dest);}
                                                                                   int field102 = obj.PurchasePauseTimeMin;

                                                                                ProtoBuf.ProtoWriter.WriteFieldHeader(102, ProtoBuf.WireType.Variant, dest);
                                                                                ProtoBuf.ProtoWriter.WriteInt32(field102, dest);

                                                                                               int field103 = obj.PurchaseTimeMin;

                                                                                ProtoBuf.ProtoWriter.WriteFieldHeader(103, ProtoBuf.WireType.Variant, dest);
                                                                                ProtoBuf.ProtoWriter.WriteInt32(field103, dest);

                                                                                               // StartDate is written through
                                                                                               // BclHelpers.WriteDateTime, which encodes it as a
                                                                                               // nested length-prefixed message; that is why the
                                                                                               // header uses the String wire type and why the
                                                                                               // reader must use BclHelpers.ReadDateTime for field
                                                                                               // 104.
                                                                                               System.DateTime field104 = obj.StartDate;

                                                                        ProtoBuf.ProtoWriter.WriteFieldHeader(104, ProtoBuf.WireType.String, dest);
                                                                        ProtoBuf.BclHelpers.WriteDateTime(field104, dest);

                                                                                               global::Entities.PackageType field105 = obj.Type;

                                                                                // The header goes out before the switch, and each
                                                                                // enum member is then written as a fixed code. For
                                                                                // example, Ships becomes 2 and Megapacks becomes 3;
                                                                                // the Package reader maps the same four codes back.
                                                                                ProtoBuf.ProtoWriter.WriteFieldHeader(105, ProtoBuf.WireType.Variant, dest);
                                                                                switch(field105)
                                                                                {
                                                                                    case global::Entities.PackageType.Resources: ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                                                                        break;case global::Entities.PackageType.Boosters: ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                                                                        break;case global::Entities.PackageType.Ships: ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                                                                        break;case global::Entities.PackageType.Megapacks: ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                                                                        break;
                                                                                    // A Type value outside the four named members, for
                                                                                    // example one produced by casting an arbitrary int,
                                                                                    // is passed to ThrowEnumException instead of being
                                                                                    // written as a number the reader would reject.
                                                                                    default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, field105);
                                                                                 break;
                                                                                }
        }

        /// <summary>
        /// Decodes a Package from fields 96–105 with the same lazy creation, merge and skip
        /// behaviour as the other readers, and returns a non-null instance.
        /// </summary>
        private static global::Entities.Package Read(global::Entities.Package value, global::ProtoBuf.ProtoReader source)
        {
            // Holds the decoded PackageType until it is copied to value.Type; declared outside the
            // loop like the Fleet enum locals.
            global::Entities.PackageType field105 = default;
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                
                switch (num)
                {
                    case 96:
                        if(value == default(global::Entities.Package))
                        {
                            var tmp = new global::Entities.Package();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        // CostImp is read as a 64-bit varint to match the WriteInt64 used for
                        // field 96.
                        var field95 = source.ReadInt64();
                        value.CostImp = field95;
                        break;
                    case 97:
                        if(value == default(global::Entities.Package))
                        {
                            var tmp = new global::Entities.Package();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        var field96 = source.ReadInt32();
                        value.Id = field96;
                        break;
                    case 98:
                        if(value == default(global::Entities.Package))
                        {
                            var tmp = new global::Entities.Package();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        // Present fields 98 and 99 always give a number; these limits become null
                        // only when the field is absent and the instance already held null.
                        int? field97 = source.ReadInt32();
                        value.MaxPurchasesPerMonth = field97;
                        break;
                    case 99:
                        if(value == default(global::Entities.Package))
                        {
                            var tmp = new global::Entities.Package();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        int? field98 = source.ReadInt32();
                        value.MaxSpaceStationLevel = field98;
                        break;
                    case 100:
                        if(value == default(global::Entities.Package))
                        {
                            var tmp = new global::Entities.Package();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        var field99 = source.ReadInt32();
                        value.MinSpaceStationLevel = field99;
                        break;
                    case 101:
                        if(value == default(global::Entities.Package))
                        {
                            var tmp = new global::Entities.Package();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        // As with Fleet.Name, a null result from ReadString does not overwrite an
                        // existing Name.
                        string field100 = source.ReadString();
                        if (field100 != null) value.Name = field100;
                        break;
                    case 102:
                        if(value == default(global::Entities.Package))
                        {
                            var tmp = new global::Entities.Package();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        var field101 = source.ReadInt32();
                        value.PurchasePauseTimeMin = field101;
                        break;
                    case 103:
                        if(value == default(global::Entities.Package))
                        {
                            var tmp = new global::Entities.Package();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        var field102 = source.ReadInt32();
                        value.PurchaseTimeMin = field102;
                        break;
                    case 104:
                        if(value == default(global::Entities.Package))
                        {
                            var tmp = new global::Entities.Package();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        // The DateTime is read with BclHelpers.ReadDateTime, the counterpart of
                        // the writer's WriteDateTime; reading field 104 any other way would
                        // misread its nested payload.
                        System.DateTime field103 = default;
                        field103 = ProtoBuf.BclHelpers.ReadDateTime(source);
                        value.StartDate = field103;
                        break;
                    case 105:
                        if (value == null)
                        {
                            var tmp = new global::Entities.Package();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        // Codes 0–3 map to Resources, Boosters, Ships and Megapacks, the same
                        // table the writer uses; for example, code 1 restores Boosters.
                        int packageTypeValue = source.ReadInt32();
                        switch (packageTypeValue)
                        {
                            case 0:
                                field105 = global::Entities.PackageType.Resources;
                                break;
                            case 1:
                                field105 = global::Entities.PackageType.Boosters;
                                break;
                            case 2:
                                field105 = global::Entities.PackageType.Ships;
                                break;
                            case 3:
                                field105 = global::Entities.PackageType.Megapacks;
                                break;
                            default:
                                // Any other code is rejected through ThrowEnumException, so an
                                // unmapped PackageType never reaches the property.
                                source.ThrowEnumException(typeof(global::Entities.PackageType), packageTypeValue);
                                break;
                        }
                        var field104 = field105;
                        value.Type = field104;
                        break;
                    // Unrecognised field numbers are discarded through SkipField after the
                    // instance is created.
                    default:
                        if(value == default(global::Entities.Package))
                        {
                            var tmp = new global::Entities.Package();
                            global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                            value = tmp;
                        }
                        source.SkipField();
                        break;
                }
            }
            // Covers the empty-message case so callers never receive null.
            if(value == default(global::Entities.Package))
            {
                var tmp = new global::Entities.Package();
                global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
                value = tmp;
            }
            return value;
        }

        /// <summary>
        /// Encodes one LogEntry with fields 106 to 127 in ascending order. Strings and nullable
        /// values are written only when present, and every other member always appears, even when
        /// zero. Resource amounts are doubles sent as 8-byte fixed64 values, while imperial amounts
        /// are longs sent as varints. Platform and Type go through explicit enum code tables.
        /// </summary>
        private static void Write(global::Entities.LogEntry obj, global::ProtoBuf.ProtoWriter dest)
        {
            // Only the exact LogEntry type is accepted; subclasses are rejected as in the other
            // writers.
            if(obj != null && obj.GetType() != typeof(global::Entities.LogEntry)) ThrowUnexpectedSubtype(typeof(global::Entities.LogEntry), obj.GetType());
// A null Comment produces no field 106; a non-null Comment is written as a length-prefixed UTF-8
// string.
if(obj.Comment != null)

                                                                                    {string field106 = obj.Comment;

                                                                        ProtoBuf.ProtoWriter.WriteFieldHeader(106, ProtoBuf.WireType.String, dest);
                                                                        ProtoBuf.ProtoWriter.WriteString(field106, dest);}
                					// ContragentId is written only when set, so its absence on the
                					// wire is what represents null.
                					if(obj.ContragentId != null)
                					{

                                                                                    var field107 = obj.ContragentId.GetValueOrDefault();

                                                                        ProtoBuf.ProtoWriter.WriteFieldHeader(107, ProtoBuf.WireType.Variant, dest);
                                                                        ProtoBuf.ProtoWriter.WriteInt32(field107, dest);

                					}
                                                                                   // Date uses the same BclHelpers nested-message
                                                                                   // encoding as Package.StartDate, hence the String
                                                                                   // wire type on field 108.
                                                                                   System.DateTime field108 = obj.Date;

                                                                        ProtoBuf.ProtoWriter.WriteFieldHeader(108, ProtoBuf.WireType.String, dest);
                                                                        ProtoBuf.BclHelpers.WriteDateTime(field108, dest);

                                                                                               int field109 = obj.Id;

                                                                                ProtoBuf.ProtoWriter.WriteFieldHeader(109, ProtoBuf.WireType.Variant, dest);
                                                                                ProtoBuf.ProtoWriter.WriteInt32(field109, dest);

                                                                                               // Platform members map to codes 0–6; for example,
                                                                                               // iOS is written as 3 and Mac as 6. The header for
                                                                                               // field 110 is emitted before the code, as with
                                                                                               // every enum here.
                                                                                               global::Entities.Platform field110 = obj.Platform;

                                                                                ProtoBuf.ProtoWriter.WriteFieldHeader(110, ProtoBuf.WireType.Variant, dest);
                                                                                switch(field110)
                                                                                {
                                                                                    case global::Entities.Platform.Other: ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                                                                        break;case global::Entities.Platform.Windows: ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                                                                        break;case global::Entities.Platform.Android: ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                                                                        break;case global::Entities.Platform.iOS: ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                                                                        break;case global::Entities.Platform.PC: ProtoBuf.ProtoWriter.WriteInt32(4, dest);
                                                                        break;case global::Entities.Platform.WebGL: ProtoBuf.ProtoWriter.WriteInt32(5, dest);
                                                                        break;case global::Entities.Platform.Mac: ProtoBuf.ProtoWriter.WriteInt32(6, dest);
                                                                        break;
                                                                                    // A Platform value outside the seven named members
                                                                                    // is rejected through ThrowEnumException.
                                                                                    default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, field110);
                                                                                 break;
                                                                                }
                                    int field111 = obj.ProductId;

                                                                                ProtoBuf.ProtoWriter.WriteFieldHeader(111, ProtoBuf.WireType.Variant, dest);
                                                                                ProtoBuf.ProtoWriter.WriteInt32(field111, dest);

                // ProductTypeName follows the same rule as Comment: omitted when null.
                if(obj.ProductTypeName != null)

                                                                                    {string field112 = obj.ProductTypeName;

                                                                        ProtoBuf.ProtoWriter.WriteFieldHeader(112, ProtoBuf.WireType.String, dest);
                                                                        ProtoBuf.ProtoWriter.WriteString(field112, dest);}
                                                                                   // LogEntry.Quantity is a double and takes a fixed 8
                                                                                   // bytes plus a two-byte header, unlike
                                                                                   // PackageItem.Quantity, which is a long varint.
                                                                                   double field113 = obj.Quantity;

                                                                                ProtoBuf.ProtoWriter.WriteFieldHeader(113, ProtoBuf.WireType.Fixed64, dest);
                                                                                ProtoBuf.ProtoWriter.WriteDouble(field113, dest);

                					// Each Remaining resource value is a nullable double written
                					// only when set; for example, a null RemainingAlloys leaves
                					// field 114 out entirely.
                					if(obj.RemainingAlloys != null)
                					{

                                                                                    var field114 = obj.RemainingAlloys.GetValueOrDefault();

                                                                        ProtoBuf.ProtoWriter.WriteFieldHeader(114, ProtoBuf.WireType.Fixed64, dest);
                                                                        ProtoBuf.ProtoWriter.WriteDouble(field114, dest);

                					}
                					if(obj.RemainingDarkMatter != null)
                					{

                                                                                    var field115 = obj.RemainingDarkMatter.GetValueOrDefault();

                                                                        ProtoBuf.ProtoWriter.WriteFieldHeader(115, ProtoBuf.WireType.Fixed64, dest);
                                                                        ProtoBuf.ProtoWriter.WriteDouble(field115, dest);

                					}
                					if(obj.RemainingElectronics != null)
                					{

                                                                                    var field116 = obj.RemainingElectronics.GetValueOrDefault();

                                                                        ProtoBuf.ProtoWriter.WriteFieldHeader(116, ProtoBuf.WireType.Fixed64, dest);
                                                                        ProtoBuf.ProtoWriter.WriteDouble(field116, dest);

                					}
                					if(obj.RemainingHelium != null)
                					{

                                                                                    var field117 = obj.RemainingHelium.GetValueOrDefault();

                                                                        ProtoBuf.ProtoWriter.WriteFieldHeader(117, ProtoBuf.WireType.Fixed64, dest);
                                                                        ProtoBuf.ProtoWriter.WriteDouble(field117, dest);

                					}
                					// RemainingIMP differs from the other Remaining fields: it is
                					// a nullable long written as a varint, not a fixed64 double.
                					if(obj.RemainingIMP != null)
                					{

                                                                                    var field118 = obj.RemainingIMP.GetValueOrDefault();

                                                                        ProtoBuf.ProtoWriter.WriteFieldHeader(118, ProtoBuf.WireType.Variant, dest);
                                                                        ProtoBuf.ProtoWriter.WriteInt64(field118, dest);

                					}
                					if(obj.RemainingSilver != null)
                					{

                                                                                    var field119 = obj.RemainingSilver.GetValueOrDefault();

                                                                        ProtoBuf.ProtoWriter.WriteFieldHeader(119, ProtoBuf.WireType.Fixed64, dest);
                                                                        ProtoBuf.ProtoWriter.WriteDouble(field119, dest);

                					}
                                                                                   // LogActionType has thirty mapped members, written
                                                                                   // as codes 0 through 29 in the order listed below.
                                                                                   // For example, BuyPackage is 0, FormFleet is 15 and
                                                                                   // Craft is 29; a decoder must use the same table.
                                                                                   global::Entities.LogActionType field120 = obj.Type;

                                                                                ProtoBuf.ProtoWriter.WriteFieldHeader(120, ProtoBuf.WireType.Variant, dest);
                                                                                switch(field120)
                                                                                {
                                                                                    case global::Entities.LogActionType.BuyPackage: ProtoBuf.ProtoWriter.WriteInt32(0, dest);
                                                                        break;case global::Entities.LogActionType.ApplyShopItem: ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                                                                        break;case global::Entities.LogActionType.ApplyCard: ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                                                                        break;case global::Entities.LogActionType.BuyCard: ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                                                                        break;case global::Entities.LogActionType.BuyImperials: ProtoBuf.ProtoWriter.WriteInt32(4, dest);
                                                                        break;case global::Entities.LogActionType.ConstructModule: ProtoBuf.ProtoWriter.WriteInt32(5, dest);
                                                                        break;case global::Entities.LogActionType.ConstructShip: ProtoBuf.ProtoWriter.WriteInt32(6, dest);
                                                                        break;case global::Entities.LogActionType.ResearchTechnology: ProtoBuf.ProtoWriter.WriteInt32(7, dest);
                                                                        break;case global::Entities.LogActionType.UpgradeModule: ProtoBuf.ProtoWriter.WriteInt32(8, dest);
                                                                        break;case global::Entities.LogActionType.DecommissionShip: ProtoBuf.ProtoWriter.WriteInt32(9, dest);
                                                                        break;case global::Entities.LogActionType.CreateAlliance: ProtoBuf.ProtoWriter.WriteInt32(10, dest);
                                                                        break;case global::Entities.LogActionType.DeleteMail: ProtoBuf.ProtoWriter.WriteInt32(11, dest);
                                                                        break;case global::Entities.LogActionType.DeactivateUser: ProtoBuf.ProtoWriter.WriteInt32(12, dest);
                                                                        break;case global::Entities.LogActionType.DemolishModule: ProtoBuf.ProtoWriter.WriteInt32(13, dest);
                                                                        break;case global::Entities.LogActionType.DisbandFleet: ProtoBuf.ProtoWriter.WriteInt32(14, dest);
                                                                        break;case global::Entities.LogActionType.FormFleet: ProtoBuf.ProtoWriter.WriteInt32(15, dest);
                                                                        break;case global::Entities.LogActionType.JoinToAlliance: ProtoBuf.ProtoWriter.WriteInt32(16, dest);
                                                                        break;case global::Entities.LogActionType.LeaveAlliance: ProtoBuf.ProtoWriter.WriteInt32(17, dest);
                                                                        break;case global::Entities.LogActionType.SendMail: ProtoBuf.ProtoWriter.WriteInt32(18, dest);
                                                                        break;case global::Entities.LogActionType.AddImpByRatingTask: ProtoBuf.ProtoWriter.WriteInt32(19, dest);
                                                                        break;case global::Entities.LogActionType.PerHourLog: ProtoBuf.ProtoWriter.WriteInt32(20, dest);
                                                                        break;case global::Entities.LogActionType.UnloadResourcesFromShipToBase: ProtoBuf.ProtoWriter.WriteInt32(21, dest);
                                                                        break;case global::Entities.LogActionType.BattleWinLoot: ProtoBuf.ProtoWriter.WriteInt32(22, dest);
                                                                        break;case global::Entities.LogActionType.BattleLost: ProtoBuf.ProtoWriter.WriteInt32(23, dest);
                                                                        break;case global::Entities.LogActionType.BattleResult: ProtoBuf.ProtoWriter.WriteInt32(24, dest);
                                                                        break;case global::Entities.LogActionType.KickMemberFromAlliance: ProtoBuf.ProtoWriter.WriteInt32(25, dest);
                                                                        break;case global::Entities.LogActionType.UserHelp: ProtoBuf.ProtoWriter.WriteInt32(26, dest);
                                                                        break;case global::Entities.LogActionType.UserTakeReward: ProtoBuf.ProtoWriter.WriteInt32(27, dest);
                                                                        break;case global::Entities.LogActionType.UserReferallReward: ProtoBuf.ProtoWriter.WriteInt32(28, dest);
                                                                        break;case global::Entities.LogActionType.Craft: ProtoBuf.ProtoWriter.WriteInt32(29, dest);
                                                                        break;
                                                                                    // Any LogActionType outside the thirty mapped
                                                                                    // members is rejected, so no unmapped code reaches
                                                                                    // the stream.
                                                                                    default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, field120);
                                                                                 break;
                                                                                }
                                    // UserId is always written as an int32 varint under field 121.
                                    int field121 = obj.UserId;

                                                                                ProtoBuf.ProtoWriter.WriteFieldHeader(121, ProtoBuf.WireType.Variant, dest);
                                                                                ProtoBuf.ProtoWriter.WriteInt32(field121, dest);

                                                                                               // The Value resource amounts are non-nullable
                                                                                               // doubles, so fields 122–125 and 127 are always
                                                                                               // present, each costing a two-byte header plus 8
                                                                                               // bytes even when the amount is 0.
                                                                                               double field122 = obj.ValueAlloys;

                                                                                ProtoBuf.ProtoWriter.WriteFieldHeader(122, ProtoBuf.WireType.Fixed64, dest);
                                                                                ProtoBuf.ProtoWriter.WriteDouble(field122, dest);

                                                                                               double field123 = obj.ValueDarkMatter;

                                                                                ProtoBuf.ProtoWriter.WriteFieldHeader(123, ProtoBuf.WireType.Fixed64, dest);
                                                                                ProtoBuf.ProtoWriter.WriteDouble(field123, dest);

                                                                                               double field124 = obj.ValueElectronics;

                                                                                ProtoBuf.ProtoWriter.WriteFieldHeader(124, ProtoBuf.WireType.Fixed64, dest);
                                                                                ProtoBuf.ProtoWriter.WriteDouble(field124, dest);

                                                                                               double field125 = obj.ValueHelium;

                                                                                ProtoBuf.ProtoWriter.WriteFieldHeader(125, ProtoBuf.WireType.Fixed64, dest);
                                                                                ProtoBuf.ProtoWriter.WriteDouble(field125, dest);

                                                                                               // ValueIMP, like RemainingIMP, is a long varint
                                                                                               // rather than a double, so a small value such as 100
                                                                                               // costs only one byte after its header.
                                                                                               long field126 = obj.ValueIMP;

                                                                                ProtoBuf.ProtoWriter.WriteFieldHeader(126, ProtoBuf.WireType.Variant, dest);
                                                                                ProtoBuf.ProtoWriter.WriteInt64(field126, dest);

                                                                                               // ValueSilver is the last field; field 127 keeps the
                                                                                               // tag (127 × 8 + 1 = 1017) within two bytes, as for
                                                                                               // every number in this model's ranges.
                                                                                               double field127 = obj.ValueSilver;

                                                                                ProtoBuf.ProtoWriter.WriteFieldHeader(127, ProtoBuf.WireType.Fixed64, dest);
                                                                                ProtoBuf.ProtoWriter.WriteDouble(field127, dest);
        }

    }
#pragma warning restore CS1591, CS0612, CS3021, IDE1006
