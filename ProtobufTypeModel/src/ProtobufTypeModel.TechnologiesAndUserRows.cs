public sealed partial class ProtobufTypeModel : global::ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Rebuilds a Star from fields 245 to 257. It fills the instance the caller passes in, or
    /// creates one itself. The loop reads one header at a time and dispatches on its number, so
    /// fields may come in any order. If a number appears twice, the later value overwrites the
    /// earlier one on the same property.
    /// </summary>
    private static global::Entities.Star Read(global::Entities.Star instance, global::ProtoBuf.ProtoReader source)
    {
        // These two locals hold the result of each enum mapping. They are assigned only inside
        // their own case, and the mapped member is copied to the instance right after the inner
        // switch.
        global::Entities.ResourceWealthType wealthType = default;
        global::Entities.StarType starType = default;
        int num;
        // ReadFieldHeader returns zero or less at the end of the message, which ends the loop.
        // Each positive result is the field number that the cases below switch on.
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                // Every case starts with the same null check. The Star is created lazily on the
                // first field and handed to NoteObject, which registers it with the reader. Later
                // fields then keep filling that one object instead of making new ones.
                case 245:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.Star(), source);
                    // Doubles are stored exactly as decoded. For example, a field 245 carrying
                    // 12.5 sets Alloys to 12.5 and leaves every other property alone.
                    double val = source.ReadDouble();
                    instance.Alloys = val;
                    continue;
                case 246:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.Star(), source);
                    // CoordX and CoordY come from separate fields, 246 and 247. A message that
                    // carries only one of them leaves the other at whatever value the instance
                    // already held.
                    int val2 = source.ReadInt32();
                    instance.CoordX = val2;
                    continue;
                case 247:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.Star(), source);
                    int val3 = source.ReadInt32();
                    instance.CoordY = val3;
                    continue;
                case 248:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.Star(), source);
                    double val4 = source.ReadDouble();
                    instance.DarkMatter = val4;
                    continue;
                case 249:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.Star(), source);
                    double val5 = source.ReadDouble();
                    instance.Electronics = val5;
                    continue;
                case 250:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.Star(), source);
                    int val6 = source.ReadInt32();
                    // GalaxyId is copied as a plain number. Nothing here checks that it refers to
                    // a known galaxy.
                    instance.GalaxyId = val6;
                    continue;
                case 251:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.Star(), source);
                    double val7 = source.ReadDouble();
                    instance.Helium = val7;
                    continue;
                case 252:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.Star(), source);
                    int val8 = source.ReadInt32();
                    // The Id read here is the one written under field 252. Reusing 252 for another
                    // property on either side would put the value into the wrong member.
                    instance.Id = val8;
                    continue;
                case 253:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.Star(), source);
                    // Name is assigned only when the string is not null, so a null result keeps
                    // the earlier Name instead of clearing it.
                    string val9 = source.ReadString();
                    if (val9 != null)
                        instance.Name = val9;
                    continue;
                case 254:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.Star(), source);
                    // DateTime is not a plain protobuf scalar. BclHelpers decodes it from its own
                    // layout, so the writer must use the matching BclHelpers call under field 254
                    // for the value to round-trip.
                    global::System.DateTime val10 = global::ProtoBuf.BclHelpers.ReadDateTime(source);
                    instance.ResourcesAttritionDate = val10;
                    continue;
                case 255:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.Star(), source);
                    int val12 = source.ReadInt32();
                    // Wire values 0 to 4 map to Poor, Mediocre, Average, Secure and Rich, in
                    // that order. Any other number, such as 5 or -1, makes the reader throw
                    // instead of storing an unknown member. A new member needs a case here and the
                    // same number on the writing side.
                    switch (val12)
                    {
                        case 0:
                            wealthType = global::Entities.ResourceWealthType.Poor;
                            break;
                        case 1:
                            wealthType = global::Entities.ResourceWealthType.Mediocre;
                            break;
                        case 2:
                            wealthType = global::Entities.ResourceWealthType.Average;
                            break;
                        case 3:
                            wealthType = global::Entities.ResourceWealthType.Secure;
                            break;
                        case 4:
                            wealthType = global::Entities.ResourceWealthType.Rich;
                            break;
                        default:
                            // ThrowEnumException throws, so execution never reaches the assignment
                            // below with an unmapped number.
                            source.ThrowEnumException(typeof(global::Entities.ResourceWealthType), val12);
                            break;
                    }
                    ;
                    // The property is set only after the mapping succeeds. A Star that fails on
                    // this field has already received every field read before it.
                    instance.ResourceWealthType = wealthType;
                    continue;
                case 256:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.Star(), source);
                    // Silver is field 256 and sits between the two enum cases. The order of cases
                    // does not matter, because dispatch goes by number alone.
                    double val11 = source.ReadDouble();
                    instance.Silver = val11;
                    continue;
                case 257:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.Star(), source);
                    int val13 = source.ReadInt32();
                    // Wire values 0 to 4 map to BlueSuperGiant, YellowGiant, RedDwarf, WhiteDwarf and
                    // BlackHole, in that order. Any other number throws.
                    switch (val13)
                    {
                        case 0:
                            starType = global::Entities.StarType.BlueSuperGiant;
                            break;
                        case 1:
                            starType = global::Entities.StarType.YellowGiant;
                            break;
                        case 2:
                            starType = global::Entities.StarType.RedDwarf;
                            break;
                        case 3:
                            starType = global::Entities.StarType.WhiteDwarf;
                            break;
                        case 4:
                            starType = global::Entities.StarType.BlackHole;
                            break;
                        default:
                            source.ThrowEnumException(typeof(global::Entities.StarType), val13);
                            break;
                    }
                    ;
                    // Type is assigned from starType, whose value came from the inner switch just
                    // above. For example, wire value 2 stores RedDwarf.
                    instance.Type = starType;
                    continue;
                // Numbers with no case are discarded by SkipField, which keeps the reader aligned
                // with the next header. This break leaves only the switch, so the loop goes on to
                // the next header just as continue would.
                default:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.Star(), source);
                    source.SkipField();
                    break;
            }
        }
        // An empty message never enters any case. This final check makes sure a non-null Star is
        // still returned, holding only what its constructor set.
        if ((object)instance == null)
            global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.Star(), source);
        return instance;
    }

    /// <summary>
    /// Writes a Technology as fields 258 to 271 in ascending order. The exact-type check runs
    /// first: an instance of a subclass throws instead of being written, since only the members
    /// listed here would reach the stream.
    /// </summary>
    private static void Write(global::Entities.Technology instance, global::ProtoBuf.ProtoWriter dest)
    {
        if (instance.GetType() != typeof(global::Entities.Technology))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Entities.Technology), instance.GetType());
        // Non-nullable numbers are always written, zeros included. For example, an Id of 0 still
        // produces field 258 with value 0, and the reader then sets Id to 0.
        int val = instance.Id;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(258, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
        // Each long property is written with WriteInt64 and read back with ReadInt64 under the
        // same number. Read therefore keeps its full 64-bit range.
        long val2 = instance.InstantResearchCostImp;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(259, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt64(val2, dest);
        string val3 = instance.Name;
        // A null Name writes no field 260 at all. Read then leaves the target's Name unchanged.
        if (val3 != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(260, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.ProtoWriter.WriteString(val3, dest);
        }
        // One local is reused for all three nullable ints. Each is written only when it has a
        // value, so null is expressed by the field being absent. GetValueOrDefault just unwraps a
        // value already known to exist.
        int? val4 = instance.ProvidedBonusId;
        if (val4 != null)
        {
            int nonNullable = val4.GetValueOrDefault();
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(261, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(nonNullable, dest);
        }
        // RatingPts and each Req resource amount are written unconditionally as varints, in the
        // same order as the field numbers.
        long val5 = instance.RatingPts;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(262, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt64(val5, dest);
        long val6 = instance.ReqAlloys;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(263, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt64(val6, dest);
        // ReqBaseLvl, and ReqTechnologyId further down, follow the same rule as ProvidedBonusId:
        // nothing is written for null, and a value goes out as an int32 varint.
        val4 = instance.ReqBaseLvl;
        if (val4 != null)
        {
            int nonNullable = val4.GetValueOrDefault();
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(264, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(nonNullable, dest);
        }
        long val7 = instance.ReqDarkMatter;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(265, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt64(val7, dest);
        long val8 = instance.ReqElectronics;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(266, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt64(val8, dest);
        long val9 = instance.ReqHelium;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(267, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt64(val9, dest);
        long val10 = instance.ReqSilver;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(268, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt64(val10, dest);
        val4 = instance.ReqTechnologyId;
        if (val4 != null)
        {
            int nonNullable = val4.GetValueOrDefault();
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(269, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(nonNullable, dest);
        }
        // ResearchTimeSec is a long, so it is written with WriteInt64 and read back with ReadInt64
        // in Read.
        long val11 = instance.ResearchTimeSec;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(270, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt64(val11, dest);
        // The header for field 271 is written before the switch. An unmapped Type therefore throws
        // after that header has already been handed to the writer.
        global::Entities.TechnologyType val12 = instance.Type;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(271, global::ProtoBuf.WireType.Variant, dest);
        // Fundamental, Modules, Ships and Diplomacy are written as 1 to 4, so 0 is never used,
        // unlike the Star enums. Read maps the same numbers back, so a change here needs the same
        // change there. Any other Type value, including one cast from an integer, goes to
        // ThrowEnumException.
        switch (val12)
        {
            case global::Entities.TechnologyType.Fundamental:
                global::ProtoBuf.ProtoWriter.WriteInt32(1, dest);
                break;
            case global::Entities.TechnologyType.Modules:
                global::ProtoBuf.ProtoWriter.WriteInt32(2, dest);
                break;
            case global::Entities.TechnologyType.Ships:
                global::ProtoBuf.ProtoWriter.WriteInt32(3, dest);
                break;
            case global::Entities.TechnologyType.Diplomacy:
                global::ProtoBuf.ProtoWriter.WriteInt32(4, dest);
                break;
            default:
                global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, val12);
                break;
        }
        ;
    }
    /// <summary>
    /// Reads fields 258 to 271 back into the properties that Write takes them from. It uses the
    /// same lazy creation, end-of-message fallback and skipping of unknown numbers as the Star
    /// reader.
    /// </summary>
    private static global::Entities.Technology Read(global::Entities.Technology instance, global::ProtoBuf.ProtoReader source)
    {
        global::Entities.TechnologyType technologyType = default;
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 258:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.Technology(), source);
                    int val = source.ReadInt32();
                    // For example, a header 258 followed by the varint 17 sets Id to 17.
                    instance.Id = val;
                    continue;
                case 259:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.Technology(), source);
                    long val2 = source.ReadInt64();
                    instance.InstantResearchCostImp = val2;
                    continue;
                case 260:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.Technology(), source);
                    string val3 = source.ReadString();
                    // A null string leaves Name as it was, which matches Write omitting field 260
                    // for a null Name.
                    if (val3 != null)
                        instance.Name = val3;
                    continue;
                case 261:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.Technology(), source);
                    // A present field 261 always yields a value. ProvidedBonusId can become null
                    // only because the field is absent, which leaves the property as the instance
                    // had it.
                    int? val4 = source.ReadInt32();
                    instance.ProvidedBonusId = val4;
                    continue;
                case 262:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.Technology(), source);
                    long val5 = source.ReadInt64();
                    instance.RatingPts = val5;
                    continue;
                case 263:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.Technology(), source);
                    long val6 = source.ReadInt64();
                    instance.ReqAlloys = val6;
                    continue;
                case 264:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.Technology(), source);
                    // ReqBaseLvl follows the same rule: it is set to a value when field 264 is
                    // present and is otherwise left untouched.
                    int? val7 = source.ReadInt32();
                    instance.ReqBaseLvl = val7;
                    continue;
                case 265:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.Technology(), source);
                    long val8 = source.ReadInt64();
                    instance.ReqDarkMatter = val8;
                    continue;
                case 266:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.Technology(), source);
                    long val9 = source.ReadInt64();
                    instance.ReqElectronics = val9;
                    continue;
                case 267:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.Technology(), source);
                    long val10 = source.ReadInt64();
                    instance.ReqHelium = val10;
                    continue;
                case 268:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.Technology(), source);
                    long val11 = source.ReadInt64();
                    instance.ReqSilver = val11;
                    continue;
                case 269:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.Technology(), source);
                    // ReqTechnologyId is filled from field 269 the same way, so a Technology
                    // without a prerequisite is one whose stream has no 269.
                    int? val12 = source.ReadInt32();
                    instance.ReqTechnologyId = val12;
                    continue;
                case 270:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.Technology(), source);
                    long val13 = source.ReadInt64();
                    instance.ResearchTimeSec = val13;
                    continue;
                case 271:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.Technology(), source);
                    int val14 = source.ReadInt32();
                    // Wire value 3 becomes Ships, for example. Zero, 5 or any other number outside
                    // 1 to 4 throws, so a stream written with a zero-based mapping fails here.
                    switch (val14)
                    {
                        case 1:
                            technologyType = global::Entities.TechnologyType.Fundamental;
                            break;
                        case 2:
                            technologyType = global::Entities.TechnologyType.Modules;
                            break;
                        case 3:
                            technologyType = global::Entities.TechnologyType.Ships;
                            break;
                        case 4:
                            technologyType = global::Entities.TechnologyType.Diplomacy;
                            break;
                        default:
                            source.ThrowEnumException(typeof(global::Entities.TechnologyType), val14);
                            break;
                    }
                    ;
                    // Type is assigned only after a valid mapping. Fields read earlier stay on the
                    // instance even when this one throws.
                    instance.Type = technologyType;
                    continue;
                default:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.Technology(), source);
                    // SkipField discards the value of an unknown number, whatever its wire type.
                    // After this break the loop reads the next header.
                    source.SkipField();
                    break;
            }
        }
        // Covers an empty message. The caller always gets a Technology back, never null.
        if ((object)instance == null)
            global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.Technology(), source);
        return instance;
    }

    /// <summary>
    /// Writes all five properties unconditionally, as fields 272 to 276. None of them is nullable,
    /// so the output always contains every field.
    /// </summary>
    private static void Write(global::Entities.UserPackagePurchase instance, global::ProtoBuf.ProtoWriter dest)
    {
        if (instance.GetType() != typeof(global::Entities.UserPackagePurchase))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Entities.UserPackagePurchase), instance.GetType());
        // The exact-type check above must run before any header is written, so a subclass throws
        // before anything reaches the stream.
        int val = instance.Id;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(272, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
        global::System.DateTime val2 = instance.LastPurchaseDateTime;
        // The DateTime header uses WireType.String because BclHelpers writes the date as a
        // length-prefixed nested value. ReadDateTime in the matching Read expects that layout.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(273, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.BclHelpers.WriteDateTime(val2, dest);
        int val3 = instance.PackageId;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(274, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(val3, dest);
        int val4 = instance.PackagePurchasesCountPerMonth;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(275, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(val4, dest);
        int val5 = instance.UserId;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(276, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(val5, dest);
    }
    /// <summary>
    /// Reads fields 272 to 276 back into the same properties. Like the other readers, it creates
    /// the instance on the first field or at the end and skips numbers it does not know.
    /// </summary>
    private static global::Entities.UserPackagePurchase Read(global::Entities.UserPackagePurchase instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 272:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.UserPackagePurchase(), source);
                    int val = source.ReadInt32();
                    instance.Id = val;
                    continue;
                case 273:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.UserPackagePurchase(), source);
                    global::System.DateTime val2 = global::ProtoBuf.BclHelpers.ReadDateTime(source);
                    // LastPurchaseDateTime is decoded by BclHelpers from the nested value that
                    // Write produced under field 273.
                    instance.LastPurchaseDateTime = val2;
                    continue;
                case 274:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.UserPackagePurchase(), source);
                    int val3 = source.ReadInt32();
                    instance.PackageId = val3;
                    continue;
                case 275:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.UserPackagePurchase(), source);
                    int val4 = source.ReadInt32();
                    // The monthly count is stored as read. No range check and no month rollover
                    // happen here.
                    instance.PackagePurchasesCountPerMonth = val4;
                    continue;
                case 276:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.UserPackagePurchase(), source);
                    int val5 = source.ReadInt32();
                    instance.UserId = val5;
                    continue;
                // Unknown numbers are consumed and dropped. A stream with extra fields still
                // yields a purchase built from the known ones.
                default:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.UserPackagePurchase(), source);
                    source.SkipField();
                    break;
            }
        }
        // A message with no fields at all still returns a new UserPackagePurchase instead of null.
        if ((object)instance == null)
            global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.UserPackagePurchase(), source);
        return instance;
    }

    /// <summary>
    /// Writes fields 277 to 281. ExpirationDate is the only optional one; the other four are always
    /// written.
    /// </summary>
    private static void Write(global::Entities.UserBonus instance, global::ProtoBuf.ProtoWriter dest)
    {
        if (instance.GetType() != typeof(global::Entities.UserBonus))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Entities.UserBonus), instance.GetType());
        int val = instance.BonusId;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(277, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
        double val2 = instance.CurrentBonusValue;
        // CurrentBonusValue goes out as a fixed 64-bit double, matching the ReadDouble call on
        // field 278 in Read.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(278, global::ProtoBuf.WireType.Fixed64, dest);
        global::ProtoBuf.ProtoWriter.WriteDouble(val2, dest);
        global::System.DateTime? val3 = instance.ExpirationDate;
        // A null ExpirationDate writes nothing. After a round trip, the target keeps whatever
        // ExpirationDate it already had.
        if (val3 != null)
        {
            global::System.DateTime nonNullable = val3.GetValueOrDefault();
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(279, global::ProtoBuf.WireType.String, dest);
            global::ProtoBuf.BclHelpers.WriteDateTime(nonNullable, dest);
        }
        // Id is written after ExpirationDate because fields go out in number order. The reader
        // does not depend on that order.
        int val4 = instance.Id;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(280, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(val4, dest);
        int val5 = instance.UserId;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(281, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(val5, dest);
    }
    /// <summary>
    /// Reads fields 277 to 281 into a UserBonus, created on demand. Each field is handled the same
    /// way as in the other readers.
    /// </summary>
    private static global::Entities.UserBonus Read(global::Entities.UserBonus instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 277:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.UserBonus(), source);
                    int val = source.ReadInt32();
                    // BonusId is copied as a number. Nothing here checks it against any bonus
                    // list.
                    instance.BonusId = val;
                    continue;
                case 278:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.UserBonus(), source);
                    double val2 = source.ReadDouble();
                    instance.CurrentBonusValue = val2;
                    continue;
                case 279:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.UserBonus(), source);
                    // The non-nullable result of ReadDateTime is lifted into DateTime?, so a
                    // present field 279 always becomes a value.
                    global::System.DateTime? val3 = global::ProtoBuf.BclHelpers.ReadDateTime(source);
                    instance.ExpirationDate = val3;
                    continue;
                case 280:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.UserBonus(), source);
                    int val4 = source.ReadInt32();
                    instance.Id = val4;
                    continue;
                case 281:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.UserBonus(), source);
                    int val5 = source.ReadInt32();
                    instance.UserId = val5;
                    continue;
                default:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.UserBonus(), source);
                    // SkipField keeps the reader aligned after an unknown number, so later known
                    // fields are still read correctly.
                    source.SkipField();
                    break;
            }
        }
        // Ensures a UserBonus is returned even when the message carried no fields.
        if ((object)instance == null)
            global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.UserBonus(), source);
        return instance;
    }

    /// <summary>
    /// Writes three fields, 282 to 284, always in that order, after the exact-type check.
    /// </summary>
    private static void Write(global::Entities.UserCard instance, global::ProtoBuf.ProtoWriter dest)
    {
        if (instance.GetType() != typeof(global::Entities.UserCard))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Entities.UserCard), instance.GetType());
        int val = instance.CardId;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(282, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
        // Quantity is a double sent as Fixed64, so fractional quantities such as 2.5 survive the
        // round trip without rounding.
        double val2 = instance.Quantity;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(283, global::ProtoBuf.WireType.Fixed64, dest);
        global::ProtoBuf.ProtoWriter.WriteDouble(val2, dest);
        int val3 = instance.UserId;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(284, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(val3, dest);
    }
    private static global::Entities.UserCard Read(global::Entities.UserCard instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                // A header of 282 sets CardId. The instance is created here if this is the first
                // field seen.
                case 282:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.UserCard(), source);
                    int val = source.ReadInt32();
                    instance.CardId = val;
                    continue;
                case 283:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.UserCard(), source);
                    double val2 = source.ReadDouble();
                    // The double read here pairs with the Fixed64 write of Quantity under field
                    // 283.
                    instance.Quantity = val2;
                    continue;
                case 284:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.UserCard(), source);
                    int val3 = source.ReadInt32();
                    instance.UserId = val3;
                    continue;
                default:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.UserCard(), source);
                    source.SkipField();
                    break;
            }
        }
        // Covers an empty message. A new UserCard is returned rather than null.
        if ((object)instance == null)
            global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.UserCard(), source);
        return instance;
    }

    /// <summary>
    /// Writes six fields, 285 to 290. Both dates are always written, even when they hold DateTime's
    /// default value.
    /// </summary>
    private static void Write(global::Entities.UserResearchedTechnology instance, global::ProtoBuf.ProtoWriter dest)
    {
        if (instance.GetType() != typeof(global::Entities.UserResearchedTechnology))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Entities.UserResearchedTechnology), instance.GetType());
        bool val = instance.IsResearching;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(285, global::ProtoBuf.WireType.Variant, dest);
        // WriteBoolean sends IsResearching as a varint, and ReadBoolean in Read turns it back into
        // a bool.
        global::ProtoBuf.ProtoWriter.WriteBoolean(val, dest);
        int val2 = instance.Level;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(286, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(val2, dest);
        global::System.DateTime val3 = instance.ResearchEndDate;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(287, global::ProtoBuf.WireType.String, dest);
        // ResearchEndDate is written before ResearchStartDate because fields go out in number
        // order. Each date has its own number, so neither can overwrite the other.
        global::ProtoBuf.BclHelpers.WriteDateTime(val3, dest);
        global::System.DateTime val4 = instance.ResearchStartDate;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(288, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.BclHelpers.WriteDateTime(val4, dest);
        int val5 = instance.TechnologyId;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(289, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(val5, dest);
        int val6 = instance.UserId;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(290, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(val6, dest);
    }
    /// <summary>
    /// Reads fields 285 to 290 into a UserResearchedTechnology. Start and end dates are stored
    /// exactly as decoded; nothing here checks that the start comes before the end.
    /// </summary>
    private static global::Entities.UserResearchedTechnology Read(global::Entities.UserResearchedTechnology instance, global::ProtoBuf.ProtoReader source)
    {
        int num;
        while ((num = source.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 285:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.UserResearchedTechnology(), source);
                    bool val = source.ReadBoolean();
                    instance.IsResearching = val;
                    continue;
                case 286:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.UserResearchedTechnology(), source);
                    // Level is copied as sent. No bound is applied here.
                    int val2 = source.ReadInt32();
                    instance.Level = val2;
                    continue;
                case 287:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.UserResearchedTechnology(), source);
                    global::System.DateTime val3 = global::ProtoBuf.BclHelpers.ReadDateTime(source);
                    instance.ResearchEndDate = val3;
                    continue;
                case 288:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.UserResearchedTechnology(), source);
                    global::System.DateTime val4 = global::ProtoBuf.BclHelpers.ReadDateTime(source);
                    // ResearchStartDate comes from field 288 and ResearchEndDate from 287.
                    // Swapping the two numbers on only one side would swap the dates.
                    instance.ResearchStartDate = val4;
                    continue;
                case 289:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.UserResearchedTechnology(), source);
                    int val5 = source.ReadInt32();
                    instance.TechnologyId = val5;
                    continue;
                case 290:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.UserResearchedTechnology(), source);
                    int val6 = source.ReadInt32();
                    instance.UserId = val6;
                    continue;
                default:
                    if ((object)instance == null)
                        global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.UserResearchedTechnology(), source);
                    // Unknown numbers are skipped, so the fields that this reader knows still fill
                    // the instance.
                    source.SkipField();
                    break;
            }
        }
        // Returns a new instance when the message was empty, so callers never receive null from
        // this reader.
        if ((object)instance == null)
            global::ProtoBuf.ProtoReader.NoteObject(instance = new global::Entities.UserResearchedTechnology(), source);
        return instance;
    }

    /// <summary>
    /// Writes only PollId and UserId, as fields 291 and 292, after the same exact-type check. Both
    /// are always written, zeros included.
    /// </summary>
    private static void Write(global::Entities.UserPoll instance, global::ProtoBuf.ProtoWriter dest)
    {
        if (instance.GetType() != typeof(global::Entities.UserPoll))
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Entities.UserPoll), instance.GetType());
        int val = instance.PollId;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(291, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(val, dest);
        int val2 = instance.UserId;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(292, global::ProtoBuf.WireType.Variant, dest);
        global::ProtoBuf.ProtoWriter.WriteInt32(val2, dest);
    }
}
