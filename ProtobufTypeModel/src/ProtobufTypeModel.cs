/*
 * Serializes and deserializes five entity types to and from the protobuf wire format using
 * ProtoWriter and ProtoReader from protobuf-net, with one static Write and one static Read per
 * type. Each type has its own block of field numbers: Subcategory 1–5, CraftItemReceipt 6–9,
 * CraftItem 10–18, UserCraftItem 19–24 and UserReferrals 25–27. A Write and its Read must agree on
 * every number and wire type, or values land in the wrong property or get skipped. Write emits
 * fields in ascending number order and leaves out null strings and null nullable ints. Read
 * accepts headers in any order, creates the target object when it is first needed, registers it
 * with the reader and skips fields it does not know. On both paths, an enum value outside the
 * listed members raises an exception.
 */
using Entities;
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;

#pragma warning disable 1591, 0612, 3021

public sealed partial class ProtobufTypeModel : TypeModel {
    /// <summary>
    /// The field is static and read-only, so every instance of the model sees the same map from CLR
    /// types to integer keys.
    /// </summary>
    private static readonly Dictionary<global::System.Type, int> knownTypes;
    /// <summary>
    /// Writes a Subcategory as up to five fields. Fields 1, 2 and 5 are emitted even when their
    /// value is zero. Fields 3 and 4 appear only when set, so a default Subcategory costs exactly
    /// three header/value pairs.
    /// </summary>
    private static void Write(global::Entities.Subcategory subcategory, ProtoWriter writer) {
        // Only the exact runtime type is accepted. An instance of a derived class goes to
        // ThrowUnexpectedSubtype instead of being written with only its base-class members.
        if (subcategory.GetType() != typeof(global::Entities.Subcategory)) ThrowUnexpectedSubtype(typeof(global::Entities.Subcategory), subcategory.GetType());
        int id = subcategory.Id;
        // A header packs the number and wire type as (field << 3) | type, so field 1 as Variant is
        // the single byte 8. The value follows as a varint, and a negative int takes ten bytes
        // because it is sign-extended to 64 bits.
        ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        ProtoWriter.WriteInt32(id, writer);
        int orderNum = subcategory.OrderNum;
        ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        ProtoWriter.WriteInt32(orderNum, writer);
        int? parentCategoryId = subcategory.ParentCategoryId;
        // When the parent is null, nothing is written. The reader then leaves ParentCategoryId
        // untouched, so a fresh object keeps null, which keeps "no parent" distinct from a parent
        // id of 0.
        if (parentCategoryId != null) {
            int parentId = parentCategoryId.GetValueOrDefault();
            ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt32(parentId, writer);
        }
        string title = subcategory.Title;
        // A null title is omitted entirely. An empty string is still written, as header 34, that
        // is (4 << 3) | 2, followed by a length of 0.
        if (title != null) {
            ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, writer);
            ProtoWriter.WriteString(title, writer);
        }
        var type = subcategory.Type;
        // The header is written before the switch checks the value, so when the value is rejected
        // the exception is raised with header 5 already in the output.
        ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, writer);
        // Only CraftItems and None are accepted. Any other value, such as an int cast to
        // CategoryType, goes to ThrowEnumException.
        switch (type) {
            case global::Entities.CategoryType.CraftItems:
                ProtoWriter.WriteInt32((int)global::Entities.CategoryType.CraftItems, writer);
                break;
            case global::Entities.CategoryType.None:
                ProtoWriter.WriteInt32((int)global::Entities.CategoryType.None, writer);
                break;
            default:
                ProtoWriter.ThrowEnumException(writer, type);
                break;
        }
    }
    /// <summary>
    /// Fills the given Subcategory, or a new one when the argument is null, from the current
    /// message and returns it. When an existing instance is passed in, the input is merged into it:
    /// fields missing from the input keep their previous values.
    /// </summary>
    private static global::Entities.Subcategory Read(global::Entities.Subcategory subcategory, ProtoReader reader) {
        // Declared outside the loop and overwritten each time field 5 arrives. A value that
        // matches no member throws before the assignment to subcategory.Type, so the property
        // never receives an unmapped value.
        global::Entities.CategoryType categoryType = default;
        int field;
        // ReadFieldHeader returns 0 at the end of the message or sub-message, which ends the loop.
        // Fields may arrive in any order, and if a number repeats, the later value overwrites the
        // earlier one.
        while ((field = reader.ReadFieldHeader()) > 0) {
            int value;
            switch (field) {
                case 1:
                    // The object is created on the first field and passed to NoteObject at once,
                    // so the reader records it as the object being built. Every case repeats this
                    // check because any field may be the first to arrive.
                    if (subcategory == null) {
                        global::Entities.Subcategory created = new global::Entities.Subcategory();
                        ProtoReader.NoteObject(created, reader);
                        subcategory = created;
                    }
                    value = reader.ReadInt32();
                    subcategory.Id = value;
                    continue;
                case 2:
                    if (subcategory == null) {
                        global::Entities.Subcategory created = new global::Entities.Subcategory();
                        ProtoReader.NoteObject(created, reader);
                        subcategory = created;
                    }
                    value = reader.ReadInt32();
                    subcategory.OrderNum = value;
                    continue;
                case 3:
                    if (subcategory == null) {
                        global::Entities.Subcategory created = new global::Entities.Subcategory();
                        ProtoReader.NoteObject(created, reader);
                        subcategory = created;
                    }
                    // The int read here is wrapped into int?, so a field that is present always
                    // gives a non-null parent, even when its value is 0.
                    int? parentCategoryId = reader.ReadInt32();
                    subcategory.ParentCategoryId = parentCategoryId;
                    continue;
                case 4:
                    if (subcategory == null) {
                        global::Entities.Subcategory created = new global::Entities.Subcategory();
                        ProtoReader.NoteObject(created, reader);
                        subcategory = created;
                    }
                    string title = reader.ReadString();
                    // The null check means a null result never clears a title already set on a
                    // merged instance.
                    if (title != null) subcategory.Title = title;
                    continue;
                case 5:
                    if (subcategory == null) {
                        global::Entities.Subcategory created = new global::Entities.Subcategory();
                        ProtoReader.NoteObject(created, reader);
                        subcategory = created;
                    }
                    value = reader.ReadInt32();
                    // The raw int is compared with each member cast to int. The mapping therefore
                    // holds only while the enum's numeric values stay the same as when the data
                    // was written.
                    switch (value) {
                        case (int)global::Entities.CategoryType.CraftItems:
                            categoryType = global::Entities.CategoryType.CraftItems;
                            break;
                        case (int)global::Entities.CategoryType.None:
                            categoryType = global::Entities.CategoryType.None;
                            break;
                        default:
                            reader.ThrowEnumException(typeof(global::Entities.CategoryType), value);
                            break;
                    }
                    subcategory.Type = categoryType;
                    continue;
            }
            // Reached only for field numbers outside 1–5. The object is created first, so a
            // message made only of unknown fields still yields an instance. SkipField then
            // consumes the value according to its wire type.
            if (subcategory == null) {
                global::Entities.Subcategory created = new global::Entities.Subcategory();
                ProtoReader.NoteObject(created, reader);
                subcategory = created;
            }
            reader.SkipField();
        }
        // Covers an empty message, where the loop body never runs. The caller still receives a
        // registered, default Subcategory instead of null.
        if (subcategory == null) {
            global::Entities.Subcategory created = new global::Entities.Subcategory();
            ProtoReader.NoteObject(created, reader);
            subcategory = created;
        }
        return subcategory;
    }
    /// <summary>
    /// Writes all four receipt fields, numbered 6–9, with no conditions, so a default receipt still
    /// costs four header/value pairs. Quantity is written as a 64-bit varint.
    /// </summary>
    private static void Write(global::Entities.CraftItemReceipt receipt, ProtoWriter writer) {
        if (receipt.GetType() != typeof(global::Entities.CraftItemReceipt)) ThrowUnexpectedSubtype(typeof(global::Entities.CraftItemReceipt), receipt.GetType());
        int craftItemId = receipt.CraftItemId;
        ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, writer);
        ProtoWriter.WriteInt32(craftItemId, writer);
        int id = receipt.Id;
        ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, writer);
        ProtoWriter.WriteInt32(id, writer);
        long quantity = receipt.Quantity;
        ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, writer);
        ProtoWriter.WriteInt64(quantity, writer);
        int reqCraftItemId = receipt.ReqCraftItemId;
        ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, writer);
        ProtoWriter.WriteInt32(reqCraftItemId, writer);
    }
    /// <summary>
    /// Uses the same pattern as the Subcategory reader, keyed on fields 6–9: create the object
    /// lazily, merge into an existing one, skip unknown fields. A number from another type's block,
    /// such as 1, counts as unknown here and is skipped.
    /// </summary>
    private static global::Entities.CraftItemReceipt Read(global::Entities.CraftItemReceipt receipt, ProtoReader reader) {
        for (int field; (field = reader.ReadFieldHeader()) > 0;) {
            int value;
            switch (field) {
                case 6:
                    if (receipt == null) {
                        global::Entities.CraftItemReceipt created = new global::Entities.CraftItemReceipt();
                        ProtoReader.NoteObject(created, reader);
                        receipt = created;
                    }
                    value = reader.ReadInt32();
                    receipt.CraftItemId = value;
                    continue;
                case 7:
                    if (receipt == null) {
                        global::Entities.CraftItemReceipt created = new global::Entities.CraftItemReceipt();
                        ProtoReader.NoteObject(created, reader);
                        receipt = created;
                    }
                    value = reader.ReadInt32();
                    receipt.Id = value;
                    continue;
                case 8:
                    if (receipt == null) {
                        global::Entities.CraftItemReceipt created = new global::Entities.CraftItemReceipt();
                        ProtoReader.NoteObject(created, reader);
                        receipt = created;
                    }
                    // Read as a 64-bit varint to match WriteInt64, so quantities above
                    // int.MaxValue survive the round trip.
                    long quantity = reader.ReadInt64();
                    receipt.Quantity = quantity;
                    continue;
                case 9:
                    if (receipt == null) {
                        global::Entities.CraftItemReceipt created = new global::Entities.CraftItemReceipt();
                        ProtoReader.NoteObject(created, reader);
                        receipt = created;
                    }
                    value = reader.ReadInt32();
                    receipt.ReqCraftItemId = value;
                    continue;
            }
            // For field numbers other than 6–9, the object is still created, then the value is
            // skipped, so unknown input never prevents a receipt from being returned.
            if (receipt == null) {
                global::Entities.CraftItemReceipt created = new global::Entities.CraftItemReceipt();
                ProtoReader.NoteObject(created, reader);
                receipt = created;
            }
            reader.SkipField();
        }
        // An empty message produces a default receipt registered with the reader instead of null.
        if (receipt == null) {
            global::Entities.CraftItemReceipt created = new global::Entities.CraftItemReceipt();
            ProtoReader.NoteObject(created, reader);
            receipt = created;
        }
        return receipt;
    }
    /// <summary>
    /// Writes up to nine fields, numbered 10–18. CardId and DurationSec are left out when null, and
    /// the other seven are always written.
    /// </summary>
    private static void Write(global::Entities.CraftItem item, ProtoWriter writer) {
        if (item.GetType() != typeof(global::Entities.CraftItem)) ThrowUnexpectedSubtype(typeof(global::Entities.CraftItem), item.GetType());
        int? cardId = item.CardId;
        // Only a non-null CardId produces field 10. On reading, the field's absence leaves CardId
        // as it was, which is null on a new object.
        if (cardId != null) {
            int cardIdValue = cardId.GetValueOrDefault();
            ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt32(cardIdValue, writer);
        }
        long craftTimeSec = item.CraftTimeSec;
        ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, writer);
        ProtoWriter.WriteInt64(craftTimeSec, writer);
        int? durationSec = item.DurationSec;
        if (durationSec != null) {
            int durationSecValue = durationSec.GetValueOrDefault();
            ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, writer);
            ProtoWriter.WriteInt32(durationSecValue, writer);
        }
        int id = item.Id;
        ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, writer);
        ProtoWriter.WriteInt32(id, writer);
        double param1 = item.Param1;
        // Doubles use Fixed64: eight little-endian bytes rather than a varint. The header is (14
        // << 3) | 1 = 113, and the matching read must be ReadDouble to stay aligned with the
        // following fields.
        ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Fixed64, writer);
        ProtoWriter.WriteDouble(param1, writer);
        double param2 = item.Param2;
        ProtoWriter.WriteFieldHeader(15, global::ProtoBuf.WireType.Fixed64, writer);
        ProtoWriter.WriteDouble(param2, writer);
        long resultIterationCount = item.ResultIterationCount;
        // From field 16 on, the header no longer fits in seven bits. (16 << 3) | 0 = 128 encodes
        // as two varint bytes, so every header from this field onward costs two bytes.
        ProtoWriter.WriteFieldHeader(16, global::ProtoBuf.WireType.Variant, writer);
        ProtoWriter.WriteInt64(resultIterationCount, writer);
        int subcategoryId = item.SubcategoryId;
        ProtoWriter.WriteFieldHeader(17, global::ProtoBuf.WireType.Variant, writer);
        ProtoWriter.WriteInt32(subcategoryId, writer);
        var type = item.Type;
        ProtoWriter.WriteFieldHeader(18, global::ProtoBuf.WireType.Variant, writer);
        // All twelve listed members are accepted. Any other value goes to ThrowEnumException, with
        // header 18 already written.
        switch (type) {
            case global::Entities.CraftItemType.None:
                ProtoWriter.WriteInt32((int)global::Entities.CraftItemType.None, writer);
                break;
            case global::Entities.CraftItemType.DarkMatter:
                ProtoWriter.WriteInt32((int)global::Entities.CraftItemType.DarkMatter, writer);
                break;
            case global::Entities.CraftItemType.Silver:
                ProtoWriter.WriteInt32((int)global::Entities.CraftItemType.Silver, writer);
                break;
            case global::Entities.CraftItemType.Alloys:
                ProtoWriter.WriteInt32((int)global::Entities.CraftItemType.Alloys, writer);
                break;
            case global::Entities.CraftItemType.Electronics:
                ProtoWriter.WriteInt32((int)global::Entities.CraftItemType.Electronics, writer);
                break;
            case global::Entities.CraftItemType.Helium:
                ProtoWriter.WriteInt32((int)global::Entities.CraftItemType.Helium, writer);
                break;
            case global::Entities.CraftItemType.Corundum:
                ProtoWriter.WriteInt32((int)global::Entities.CraftItemType.Corundum, writer);
                break;
            case global::Entities.CraftItemType.Selitry:
                ProtoWriter.WriteInt32((int)global::Entities.CraftItemType.Selitry, writer);
                break;
            case global::Entities.CraftItemType.Argentite:
                ProtoWriter.WriteInt32((int)global::Entities.CraftItemType.Argentite, writer);
                break;
            case global::Entities.CraftItemType.Thorianite:
                ProtoWriter.WriteInt32((int)global::Entities.CraftItemType.Thorianite, writer);
                break;
            case global::Entities.CraftItemType.Unobtainium:
                ProtoWriter.WriteInt32((int)global::Entities.CraftItemType.Unobtainium, writer);
                break;
            case global::Entities.CraftItemType.Card:
                ProtoWriter.WriteInt32((int)global::Entities.CraftItemType.Card, writer);
                break;
            default:
                ProtoWriter.ThrowEnumException(writer, type);
                break;
        }
    }
    /// <summary>
    /// Fills the given CraftItem, or a new one when the argument is null, from fields 10–18 and
    /// returns it. When merging into an existing instance, properties whose fields are missing keep
    /// their values.
    /// </summary>
    private static global::Entities.CraftItem Read(global::Entities.CraftItem item, ProtoReader reader) {
        // Holds the most recently decoded type across loop iterations. It is assigned to item.Type
        // only after a member has matched.
        global::Entities.CraftItemType craftItemType = default;
        for (int field; (field = reader.ReadFieldHeader()) > 0;) {
            // Shared by fields 10 and 12. Both nullable properties receive the read int wrapped as
            // non-null, so a field that is present never leaves its property null.
            int? nullable;
            switch (field) {
                case 10:
                    if (item == null) {
                        global::Entities.CraftItem created = new global::Entities.CraftItem();
                        ProtoReader.NoteObject(created, reader);
                        item = created;
                    }
                    nullable = reader.ReadInt32();
                    item.CardId = nullable;
                    continue;
                case 11:
                    if (item == null) {
                        global::Entities.CraftItem created = new global::Entities.CraftItem();
                        ProtoReader.NoteObject(created, reader);
                        item = created;
                    }
                    long craftTimeSec = reader.ReadInt64();
                    item.CraftTimeSec = craftTimeSec;
                    continue;
                case 12:
                    if (item == null) {
                        global::Entities.CraftItem created = new global::Entities.CraftItem();
                        ProtoReader.NoteObject(created, reader);
                        item = created;
                    }
                    nullable = reader.ReadInt32();
                    item.DurationSec = nullable;
                    continue;
                case 13:
                    if (item == null) {
                        global::Entities.CraftItem created = new global::Entities.CraftItem();
                        ProtoReader.NoteObject(created, reader);
                        item = created;
                    }
                    int id = reader.ReadInt32();
                    item.Id = id;
                    continue;
                case 14:
                    if (item == null) {
                        global::Entities.CraftItem created = new global::Entities.CraftItem();
                        ProtoReader.NoteObject(created, reader);
                        item = created;
                    }
                    // ReadDouble consumes the eight Fixed64 bytes written for fields 14 and 15. A
                    // varint read here would put every later field out of alignment.
                    double param1 = reader.ReadDouble();
                    item.Param1 = param1;
                    continue;
                case 15:
                    if (item == null) {
                        global::Entities.CraftItem created = new global::Entities.CraftItem();
                        ProtoReader.NoteObject(created, reader);
                        item = created;
                    }
                    double param2 = reader.ReadDouble();
                    item.Param2 = param2;
                    continue;
                case 16:
                    if (item == null) {
                        global::Entities.CraftItem created = new global::Entities.CraftItem();
                        ProtoReader.NoteObject(created, reader);
                        item = created;
                    }
                    long resultIterationCount = reader.ReadInt64();
                    item.ResultIterationCount = resultIterationCount;
                    continue;
                case 17:
                    if (item == null) {
                        global::Entities.CraftItem created = new global::Entities.CraftItem();
                        ProtoReader.NoteObject(created, reader);
                        item = created;
                    }
                    int subcategoryId = reader.ReadInt32();
                    item.SubcategoryId = subcategoryId;
                    continue;
                case 18:
                    if (item == null) {
                        global::Entities.CraftItem created = new global::Entities.CraftItem();
                        ProtoReader.NoteObject(created, reader);
                        item = created;
                    }
                    int typeValue = reader.ReadInt32();
                    // Mirrors the switch in Write. A new CraftItemType member needs a case here
                    // and a case there; otherwise values of that member are rejected in both
                    // directions.
                    switch (typeValue) {
                        case (int)global::Entities.CraftItemType.None:
                            craftItemType = global::Entities.CraftItemType.None;
                            break;
                        case (int)global::Entities.CraftItemType.DarkMatter:
                            craftItemType = global::Entities.CraftItemType.DarkMatter;
                            break;
                        case (int)global::Entities.CraftItemType.Silver:
                            craftItemType = global::Entities.CraftItemType.Silver;
                            break;
                        case (int)global::Entities.CraftItemType.Alloys:
                            craftItemType = global::Entities.CraftItemType.Alloys;
                            break;
                        case (int)global::Entities.CraftItemType.Electronics:
                            craftItemType = global::Entities.CraftItemType.Electronics;
                            break;
                        case (int)global::Entities.CraftItemType.Helium:
                            craftItemType = global::Entities.CraftItemType.Helium;
                            break;
                        case (int)global::Entities.CraftItemType.Corundum:
                            craftItemType = global::Entities.CraftItemType.Corundum;
                            break;
                        case (int)global::Entities.CraftItemType.Selitry:
                            craftItemType = global::Entities.CraftItemType.Selitry;
                            break;
                        case (int)global::Entities.CraftItemType.Argentite:
                            craftItemType = global::Entities.CraftItemType.Argentite;
                            break;
                        case (int)global::Entities.CraftItemType.Thorianite:
                            craftItemType = global::Entities.CraftItemType.Thorianite;
                            break;
                        case (int)global::Entities.CraftItemType.Unobtainium:
                            craftItemType = global::Entities.CraftItemType.Unobtainium;
                            break;
                        case (int)global::Entities.CraftItemType.Card:
                            craftItemType = global::Entities.CraftItemType.Card;
                            break;
                        default:
                            reader.ThrowEnumException(typeof(global::Entities.CraftItemType), typeValue);
                            break;
                    }
                    item.Type = craftItemType;
                    continue;
            }
            // Any field number outside 10–18 creates the object if it does not exist yet, then the
            // field is skipped, so input from a newer layout still loads the fields that are
            // known.
            if (item == null) {
                global::Entities.CraftItem created = new global::Entities.CraftItem();
                ProtoReader.NoteObject(created, reader);
                item = created;
            }
            reader.SkipField();
        }
        // With an empty message, the loop never runs; this still returns a registered default
        // CraftItem instead of null.
        if (item == null) {
            global::Entities.CraftItem created = new global::Entities.CraftItem();
            ProtoReader.NoteObject(created, reader);
            item = created;
        }
        return item;
    }
    /// <summary>
    /// Writes all six fields, 19–24, with no conditions, because none of these properties is
    /// nullable. Every header in this block takes two bytes, since the field numbers are above 15.
    /// </summary>
    private static void Write(global::Entities.UserCraftItem userItem, ProtoWriter writer) {
        if (userItem.GetType() != typeof(global::Entities.UserCraftItem)) ThrowUnexpectedSubtype(typeof(global::Entities.UserCraftItem), userItem.GetType());
        System.DateTime constructionEndDate = userItem.ConstructionEndDate;
        // The String (length-delimited) wire type is needed because BclHelpers writes the date as
        // a nested message. The header is (19 << 3) | 2 = 154, which takes two varint bytes.
        ProtoWriter.WriteFieldHeader(19, global::ProtoBuf.WireType.String, writer);
        global::ProtoBuf.BclHelpers.WriteDateTime(constructionEndDate, writer);
        int craftItemId = userItem.CraftItemId;
        ProtoWriter.WriteFieldHeader(20, global::ProtoBuf.WireType.Variant, writer);
        ProtoWriter.WriteInt32(craftItemId, writer);
        int id = userItem.Id;
        ProtoWriter.WriteFieldHeader(21, global::ProtoBuf.WireType.Variant, writer);
        ProtoWriter.WriteInt32(id, writer);
        // This Quantity is a double written as Fixed64, unlike the long, varint Quantity of
        // CraftItemReceipt, so the two readers use different methods for what looks like the same
        // property.
        double quantity = userItem.Quantity;
        ProtoWriter.WriteFieldHeader(22, global::ProtoBuf.WireType.Fixed64, writer);
        ProtoWriter.WriteDouble(quantity, writer);
        long underConstructionQuantity = userItem.UnderConstructionQuantity;
        ProtoWriter.WriteFieldHeader(23, global::ProtoBuf.WireType.Variant, writer);
        ProtoWriter.WriteInt64(underConstructionQuantity, writer);
        int userId = userItem.UserId;
        ProtoWriter.WriteFieldHeader(24, global::ProtoBuf.WireType.Variant, writer);
        ProtoWriter.WriteInt32(userId, writer);
    }
    /// <summary>
    /// Fills the given UserCraftItem, or a new one when the argument is null, from fields 19–24 and
    /// returns it. Properties whose fields are missing keep whatever the instance already held.
    /// </summary>
    private static global::Entities.UserCraftItem Read(global::Entities.UserCraftItem userItem, ProtoReader reader) {
        for (int field; (field = reader.ReadFieldHeader()) > 0;) {
            switch (field) {
                case 19:
                    if (userItem == null) {
                        global::Entities.UserCraftItem created = new global::Entities.UserCraftItem();
                        ProtoReader.NoteObject(created, reader);
                        userItem = created;
                    }
                    // ReadDateTime reads the whole nested message written by WriteDateTime as one
                    // unit. The wire types on both sides must match, or the date cannot be
                    // decoded.
                    System.DateTime dateTime = global::ProtoBuf.BclHelpers.ReadDateTime(reader);
                    userItem.ConstructionEndDate = dateTime;
                    continue;
                case 20:
                    if (userItem == null) {
                        global::Entities.UserCraftItem created = new global::Entities.UserCraftItem();
                        ProtoReader.NoteObject(created, reader);
                        userItem = created;
                    }
                    int craftItemId = reader.ReadInt32();
                    userItem.CraftItemId = craftItemId;
                    continue;
                case 21:
                    if (userItem == null) {
                        global::Entities.UserCraftItem created = new global::Entities.UserCraftItem();
                        ProtoReader.NoteObject(created, reader);
                        userItem = created;
                    }
                    int id = reader.ReadInt32();
                    userItem.Id = id;
                    continue;
                case 22:
                    if (userItem == null) {
                        global::Entities.UserCraftItem created = new global::Entities.UserCraftItem();
                        ProtoReader.NoteObject(created, reader);
                        userItem = created;
                    }
                    // Reads the eight Fixed64 bytes written for field 22, matching WriteDouble on
                    // the writer side.
                    double quantity = reader.ReadDouble();
                    userItem.Quantity = quantity;
                    continue;
                case 23:
                    if (userItem == null) {
                        global::Entities.UserCraftItem created = new global::Entities.UserCraftItem();
                        ProtoReader.NoteObject(created, reader);
                        userItem = created;
                    }
                    long underConstructionQuantity = reader.ReadInt64();
                    userItem.UnderConstructionQuantity = underConstructionQuantity;
                    continue;
                case 24:
                    if (userItem == null) {
                        global::Entities.UserCraftItem created = new global::Entities.UserCraftItem();
                        ProtoReader.NoteObject(created, reader);
                        userItem = created;
                    }
                    int userId = reader.ReadInt32();
                    userItem.UserId = userId;
                    continue;
            }
            // For unknown field numbers, the object is created and the field skipped, so the loop
            // can move on to the next header.
            if (userItem == null) {
                global::Entities.UserCraftItem created = new global::Entities.UserCraftItem();
                ProtoReader.NoteObject(created, reader);
                userItem = created;
            }
            reader.SkipField();
        }
        // An empty message still yields a registered default UserCraftItem instead of null.
        if (userItem == null) {
            global::Entities.UserCraftItem created = new global::Entities.UserCraftItem();
            ProtoReader.NoteObject(created, reader);
            userItem = created;
        }
        return userItem;
    }
    /// <summary>
    /// Email is optional and is written as field 25 only when it is non-null. Id and UserId always
    /// follow, as fields 26 and 27.
    /// </summary>
    private static void Write(global::Entities.UserReferrals referrals, ProtoWriter writer) {
        if (referrals.GetType() != typeof(global::Entities.UserReferrals)) ThrowUnexpectedSubtype(typeof(global::Entities.UserReferrals), referrals.GetType());
        string email = referrals.Email;
        if (email != null) {
            ProtoWriter.WriteFieldHeader(25, global::ProtoBuf.WireType.String, writer);
            ProtoWriter.WriteString(email, writer);
        }
        int id = referrals.Id;
        ProtoWriter.WriteFieldHeader(26, global::ProtoBuf.WireType.Variant, writer);
        ProtoWriter.WriteInt32(id, writer);
        int userId = referrals.UserId;
        ProtoWriter.WriteFieldHeader(27, global::ProtoBuf.WireType.Variant, writer);
        ProtoWriter.WriteInt32(userId, writer);
    }
    /// <summary>
    /// Fills the given UserReferrals, or a new one when the argument is null, from fields 25–27,
    /// merging into any existing values, and returns it.
    /// </summary>
    private static global::Entities.UserReferrals Read(global::Entities.UserReferrals referrals, ProtoReader reader) {
        for (int field; (field = reader.ReadFieldHeader()) > 0;) {
            switch (field) {
                case 25:
                    if (referrals == null) {
                        global::Entities.UserReferrals created = new global::Entities.UserReferrals();
                        ProtoReader.NoteObject(created, reader);
                        referrals = created;
                    }
                    string email = reader.ReadString();
                    // The null check keeps an email already on a merged instance from being
                    // replaced by null.
                    if (email != null) referrals.Email = email;
                    continue;
                case 26:
                    if (referrals == null) {
                        global::Entities.UserReferrals created = new global::Entities.UserReferrals();
                        ProtoReader.NoteObject(created, reader);
                        referrals = created;
                    }
                    int id = reader.ReadInt32();
                    referrals.Id = id;
                    continue;
                case 27:
                    if (referrals == null) {
                        global::Entities.UserReferrals created = new global::Entities.UserReferrals();
                        ProtoReader.NoteObject(created, reader);
                        referrals = created;
                    }
                    int userId = reader.ReadInt32();
                    referrals.UserId = userId;
                    continue;
            }
            // Field numbers outside 25–27 still create the object before being skipped, so a
            // message with only unknown fields returns an instance.
            if (referrals == null) {
                global::Entities.UserReferrals created = new global::Entities.UserReferrals();
                ProtoReader.NoteObject(created, reader);
                referrals = created;
            }
            reader.SkipField();
        }
        // When the message contains no fields, the caller still receives a registered default
        // UserReferrals instead of null.
        if (referrals == null) {
            global::Entities.UserReferrals created = new global::Entities.UserReferrals();
            ProtoReader.NoteObject(created, reader);
            referrals = created;
        }
        return referrals;
    }
}
