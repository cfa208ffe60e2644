/*
 * Encodes ship and fleet state into the protobuf wire format and decodes ship state back into
 * objects, inside a partial ProtobufTypeModel that derives from protobuf-net's TypeModel. The
 * Write overloads emit each member as a field header followed by its payload, in ascending field
 * number order: 378–399 for a ship and 400–409 for a fleet. For nested types, each overload wraps
 * the matching Write overload between StartSubItem and EndSubItem. The fleet writer frames every
 * ship and hands it to the ship writer, which in turn nests ship positions, vectors and a
 * quaternion. Read loops over field headers until none remain. It creates the target lazily,
 * registers it with the reader, and merges into an existing instance when one is passed. The field
 * numbers and enum wire values here are the contract with whatever parses or produced the bytes,
 * so changing either breaks compatibility with existing data.
 */
#pragma warning disable 1591, 0612, 3021
using SharedLib;
using System;

public sealed partial class ProtobufTypeModel : ProtoBuf.Meta.TypeModel {
    /// <summary>
    /// Writes only the inner fields of one ship; the caller supplies the surrounding header and
    /// sub-item framing, as the fleet writer does. Optional members (nullable ints, ship positions,
    /// the path list and the nullable point) are written only when set. Every plain value is
    /// written even when it is zero, so a ship with zero HitPoints still carries field 386 on the
    /// wire.
    /// </summary>
    private static void Write(SharedLib.RealtimeShipInFleet obj, ProtoBuf.ProtoWriter dest) {
        // This method knows only the members of this exact type, so any subclass instance is
        // handed to ThrowUnexpectedSubtype rather than being written with only its base members.
        if (obj.GetType() != typeof(SharedLib.RealtimeShipInFleet)) ThrowUnexpectedSubtype(typeof(SharedLib.RealtimeShipInFleet), obj.GetType());
        // A null AimedModule writes nothing, so on reading the property is left as it was; a value
        // such as 5 becomes header 378 followed by varint 5.
        if (((obj.AimedModule) != null)) {
            var fieldValue = (System.Int32)(obj.AimedModule);
            ProtoBuf.ProtoWriter.WriteFieldHeader(378, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32((System.Int32)(fieldValue), dest);
        }
        // The ship-position members follow one pattern: skipped when null, otherwise written as a
        // length-delimited sub-message.
        if (((obj.AimedShip) != null)) {
            var fieldValue = (Entities.ShipTacticsPosition)(obj.AimedShip);
            ProtoBuf.ProtoWriter.WriteFieldHeader(379, ProtoBuf.WireType.String, dest);
            // The ship position is a reference type, so the instance itself is passed to
            // StartSubItem. The token it returns must be given to EndSubItem after the nested
            // Write, and the two calls must stay paired.
            var token = ProtoBuf.ProtoWriter.StartSubItem((object)fieldValue, dest);
            Write((Entities.ShipTacticsPosition)(obj.AimedShip), dest);
            ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        // Each path point becomes its own field 380 in list order rather than one packed block. A
        // null list and an empty list both produce no bytes, so a reader cannot tell them apart.
        if (((System.Collections.Generic.List<OpenTK.SVector3>)(obj.DestinationPath)) != null) for (System.Collections.Generic.List<OpenTK.SVector3>.Enumerator enumerator = ((System.Collections.Generic.List<OpenTK.SVector3>)(obj.DestinationPath)).GetEnumerator(); enumerator.MoveNext();) {
            var fieldValue = default(global::OpenTK.SVector3);
            fieldValue = (OpenTK.SVector3)(((OpenTK.SVector3)(enumerator.Current)));
            ProtoBuf.ProtoWriter.WriteFieldHeader(380, ProtoBuf.WireType.String, dest);
            // SVector3 is a value type, so null is passed to StartSubItem instead of the element.
            var token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((OpenTK.SVector3)(((OpenTK.SVector3)(fieldValue))), dest);
            ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        // A DestinationPoint without a value is omitted entirely; with a value, GetValueOrDefault
        // unwraps it for the vector writer.
        if ((((System.Nullable<global::OpenTK.SVector3>)(obj.DestinationPoint)) != null)) {
            var fieldValue = default(global::OpenTK.SVector3);
            fieldValue = ((System.Nullable<global::OpenTK.SVector3>)(((System.Nullable<global::OpenTK.SVector3>)(obj.DestinationPoint)))).GetValueOrDefault();
            ProtoBuf.ProtoWriter.WriteFieldHeader(381, ProtoBuf.WireType.String, dest);
            var token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((OpenTK.SVector3)(((OpenTK.SVector3)(fieldValue))), dest);
            ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        if (((obj.extraShootModule) != null)) {
            var fieldValue = (System.Int32)(obj.extraShootModule);
            ProtoBuf.ProtoWriter.WriteFieldHeader(382, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32((System.Int32)(fieldValue), dest);
        }
        if (((obj.extraShootShip) != null)) {
            var fieldValue = (Entities.ShipTacticsPosition)(obj.extraShootShip);
            ProtoBuf.ProtoWriter.WriteFieldHeader(383, ProtoBuf.WireType.String, dest);
            var token = ProtoBuf.ProtoWriter.StartSubItem((object)fieldValue, dest);
            Write((Entities.ShipTacticsPosition)(obj.extraShootShip), dest);
            ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        {
            // Plain members like this one have neither a null check nor a default-value skip, so
            // they are always written.
            var fieldValue = (System.Int64)(obj.ExtraWeaponPower);
            ProtoBuf.ProtoWriter.WriteFieldHeader(384, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt64((System.Int64)(fieldValue), dest);
        }
        {
            // FinalSpeed uses Fixed32, four bytes regardless of value, matching ReadSingle on the
            // read side. The doubles below use Fixed64, eight bytes each.
            var fieldValue = (System.Single)(obj.FinalSpeed);
            ProtoBuf.ProtoWriter.WriteFieldHeader(385, ProtoBuf.WireType.Fixed32, dest);
            ProtoBuf.ProtoWriter.WriteSingle((System.Single)(fieldValue), dest);
        }
        {
            var fieldValue = (System.Int64)(obj.HitPoints);
            ProtoBuf.ProtoWriter.WriteFieldHeader(386, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt64((System.Int64)(fieldValue), dest);
        }
        {
            // Position and Rotation are written unconditionally, so every encoded ship carries
            // both sub-messages.
            var fieldValue = default(global::OpenTK.SVector3);
            fieldValue = (OpenTK.SVector3)(obj.Position);
            ProtoBuf.ProtoWriter.WriteFieldHeader(387, ProtoBuf.WireType.String, dest);
            var token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((OpenTK.SVector3)(((OpenTK.SVector3)(fieldValue))), dest);
            ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        if (((obj.primaryShootModule) != null)) {
            var fieldValue = (System.Int32)(obj.primaryShootModule);
            ProtoBuf.ProtoWriter.WriteFieldHeader(388, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32((System.Int32)(fieldValue), dest);
        }
        if (((obj.primaryShootShip) != null)) {
            var fieldValue = (Entities.ShipTacticsPosition)(obj.primaryShootShip);
            ProtoBuf.ProtoWriter.WriteFieldHeader(389, ProtoBuf.WireType.String, dest);
            var token = ProtoBuf.ProtoWriter.StartSubItem((object)fieldValue, dest);
            Write((Entities.ShipTacticsPosition)(obj.primaryShootShip), dest);
            ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        {
            var fieldValue = (System.Int64)(obj.PrimaryWeaponPower);
            ProtoBuf.ProtoWriter.WriteFieldHeader(390, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt64((System.Int64)(fieldValue), dest);
        }
        {
            var fieldValue = (System.Double)(obj.Quantity);
            // Quantity, StartQuantity and TotalDamage are each written as a full eight-byte
            // double, even when zero.
            ProtoBuf.ProtoWriter.WriteFieldHeader(391, ProtoBuf.WireType.Fixed64, dest);
            ProtoBuf.ProtoWriter.WriteDouble((System.Double)(fieldValue), dest);
        }
        {
            var fieldValue = default(global::OpenTK.SQuaternion);
            fieldValue = (OpenTK.SQuaternion)(obj.Rotation);
            ProtoBuf.ProtoWriter.WriteFieldHeader(392, ProtoBuf.WireType.String, dest);
            var token = ProtoBuf.ProtoWriter.StartSubItem(null, dest);
            Write((OpenTK.SQuaternion)(((OpenTK.SQuaternion)(fieldValue))), dest);
            ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        if (((obj.secondaryShootModule) != null)) {
            var fieldValue = (System.Int32)(obj.secondaryShootModule);
            ProtoBuf.ProtoWriter.WriteFieldHeader(393, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32((System.Int32)(fieldValue), dest);
        }
        if (((obj.secondaryShootShip) != null)) {
            var fieldValue = (Entities.ShipTacticsPosition)(obj.secondaryShootShip);
            ProtoBuf.ProtoWriter.WriteFieldHeader(394, ProtoBuf.WireType.String, dest);
            var token = ProtoBuf.ProtoWriter.StartSubItem((object)fieldValue, dest);
            Write((Entities.ShipTacticsPosition)(obj.secondaryShootShip), dest);
            ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        {
            var fieldValue = (System.Int64)(obj.SecondaryWeaponPower);
            ProtoBuf.ProtoWriter.WriteFieldHeader(395, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt64((System.Int64)(fieldValue), dest);
        }
        // ShipInFleet uses the same null-guarded sub-message pattern as the three shoot-ship
        // positions above.
        if (((obj.ShipInFleet) != null)) {
            var fieldValue = (Entities.ShipTacticsPosition)(obj.ShipInFleet);
            ProtoBuf.ProtoWriter.WriteFieldHeader(396, ProtoBuf.WireType.String, dest);
            var token = ProtoBuf.ProtoWriter.StartSubItem((object)fieldValue, dest);
            Write((Entities.ShipTacticsPosition)(obj.ShipInFleet), dest);
            ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        {
            // The enum is not written as its underlying integer. Each named member is mapped to an
            // explicit wire value from 0 to 26, and the reader's switch reverses the same table;
            // for example, Whip is written as 24 and MiningBarge as 25. Because the switch matches
            // by member, the enum's own numeric values do not reach the wire, but changing a wire
            // value here breaks data already encoded.
            var fieldValue = (Entities.ShipType)(obj.ShipType);
            ProtoBuf.ProtoWriter.WriteFieldHeader(397, ProtoBuf.WireType.Variant, dest);
            switch (fieldValue) {
                case Entities.ShipType.ScoutLS: ProtoBuf.ProtoWriter.WriteInt32(0, dest); break;
                case Entities.ShipType.ScoutBL: ProtoBuf.ProtoWriter.WriteInt32(1, dest); break;
                case Entities.ShipType.ScoutGN: ProtoBuf.ProtoWriter.WriteInt32(2, dest); break;
                case Entities.ShipType.ScoutMS: ProtoBuf.ProtoWriter.WriteInt32(3, dest); break;
                case Entities.ShipType.FighterLS_ES: ProtoBuf.ProtoWriter.WriteInt32(4, dest); break;
                case Entities.ShipType.FighterBL_TH: ProtoBuf.ProtoWriter.WriteInt32(5, dest); break;
                case Entities.ShipType.FighterGN_HA: ProtoBuf.ProtoWriter.WriteInt32(6, dest); break;
                case Entities.ShipType.FighterMS_AMS: ProtoBuf.ProtoWriter.WriteInt32(7, dest); break;
                case Entities.ShipType.DestroyerLSBL_ES: ProtoBuf.ProtoWriter.WriteInt32(8, dest); break;
                case Entities.ShipType.DestroyerBLGN_TH: ProtoBuf.ProtoWriter.WriteInt32(9, dest); break;
                case Entities.ShipType.DestroyerGNMS_HA: ProtoBuf.ProtoWriter.WriteInt32(10, dest); break;
                case Entities.ShipType.DestroyerMSLS_AMS: ProtoBuf.ProtoWriter.WriteInt32(11, dest); break;
                case Entities.ShipType.CruiserLSGN_ESTH: ProtoBuf.ProtoWriter.WriteInt32(12, dest); break;
                case Entities.ShipType.CruiserGNMS_HAAMS: ProtoBuf.ProtoWriter.WriteInt32(13, dest); break;
                case Entities.ShipType.CruiserBLGN_ESHA: ProtoBuf.ProtoWriter.WriteInt32(14, dest); break;
                case Entities.ShipType.CruiserBLMS_THAMS: ProtoBuf.ProtoWriter.WriteInt32(15, dest); break;
                case Entities.ShipType.BattleshipLSBLGN_ESTH: ProtoBuf.ProtoWriter.WriteInt32(16, dest); break;
                case Entities.ShipType.BattleshipLSBLMS_HAAMS: ProtoBuf.ProtoWriter.WriteInt32(17, dest); break;
                case Entities.ShipType.BattleshipLSBLGN_ESHA: ProtoBuf.ProtoWriter.WriteInt32(18, dest); break;
                case Entities.ShipType.DreadnoughtLSGNMS_ESHAAMS: ProtoBuf.ProtoWriter.WriteInt32(19, dest); break;
                case Entities.ShipType.DreadnoughtBLGNMS_THHAAMS: ProtoBuf.ProtoWriter.WriteInt32(20, dest); break;
                case Entities.ShipType.Wanderer: ProtoBuf.ProtoWriter.WriteInt32(21, dest); break;
                case Entities.ShipType.Peacemaker: ProtoBuf.ProtoWriter.WriteInt32(22, dest); break;
                case Entities.ShipType.Guardian: ProtoBuf.ProtoWriter.WriteInt32(23, dest); break;
                case Entities.ShipType.Whip: ProtoBuf.ProtoWriter.WriteInt32(24, dest); break;
                case Entities.ShipType.MiningBarge: ProtoBuf.ProtoWriter.WriteInt32(25, dest); break;
                case Entities.ShipType.TransportBarge: ProtoBuf.ProtoWriter.WriteInt32(26, dest); break;
                // Any value outside these 27 members, such as an integer cast to the enum, is
                // passed to ThrowEnumException instead of being written.
                default: ProtoBuf.ProtoWriter.ThrowEnumException(dest, fieldValue); break;
            }
        }
        {
            var fieldValue = (System.Double)(obj.StartQuantity);
            ProtoBuf.ProtoWriter.WriteFieldHeader(398, ProtoBuf.WireType.Fixed64, dest);
            ProtoBuf.ProtoWriter.WriteDouble((System.Double)(fieldValue), dest);
        }
        {
            var fieldValue = (System.Double)(obj.TotalDamage);
            ProtoBuf.ProtoWriter.WriteFieldHeader(399, ProtoBuf.WireType.Fixed64, dest);
            ProtoBuf.ProtoWriter.WriteDouble((System.Double)(fieldValue), dest);
        }
    }
    /// <summary>
    /// Reads fields until ReadFieldHeader returns zero, which marks the end of the current sub-item
    /// or stream, and merges them into value. If value is null, a new ship is created on the first
    /// field and passed to NoteObject before any member is filled. If no field arrives at all, the
    /// block after the loop still creates one, so the result is never null. Fields may arrive in
    /// any order, and a repeated scalar field overwrites the earlier value.
    /// </summary>
    private static SharedLib.RealtimeShipInFleet Read(SharedLib.RealtimeShipInFleet value, ProtoBuf.ProtoReader source) {
        int fieldNumber;
        // The loop ends only when ReadFieldHeader returns zero or less; every case ends in break,
        // so each pass consumes exactly one field, or one run of field 380.
        while ((fieldNumber = source.ReadFieldHeader()) > 0) {
            switch (fieldNumber) {
                case 378:
                // This lazy-create block repeats in every case, including default, so even a
                // message holding only unknown fields yields an instance.
                if (((value) == null)) {
                    value = new SharedLib.RealtimeShipInFleet();
                    ProtoBuf.ProtoReader.NoteObject((object)value, source);
                }
                // Presence on the wire is what makes the nullable non-null; if field 378 is
                // absent, AimedModule keeps whatever the passed-in object held.
                value.AimedModule = ((System.Nullable<System.Int32>)(source.ReadInt32()));
                break;
                case 379:
                if (((value) == null)) {
                    value = new SharedLib.RealtimeShipInFleet();
                    ProtoBuf.ProtoReader.NoteObject((object)value, source);
                }
                {
                    // The current position is handed to the nested Read so it is merged into
                    // rather than replaced.
                    var oldVal = (Entities.ShipTacticsPosition)(value.AimedShip);
                    var token = ProtoBuf.ProtoReader.StartSubItem(source);
                    var newVal = Read(oldVal, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    // The nested result is assigned only when non-null, so an existing reference
                    // is never overwritten with null.
                    if (((object)newVal != null)) value.AimedShip = (Entities.ShipTacticsPosition)(newVal);
                }
                break;
                case 380:
                if (((value) == null)) {
                    value = new SharedLib.RealtimeShipInFleet();
                    ProtoBuf.ProtoReader.NoteObject((object)value, source);
                }
                {
                    // tmp remembers the original list reference, so that after reading the
                    // property is reassigned only when a new list had to be created. An existing
                    // list is appended to in place: a ship that already holds two path points and
                    // receives three field-380 entries ends with five.
                    var oldVal = (System.Collections.Generic.List<global::OpenTK.SVector3>)(value.DestinationPath);
                    var tmp = oldVal;
                    if (((oldVal) == null)) oldVal = new System.Collections.Generic.List<global::OpenTK.SVector3>();
                    // __pos__ holds field number 380, so TryReadFieldHeader keeps consuming only
                    // consecutive entries with that number. When a different number comes next,
                    // the loop stops and that header is left for the outer switch. If more 380
                    // entries appear later, this case runs again and keeps appending to the same
                    // list.
                    var __pos__ = source.FieldNumber;
                    do {
                        // Each element starts from a default vector rather than an existing point,
                        // so path entries are never merged, only added.
                        var oldV = default(global::OpenTK.SVector3);
                        var v = oldV;
                        {
                            var token = ProtoBuf.ProtoReader.StartSubItem(source);
                            v = Read(v, source);
                            ProtoBuf.ProtoReader.EndSubItem(token, source);
                        }
                        oldVal.Add((OpenTK.SVector3)(v));
                    } while (source.TryReadFieldHeader(__pos__));
                    // Reference comparison: the property is set only when oldVal was freshly
                    // allocated above.
                    if (((object)(tmp) != (object)(oldVal))) value.DestinationPath = (System.Collections.Generic.List<global::OpenTK.SVector3>)(oldVal);
                }
                break;
                case 381:
                if (((value) == null)) {
                    value = new SharedLib.RealtimeShipInFleet();
                    ProtoBuf.ProtoReader.NoteObject((object)value, source);
                }
                {
                    // A DestinationPoint with no value is treated as the default vector before the
                    // merge.
                    var oldVal = default(global::OpenTK.SVector3);
                    oldVal = ((System.Nullable<global::OpenTK.SVector3>)(value.DestinationPoint)).GetValueOrDefault();
                    var token = ProtoBuf.ProtoReader.StartSubItem(source);
                    var newVal = Read(oldVal, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    // After this assignment the nullable always holds a value, even if the
                    // sub-message was empty.
                    value.DestinationPoint = ((System.Nullable<global::OpenTK.SVector3>)(newVal));
                }
                break;
                case 382:
                if (((value) == null)) {
                    value = new SharedLib.RealtimeShipInFleet();
                    ProtoBuf.ProtoReader.NoteObject((object)value, source);
                }
                value.extraShootModule = ((System.Nullable<System.Int32>)(source.ReadInt32()));
                break;
                case 383:
                if (((value) == null)) {
                    value = new SharedLib.RealtimeShipInFleet();
                    ProtoBuf.ProtoReader.NoteObject((object)value, source);
                }
                {
                    var oldVal = (Entities.ShipTacticsPosition)(value.extraShootShip);
                    var token = ProtoBuf.ProtoReader.StartSubItem(source);
                    var newVal = Read(oldVal, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    if (((object)newVal != null)) value.extraShootShip = (Entities.ShipTacticsPosition)(newVal);
                }
                break;
                case 384:
                if (((value) == null)) {
                    value = new SharedLib.RealtimeShipInFleet();
                    ProtoBuf.ProtoReader.NoteObject((object)value, source);
                }
                value.ExtraWeaponPower = source.ReadInt64();
                break;
                case 385:
                if (((value) == null)) {
                    value = new SharedLib.RealtimeShipInFleet();
                    ProtoBuf.ProtoReader.NoteObject((object)value, source);
                }
                value.FinalSpeed = source.ReadSingle();
                break;
                case 386:
                if (((value) == null)) {
                    value = new SharedLib.RealtimeShipInFleet();
                    ProtoBuf.ProtoReader.NoteObject((object)value, source);
                }
                value.HitPoints = source.ReadInt64();
                break;
                case 387:
                if (((value) == null)) {
                    value = new SharedLib.RealtimeShipInFleet();
                    ProtoBuf.ProtoReader.NoteObject((object)value, source);
                }
                {
                    // Position is a value, so the merged result is always assigned back; unlike
                    // the reference-typed ship positions, there is no null check.
                    var oldVal = (OpenTK.SVector3)(value.Position);
                    var token = ProtoBuf.ProtoReader.StartSubItem(source);
                    var newVal = Read(oldVal, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    value.Position = (OpenTK.SVector3)(newVal);
                }
                break;
                case 388:
                if (((value) == null)) {
                    value = new SharedLib.RealtimeShipInFleet();
                    ProtoBuf.ProtoReader.NoteObject((object)value, source);
                }
                value.primaryShootModule = ((System.Nullable<System.Int32>)(source.ReadInt32()));
                break;
                case 389:
                if (((value) == null)) {
                    value = new SharedLib.RealtimeShipInFleet();
                    ProtoBuf.ProtoReader.NoteObject((object)value, source);
                }
                {
                    var oldVal = (Entities.ShipTacticsPosition)(value.primaryShootShip);
                    var token = ProtoBuf.ProtoReader.StartSubItem(source);
                    var newVal = Read(oldVal, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    if (((object)newVal != null)) value.primaryShootShip = (Entities.ShipTacticsPosition)(newVal);
                }
                break;
                case 390:
                if (((value) == null)) {
                    value = new SharedLib.RealtimeShipInFleet();
                    ProtoBuf.ProtoReader.NoteObject((object)value, source);
                }
                value.PrimaryWeaponPower = source.ReadInt64();
                break;
                case 391:
                if (((value) == null)) {
                    value = new SharedLib.RealtimeShipInFleet();
                    ProtoBuf.ProtoReader.NoteObject((object)value, source);
                }
                value.Quantity = source.ReadDouble();
                break;
                case 392:
                if (((value) == null)) {
                    value = new SharedLib.RealtimeShipInFleet();
                    ProtoBuf.ProtoReader.NoteObject((object)value, source);
                }
                {
                    // Rotation follows the same merge-then-assign pattern as Position, starting
                    // from its current quaternion.
                    var oldVal = (OpenTK.SQuaternion)(value.Rotation);
                    var token = ProtoBuf.ProtoReader.StartSubItem(source);
                    var newVal = Read(oldVal, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    value.Rotation = (OpenTK.SQuaternion)(newVal);
                }
                break;
                case 393:
                if (((value) == null)) {
                    value = new SharedLib.RealtimeShipInFleet();
                    ProtoBuf.ProtoReader.NoteObject((object)value, source);
                }
                value.secondaryShootModule = ((System.Nullable<System.Int32>)(source.ReadInt32()));
                break;
                case 394:
                if (((value) == null)) {
                    value = new SharedLib.RealtimeShipInFleet();
                    ProtoBuf.ProtoReader.NoteObject((object)value, source);
                }
                {
                    var oldVal = (Entities.ShipTacticsPosition)(value.secondaryShootShip);
                    var token = ProtoBuf.ProtoReader.StartSubItem(source);
                    var newVal = Read(oldVal, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    if (((object)newVal != null)) value.secondaryShootShip = (Entities.ShipTacticsPosition)(newVal);
                }
                break;
                case 395:
                if (((value) == null)) {
                    value = new SharedLib.RealtimeShipInFleet();
                    ProtoBuf.ProtoReader.NoteObject((object)value, source);
                }
                value.SecondaryWeaponPower = source.ReadInt64();
                break;
                case 396:
                if (((value) == null)) {
                    value = new SharedLib.RealtimeShipInFleet();
                    ProtoBuf.ProtoReader.NoteObject((object)value, source);
                }
                {
                    var oldVal = (Entities.ShipTacticsPosition)(value.ShipInFleet);
                    var token = ProtoBuf.ProtoReader.StartSubItem(source);
                    var newVal = Read(oldVal, source);
                    ProtoBuf.ProtoReader.EndSubItem(token, source);
                    if (((object)newVal != null)) value.ShipInFleet = (Entities.ShipTacticsPosition)(newVal);
                }
                break;
                case 397:
                if (((value) == null)) {
                    value = new SharedLib.RealtimeShipInFleet();
                    ProtoBuf.ProtoReader.NoteObject((object)value, source);
                }
                {
                    // fieldValue starts at the enum default and is replaced by the table lookup
                    // below.
                    var fieldValue = default(Entities.ShipType);
                    // The wire integer is translated back through the same fixed table the writer
                    // uses: 0 becomes ScoutLS and 26 becomes TransportBarge.
                    var tmpValue = source.ReadInt32();
                    switch (tmpValue) {
                        case 0: fieldValue = Entities.ShipType.ScoutLS; break;
                        case 1: fieldValue = Entities.ShipType.ScoutBL; break;
                        case 2: fieldValue = Entities.ShipType.ScoutGN; break;
                        case 3: fieldValue = Entities.ShipType.ScoutMS; break;
                        case 4: fieldValue = Entities.ShipType.FighterLS_ES; break;
                        case 5: fieldValue = Entities.ShipType.FighterBL_TH; break;
                        case 6: fieldValue = Entities.ShipType.FighterGN_HA; break;
                        case 7: fieldValue = Entities.ShipType.FighterMS_AMS; break;
                        case 8: fieldValue = Entities.ShipType.DestroyerLSBL_ES; break;
                        case 9: fieldValue = Entities.ShipType.DestroyerBLGN_TH; break;
                        case 10: fieldValue = Entities.ShipType.DestroyerGNMS_HA; break;
                        case 11: fieldValue = Entities.ShipType.DestroyerMSLS_AMS; break;
                        case 12: fieldValue = Entities.ShipType.CruiserLSGN_ESTH; break;
                        case 13: fieldValue = Entities.ShipType.CruiserGNMS_HAAMS; break;
                        case 14: fieldValue = Entities.ShipType.CruiserBLGN_ESHA; break;
                        case 15: fieldValue = Entities.ShipType.CruiserBLMS_THAMS; break;
                        case 16: fieldValue = Entities.ShipType.BattleshipLSBLGN_ESTH; break;
                        case 17: fieldValue = Entities.ShipType.BattleshipLSBLMS_HAAMS; break;
                        case 18: fieldValue = Entities.ShipType.BattleshipLSBLGN_ESHA; break;
                        case 19: fieldValue = Entities.ShipType.DreadnoughtLSGNMS_ESHAAMS; break;
                        case 20: fieldValue = Entities.ShipType.DreadnoughtBLGNMS_THHAAMS; break;
                        case 21: fieldValue = Entities.ShipType.Wanderer; break;
                        case 22: fieldValue = Entities.ShipType.Peacemaker; break;
                        case 23: fieldValue = Entities.ShipType.Guardian; break;
                        case 24: fieldValue = Entities.ShipType.Whip; break;
                        case 25: fieldValue = Entities.ShipType.MiningBarge; break;
                        case 26: fieldValue = Entities.ShipType.TransportBarge; break;
                        // An unmapped number such as 27 is passed to ThrowEnumException together
                        // with the enum type and the raw value.
                        default: source.ThrowEnumException(typeof(Entities.ShipType), tmpValue); break;
                    }
                    value.ShipType = (Entities.ShipType)(fieldValue);
                }
                break;
                case 398:
                if (((value) == null)) {
                    value = new SharedLib.RealtimeShipInFleet();
                    ProtoBuf.ProtoReader.NoteObject((object)value, source);
                }
                value.StartQuantity = source.ReadDouble();
                break;
                case 399:
                if (((value) == null)) {
                    value = new SharedLib.RealtimeShipInFleet();
                    ProtoBuf.ProtoReader.NoteObject((object)value, source);
                }
                value.TotalDamage = source.ReadDouble();
                break;
                // Unknown field numbers are consumed with SkipField according to their wire type,
                // so data that contains fields beyond 399 can still be read.
                default:
                if (((value) == null)) {
                    value = new SharedLib.RealtimeShipInFleet();
                    ProtoBuf.ProtoReader.NoteObject((object)value, source);
                }
                source.SkipField();
                break;
            }
        }
        // Reached when the message carried no fields at all, which still produces a fresh,
        // registered instance.
        if (((value) == null)) {
            value = new SharedLib.RealtimeShipInFleet();
            ProtoBuf.ProtoReader.NoteObject((object)value, source);
        }
        // Returns either the merged instance that was passed in or the one created here; never
        // null.
        return value;
    }
    /// <summary>
    /// Writes a fleet as fields 400–409. Modules and ships are repeated fields, each element
    /// written as its own length-delimited sub-message by the matching Write overload. A fleet with
    /// three ships emits field 407 three times, each wrapping ship fields 378–399.
    /// </summary>
    private static void Write(SharedLib.RealtimeUserFleet obj, ProtoBuf.ProtoWriter dest) {
        // Same exact-type check as the ship writer; a subclass is rejected rather than partially
        // written.
        if (obj.GetType() != typeof(SharedLib.RealtimeUserFleet)) ThrowUnexpectedSubtype(typeof(SharedLib.RealtimeUserFleet), obj.GetType());
        {
            // Both damaged-rating doubles are always written, as eight-byte Fixed64 values.
            var fieldValue = (System.Double)(obj.AdditionalDamagedRatingPts);
            ProtoBuf.ProtoWriter.WriteFieldHeader(400, ProtoBuf.WireType.Fixed64, dest);
            ProtoBuf.ProtoWriter.WriteDouble((System.Double)(fieldValue), dest);
        }
        // FleetId is nullable, and only a present value is written.
        if (((obj.FleetId) != null)) {
            var fieldValue = (System.Int32)(obj.FleetId);
            ProtoBuf.ProtoWriter.WriteFieldHeader(401, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32((System.Int32)(fieldValue), dest);
        }
        {
            // Booleans are written even when false, as a one-byte varint.
            var fieldValue = (System.Boolean)(obj.IsAutopilot);
            ProtoBuf.ProtoWriter.WriteFieldHeader(402, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteBoolean((System.Boolean)(fieldValue), dest);
        }
        {
            var fieldValue = (System.Boolean)(obj.IsWantData);
            ProtoBuf.ProtoWriter.WriteFieldHeader(403, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteBoolean((System.Boolean)(fieldValue), dest);
        }
        // Loot is nested only when non-null, and the instance is passed to StartSubItem because it
        // is a reference type.
        if (((obj.Loot) != null)) {
            var fieldValue = (SharedLib.Loot)(obj.Loot);
            ProtoBuf.ProtoWriter.WriteFieldHeader(404, ProtoBuf.WireType.String, dest);
            var token = ProtoBuf.ProtoWriter.StartSubItem((object)fieldValue, dest);
            Write((SharedLib.Loot)(obj.Loot), dest);
            ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        {
            var fieldValue = (System.Double)(obj.NegativeDamagedRatingPts);
            ProtoBuf.ProtoWriter.WriteFieldHeader(405, ProtoBuf.WireType.Fixed64, dest);
            ProtoBuf.ProtoWriter.WriteDouble((System.Double)(fieldValue), dest);
        }
        // The module list is walked with its enumerator in list order; a null or empty list writes
        // nothing for field 406.
        if (((System.Collections.Generic.List<SharedLib.RealtimeModule>)(obj.RealtimeModules)) != null) for (System.Collections.Generic.List<SharedLib.RealtimeModule>.Enumerator enumerator = ((System.Collections.Generic.List<SharedLib.RealtimeModule>)(obj.RealtimeModules)).GetEnumerator(); enumerator.MoveNext();) {
            var fieldValue = (SharedLib.RealtimeModule)(((SharedLib.RealtimeModule)(enumerator.Current)));
            ProtoBuf.ProtoWriter.WriteFieldHeader(406, ProtoBuf.WireType.String, dest);
            var token = ProtoBuf.ProtoWriter.StartSubItem((object)fieldValue, dest);
            Write((SharedLib.RealtimeModule)(((SharedLib.RealtimeModule)(fieldValue))), dest);
            ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        // Each ship is framed here with header 407 and a sub-item, while the ship writer itself
        // emits only the inner fields.
        if (((System.Collections.Generic.List<SharedLib.RealtimeShipInFleet>)(obj.RealtimeShips)) != null) for (System.Collections.Generic.List<SharedLib.RealtimeShipInFleet>.Enumerator enumerator = ((System.Collections.Generic.List<SharedLib.RealtimeShipInFleet>)(obj.RealtimeShips)).GetEnumerator(); enumerator.MoveNext();) {
            var fieldValue = (SharedLib.RealtimeShipInFleet)(((SharedLib.RealtimeShipInFleet)(enumerator.Current)));
            ProtoBuf.ProtoWriter.WriteFieldHeader(407, ProtoBuf.WireType.String, dest);
            var token = ProtoBuf.ProtoWriter.StartSubItem((object)fieldValue, dest);
            Write((SharedLib.RealtimeShipInFleet)(((SharedLib.RealtimeShipInFleet)(fieldValue))), dest);
            ProtoBuf.ProtoWriter.EndSubItem(token, dest);
        }
        {
            // TeamId and UserId are plain ints and are always written; under protobuf's int32
            // varint encoding, a negative value takes ten bytes while small positive values take
            // one.
            var fieldValue = (System.Int32)(obj.TeamId);
            ProtoBuf.ProtoWriter.WriteFieldHeader(408, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32((System.Int32)(fieldValue), dest);
        }
        {
            var fieldValue = (System.Int32)(obj.UserId);
            ProtoBuf.ProtoWriter.WriteFieldHeader(409, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteInt32((System.Int32)(fieldValue), dest);
        }
    }
}
#pragma warning restore 1591, 0612, 3021
