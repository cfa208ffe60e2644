/*
 * Serializes and deserializes the program's data types with protobuf-net through integer keys
 * instead of reflection. GetKeyImpl turns a Type into its key through knownTypes, and Serialize
 * and Deserialize switch on that same key to a typed Write or Read overload. The numbering in both
 * switches therefore has to match knownTypes case by case: a key that points at another type fails
 * at the cast or reads the wrong fields. Each Write emits a field header and then the value, and
 * wraps nested messages between StartSubItem and EndSubItem. Each Read loops over field headers,
 * merges them into the object it is given and skips unknown fields.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using System.Collections.Generic;

public sealed partial class ProtobufTypeModel : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Maps a type to its key in knownTypes, or -1 when the model does not know it.
    /// </summary>
    protected override int GetKeyImpl(System.Type type)
    {
        // TryGetValue leaves key at 0 on a miss, which is a real key (Subcategory), so the ternary
        // is what turns a miss into -1.
        int key;
        // A negative key tells the base TypeModel that this model does not handle the type, so
        // Serialize and Deserialize are never called with it.
        return knownTypes.TryGetValue(type, out key) ? key : -1;
    }

    /// <summary>
    /// Writes value with the Write method of the type that knownTypes gives the key.
    /// </summary>
    protected override void Serialize(int key, object value, ProtoWriter dest)
    {
        // A key outside 0 to 86 matches no case and returns without writing anything. A value
        // whose type does not match its key's cast throws at the cast, before any byte is written.
        // For example, key 29 with a UserPoll goes to Write(UserPoll), and key 29 with a
        // UserReferrals throws.
        switch (key)
        {
            case 0: Write((Entities.Subcategory)value, dest); return;
            case 1: Write((Entities.CraftItemReceipt)value, dest); return;
            case 2: Write((Entities.CraftItem)value, dest); return;
            case 3: Write((Entities.UserCraftItem)value, dest); return;
            case 4: Write((Entities.UserReferrals)value, dest); return;
            case 5: Write((Entities.UserGuideProgress)value, dest); return;
            case 6: Write((Entities.UserHelp)value, dest); return;
            case 7: Write((Entities.Alliance)value, dest); return;
            case 8: Write((Entities.Bonus)value, dest); return;
            case 9: Write((Entities.Card)value, dest); return;
            case 10: Write((Entities.Fleet)value, dest); return;
            case 11: Write((Entities.PackageItem)value, dest); return;
            case 12: Write((Entities.Package)value, dest); return;
            case 13: Write((Entities.LogEntry)value, dest); return;
            case 14: Write((Entities.Poll)value, dest); return;
            case 15: Write((Entities.ShipTacticsPosition)value, dest); return;
            case 16: Write((Entities.Galaxy)value, dest); return;
            case 17: Write((Entities.Mail)value, dest); return;
            case 18: Write((Entities.Module)value, dest); return;
            case 19: Write((Entities.ModuleComponents)value, dest); return;
            case 20: Write((Entities.Ship)value, dest); return;
            case 21: Write((Entities.ShipComponents)value, dest); return;
            case 22: Write((Entities.ShopItem)value, dest); return;
            case 23: Write((Entities.Star)value, dest); return;
            case 24: Write((Entities.Technology)value, dest); return;
            case 25: Write((Entities.UserPackagePurchase)value, dest); return;
            case 26: Write((Entities.UserBonus)value, dest); return;
            case 27: Write((Entities.UserCard)value, dest); return;
            case 28: Write((Entities.UserResearchedTechnology)value, dest); return;
            case 29: Write((Entities.UserPoll)value, dest); return;
            case 30: Write((Entities.EntityHelper)value, dest); return;
            case 31: Write((Entities.AllianceType)value, dest); return;
            case 32: Write((Entities.ArmamentType)value, dest); return;
            case 33: Write((Entities.ArmourType)value, dest); return;
            case 34: Write((Entities.BonusType)value, dest); return;
            case 35: Write((Entities.BanType)value, dest); return;
            case 36: Write((Entities.CategoryType)value, dest); return;
            case 37: Write((Entities.CraftItemType)value, dest); return;
            case 38: Write((Entities.GuideType)value, dest); return;
            case 39: Write((Entities.Langs)value, dest); return;
            case 40: Write((Entities.LogActionType)value, dest); return;
            case 41: Write((Entities.MailSubjectType)value, dest); return;
            case 42: Write((Entities.PackageType)value, dest); return;
            case 43: Write((Entities.CardType)value, dest); return;
            case 44: Write((Entities.GalaxyType)value, dest); return;
            case 45: Write((Entities.MailSenderType)value, dest); return;
            case 46: Write((Entities.MailType)value, dest); return;
            case 47: Write((Entities.ModuleRotation)value, dest); return;
            case 48: Write((Entities.ModuleType)value, dest); return;
            case 49: Write((Entities.Platform)value, dest); return;
            case 50: Write((Entities.PollType)value, dest); return;
            case 51: Write((Entities.ResourceType)value, dest); return;
            case 52: Write((Entities.ResourceWealthType)value, dest); return;
            case 53: Write((Entities.FleetType)value, dest); return;
            case 54: Write((Entities.ShipType)value, dest); return;
            case 55: Write((Entities.StarType)value, dest); return;
            case 56: Write((Entities.TechnologyType)value, dest); return;
            case 57: Write((Entities.UserRole)value, dest); return;
            case 58: Write((Entities.HasValueForSerializationAttribute)value, dest); return;
            case 59: Write((Entities.IHasId)value, dest); return;
            case 60: Write((Entities.User)value, dest); return;
            case 61: Write((Entities.EnumDescriptionAttribute)value, dest); return;
            case 62: Write((Entities.RequestResults.AllianceStatResult)value, dest); return;
            case 63: Write((Entities.RequestResults.ConnectAndGetSessionResult)value, dest); return;
            case 64: Write((Entities.RequestResults.HonoursItemResult)value, dest); return;
            case 65: Write((Entities.RequestResults.UserInfoResult)value, dest); return;
            case 66: Write((Entities.Entities.UserToken)value, dest); return;
            case 67: Write((Chat.ChatMessage)value, dest); return;
            case 68: Write((Chat.ChatOp)value, dest); return;
            case 69: Write((Chat.ChatEv)value, dest); return;
            case 70: Write((Chat.ChatOperations)value, dest); return;
            case 71: Write((Chat.ChatEvents)value, dest); return;
            case 72: Write((Chat.ChatUser)value, dest); return;
            case 73: Write((Chat.Group)value, dest); return;
            case 74: Write((Chat.Invite)value, dest); return;
            case 75: Write((Chat.RoomType)value, dest); return;
            case 76: Write((SharedLib.RealtimeShipInFleet)value, dest); return;
            case 77: Write((SharedLib.RealtimeUserFleet)value, dest); return;
            case 78: Write((OpenTK.SVector2)value, dest); return;
            case 79: Write((OpenTK.SVector3)value, dest); return;
            case 80: Write((OpenTK.SQuaternion)value, dest); return;
            case 81: Write((SharedLib.BattleOutputParams)value, dest); return;
            case 82: Write((SharedLib.Loot)value, dest); return;
            case 83: Write((SharedLib.RealtimeModule)value, dest); return;
            // Keys 84 to 86 are dictionary entries. Their Write overloads are at the end of this
            // class and write Key as field 1 and Value as field 2.
            case 84: Write((System.Collections.Generic.KeyValuePair<int, bool>)value, dest); return;
            case 85: Write((System.Collections.Generic.KeyValuePair<int, long>)value, dest); return;
            case 86: Write((System.Collections.Generic.KeyValuePair<int, SharedLib.Loot>)value, dest); return;
        }
    }

    /// <summary>
    /// Reads with the Read method of the type that knownTypes gives the key. Value types go
    /// through their _NN helper, which unboxes value or starts from the type's default.
    /// </summary>
    protected override object Deserialize(int key, object value, ProtoReader source)
    {
        // For keys 0 to 30 and the other direct Read calls, value may be null because the cast of
        // null to a class succeeds. Each Read then has no object to merge into and, as in the
        // RealtimeModule overload below, builds one itself.
        switch (key)
        {
            case 0: return Read((Entities.Subcategory)value, source);
            case 1: return Read((Entities.CraftItemReceipt)value, source);
            case 2: return Read((Entities.CraftItem)value, source);
            case 3: return Read((Entities.UserCraftItem)value, source);
            case 4: return Read((Entities.UserReferrals)value, source);
            case 5: return Read((Entities.UserGuideProgress)value, source);
            case 6: return Read((Entities.UserHelp)value, source);
            case 7: return Read((Entities.Alliance)value, source);
            case 8: return Read((Entities.Bonus)value, source);
            case 9: return Read((Entities.Card)value, source);
            case 10: return Read((Entities.Fleet)value, source);
            case 11: return Read((Entities.PackageItem)value, source);
            case 12: return Read((Entities.Package)value, source);
            case 13: return Read((Entities.LogEntry)value, source);
            case 14: return Read((Entities.Poll)value, source);
            case 15: return Read((Entities.ShipTacticsPosition)value, source);
            case 16: return Read((Entities.Galaxy)value, source);
            case 17: return Read((Entities.Mail)value, source);
            case 18: return Read((Entities.Module)value, source);
            case 19: return Read((Entities.ModuleComponents)value, source);
            case 20: return Read((Entities.Ship)value, source);
            case 21: return Read((Entities.ShipComponents)value, source);
            case 22: return Read((Entities.ShopItem)value, source);
            case 23: return Read((Entities.Star)value, source);
            case 24: return Read((Entities.Technology)value, source);
            case 25: return Read((Entities.UserPackagePurchase)value, source);
            case 26: return Read((Entities.UserBonus)value, source);
            case 27: return Read((Entities.UserCard)value, source);
            case 28: return Read((Entities.UserResearchedTechnology)value, source);
            case 29: return Read((Entities.UserPoll)value, source);
            case 30: return Read((Entities.EntityHelper)value, source);
            // The keys routed to a _NN helper (31 to 57, 68 to 71, 73, 75, 78 to 80 and 84 to 86)
            // do not cast value inline. Unboxing a null object to a value type throws, so the
            // helper first checks value for null.
            case 31: return _31(value, source);
            case 32: return _32(value, source);
            case 33: return _33(value, source);
            case 34: return _34(value, source);
            case 35: return _35(value, source);
            case 36: return _36(value, source);
            case 37: return _37(value, source);
            case 38: return _38(value, source);
            case 39: return _39(value, source);
            case 40: return _40(value, source);
            case 41: return _41(value, source);
            case 42: return _42(value, source);
            case 43: return _43(value, source);
            case 44: return _44(value, source);
            case 45: return _45(value, source);
            case 46: return _46(value, source);
            case 47: return _47(value, source);
            case 48: return _48(value, source);
            case 49: return _49(value, source);
            case 50: return _50(value, source);
            case 51: return _51(value, source);
            case 52: return _52(value, source);
            case 53: return _53(value, source);
            case 54: return _54(value, source);
            case 55: return _55(value, source);
            case 56: return _56(value, source);
            case 57: return _57(value, source);
            case 58: return Read((Entities.HasValueForSerializationAttribute)value, source);
            case 59: return Read((Entities.IHasId)value, source);
            case 60: return Read((Entities.User)value, source);
            case 61: return Read((Entities.EnumDescriptionAttribute)value, source);
            case 62: return Read((Entities.RequestResults.AllianceStatResult)value, source);
            case 63: return Read((Entities.RequestResults.ConnectAndGetSessionResult)value, source);
            case 64: return Read((Entities.RequestResults.HonoursItemResult)value, source);
            case 65: return Read((Entities.RequestResults.UserInfoResult)value, source);
            case 66: return Read((Entities.Entities.UserToken)value, source);
            case 67: return Read((Chat.ChatMessage)value, source);
            case 68: return _68(value, source);
            case 69: return _69(value, source);
            case 70: return _70(value, source);
            case 71: return _71(value, source);
            case 72: return Read((Chat.ChatUser)value, source);
            case 73: return _73(value, source);
            case 74: return Read((Chat.Invite)value, source);
            case 75: return _75(value, source);
            case 76: return Read((SharedLib.RealtimeShipInFleet)value, source);
            case 77: return Read((SharedLib.RealtimeUserFleet)value, source);
            case 78: return _78(value, source);
            case 79: return _79(value, source);
            case 80: return _80(value, source);
            case 81: return Read((SharedLib.BattleOutputParams)value, source);
            case 82: return Read((SharedLib.Loot)value, source);
            case 83: return Read((SharedLib.RealtimeModule)value, source);
            case 84: return _84(value, source);
            case 85: return _85(value, source);
            case 86: return _86(value, source);
        }
        // Reached only for a key that no case handles, so the caller gets null rather than an
        // object.
        return null;
    }

    /// <summary>
    /// Helper for key 31 and the pattern that the other _NN helpers follow for their own types. The
    /// result is boxed back to object because Deserialize returns object.
    /// </summary>
    internal static object _31(object value, ProtoReader reader)
    {
        // A non-null value is unboxed so that Read can merge the incoming fields into it.
        if ((value != null)) 
        {
            return (object)Read((Entities.AllianceType)value, reader);
        }
        else
        {
            // With no value to merge into, Read starts from default(AllianceType), the enum's zero
            // value.
            return (object)Read(default(Entities.AllianceType), reader);
        }
    }

    /// <summary>
    /// Writes fields 432 to 440 in name order. Scalars are always written; ShootShip is left out
    /// when null.
    /// </summary>
    private static void Write(SharedLib.RealtimeModule obj, ProtoWriter dest)
    {
        // An exact type match is required. A subclass instance would lose any fields that this
        // method does not know, so it is rejected before anything is written.
        if (obj.GetType() != typeof(SharedLib.RealtimeModule)) ThrowUnexpectedSubtype(typeof(SharedLib.RealtimeModule), obj.GetType());
        // Doubles are written as Fixed64, which is always 8 bytes. Read's cases 432, 433, 437 and
        // 440 read them back with ReadDouble.
        ProtoWriter.WriteFieldHeader(432, WireType.Fixed64, dest);
        ProtoWriter.WriteDouble(obj.Damage, dest);
        ProtoWriter.WriteFieldHeader(433, WireType.Fixed64, dest);
        ProtoWriter.WriteDouble(obj.HitPoints, dest);
        ProtoWriter.WriteFieldHeader(434, WireType.Variant, dest);
        // A Variant holds ModuleId. A negative int still round-trips, but as a 10-byte varint.
        ProtoWriter.WriteInt32(obj.ModuleId, dest);
        // The enum is copied to a local so that the range check and the write use the same value.
        Entities.ModuleType moduleType = obj.ModuleType;
        ProtoWriter.WriteFieldHeader(435, WireType.Variant, dest);
        // ModuleType members are 0 to 29; any other value throws, as in Read's case 435.
        if ((int)moduleType >= 0 && (int)moduleType <= 29) ProtoWriter.WriteInt32((int)moduleType, dest);
        else ProtoWriter.ThrowEnumException(dest, moduleType);
        // Position has no null check, so it is always written as a nested message. Unlike
        // ShootShip below, null is passed as the instance to StartSubItem.
        ProtoWriter.WriteFieldHeader(436, WireType.String, dest);
        SubItemToken positionToken = ProtoWriter.StartSubItem(null, dest);
        Write(obj.Position, dest);
        ProtoWriter.EndSubItem(positionToken, dest);
        ProtoWriter.WriteFieldHeader(437, WireType.Fixed64, dest);
        ProtoWriter.WriteDouble(obj.Quantity, dest);
        // Read's case 438 accepts only the numbers 0, 90, 180 and 270. Each Deg member written
        // here must have one of those values, or a written module cannot be read back.
        Entities.ModuleRotation rotation = obj.Rotation;
        ProtoWriter.WriteFieldHeader(438, WireType.Variant, dest);
        switch (rotation)
        {
            case Entities.ModuleRotation.Deg0:
            case Entities.ModuleRotation.Deg90:
            case Entities.ModuleRotation.Deg180:
            case Entities.ModuleRotation.Deg270:
                ProtoWriter.WriteInt32((int)rotation, dest);
                break;
            // Any other rotation, such as an int cast to the enum, throws instead of writing an
            // unreadable number.
            default:
                ProtoWriter.ThrowEnumException(dest, rotation);
                break;
        }
        // A null ShootShip writes no field 439 at all. Reading such a message leaves ShootShip as
        // it was, null for a freshly created module.
        if (obj.ShootShip != null)
        {
            ProtoWriter.WriteFieldHeader(439, WireType.String, dest);
            SubItemToken shootShipToken = ProtoWriter.StartSubItem(obj.ShootShip, dest);
            Write(obj.ShootShip, dest);
            ProtoWriter.EndSubItem(shootShipToken, dest);
        }
        // Field 440 comes after the optional 439, so the field numbers stay in ascending order
        // whether or not ShootShip is present.
        ProtoWriter.WriteFieldHeader(440, WireType.Fixed64, dest);
        ProtoWriter.WriteDouble(obj.TotalDamage, dest);
    }

    /// <summary>
    /// Merges fields 432 to 440 into obj, or into a new RealtimeModule created on the first field
    /// (or for an empty message). Unknown fields are skipped.
    /// </summary>
    private static SharedLib.RealtimeModule Read(SharedLib.RealtimeModule obj, ProtoReader source)
    {
        int field;
        // ReadFieldHeader returns 0 at the end of the message or sub-item, which ends the loop.
        while ((field = source.ReadFieldHeader()) > 0)
        {
            // The module is created only once the first field arrives. A caller-supplied obj is
            // kept, so fields merge over its current values.
            if (obj == null)
            {
                obj = new SharedLib.RealtimeModule();
                // Registers the new module with the reader before its nested fields are read, so
                // that the reader knows the object under construction.
                ProtoReader.NoteObject(obj, source);
            }
            switch (field)
            {
                case 432:
                    obj.Damage = source.ReadDouble();
                    break;
                case 433:
                    obj.HitPoints = source.ReadDouble();
                    break;
                case 434:
                    obj.ModuleId = source.ReadInt32();
                    break;
                case 435:
                    // The field is read into an int first so that it can be range-checked before
                    // the cast. For example, 30 throws, while 29 is stored.
                    int moduleTypeNumber = source.ReadInt32();
                    if (moduleTypeNumber < 0 || moduleTypeNumber > 29) source.ThrowEnumException(typeof(Entities.ModuleType), moduleTypeNumber);
                    obj.ModuleType = (Entities.ModuleType)moduleTypeNumber;
                    break;
                case 436:
                    // Position is passed in and assigned back, so the nested fields merge into the
                    // current Position. That matters when Position is a struct, whose copy must be
                    // stored again.
                    SubItemToken positionToken = ProtoReader.StartSubItem(source);
                    obj.Position = Read(obj.Position, source);
                    ProtoReader.EndSubItem(positionToken, source);
                    break;
                case 437:
                    obj.Quantity = source.ReadDouble();
                    break;
                case 438:
                    // The rotation field holds the degree number itself, such as 90 for Deg90, not
                    // a member's index.
                    int rotationNumber = source.ReadInt32();
                    if (rotationNumber != 0 && rotationNumber != 90 && rotationNumber != 180 && rotationNumber != 270) source.ThrowEnumException(typeof(Entities.ModuleRotation), rotationNumber);
                    obj.Rotation = (Entities.ModuleRotation)rotationNumber;
                    break;
                case 439:
                    SubItemToken shootShipToken = ProtoReader.StartSubItem(source);
                    // The current ShootShip is passed in, so a repeated field 439 merges into the
                    // object already read.
                    Entities.ShipTacticsPosition shootShip = Read(obj.ShootShip, source);
                    ProtoReader.EndSubItem(shootShipToken, source);
                    // Only a non-null result replaces ShootShip, so a null result keeps the
                    // previous value.
                    if (shootShip != null) obj.ShootShip = shootShip;
                    break;
                case 440:
                    obj.TotalDamage = source.ReadDouble();
                    break;
                default:
                    // Unknown field numbers are skipped, so data that carries fields this model
                    // does not know still reads.
                    source.SkipField();
                    break;
            }
        }
        // An empty message leaves the loop without creating anything. This step makes sure the
        // caller still gets a module with default values, never null.
        if (obj == null)
        {
            obj = new SharedLib.RealtimeModule();
            ProtoReader.NoteObject(obj, source);
        }
        return obj;
    }

    /// <summary>
    /// A dictionary entry as protobuf-net writes a KeyValuePair: Key as field 1, Value as field 2,
    /// both always written.
    /// </summary>
    private static void Write(KeyValuePair<int, bool> pair, ProtoWriter dest)
    {
        // Both fields are always written, even at zero or false. For example, (7, true) writes
        // field 1 = 7 and field 2 = 1.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(pair.Key, dest);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteBoolean(pair.Value, dest);
    }

    /// <summary>
    /// Starts from the given pair, so a field missing from the entry keeps its value there.
    /// </summary>
    private static KeyValuePair<int, bool> Read(KeyValuePair<int, bool> pair, ProtoReader source)
    {
        // Starting from the passed pair means an entry without field 1 keeps pair.Key. For
        // example, reading only field 2 = 1 into (5, false) gives (5, true).
        int key = pair.Key;
        bool value = pair.Value;
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            if (field == 1) key = source.ReadInt32();
            else if (field == 2) value = source.ReadBoolean();
            else source.SkipField();
        }
        // A KeyValuePair cannot be changed after it is built, so the result is a new pair made
        // from the two locals.
        return new KeyValuePair<int, bool>(key, value);
    }

    /// <summary>
    /// The same layout as the bool pair, but Value is written as a 64-bit varint, so longs above
    /// int.MaxValue keep all their bits.
    /// </summary>
    private static void Write(KeyValuePair<int, long> pair, ProtoWriter dest)
    {
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(pair.Key, dest);
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
        ProtoWriter.WriteInt64(pair.Value, dest);
    }

    /// <summary>
    /// The same merge rule as the bool pair: a missing field keeps the value from the given pair.
    /// </summary>
    private static KeyValuePair<int, long> Read(KeyValuePair<int, long> pair, ProtoReader source)
    {
        int key = pair.Key;
        long value = pair.Value;
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            // Field 2 is read with ReadInt64, matching the WriteInt64 in the Write overload above.
            if (field == 1) key = source.ReadInt32();
            else if (field == 2) value = source.ReadInt64();
            else source.SkipField();
        }
        return new KeyValuePair<int, long>(key, value);
    }

    /// <summary>
    /// The Loot value is a nested message under field 2 and is left out when null.
    /// </summary>
    private static void Write(KeyValuePair<int, SharedLib.Loot> pair, ProtoWriter dest)
    {
        // The key is written even when Value is null. Such an entry reads back as (key,
        // pair.Value), which is null for a default pair.
        ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
        ProtoWriter.WriteInt32(pair.Key, dest);
        if (pair.Value != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
            // The Loot instance is passed to StartSubItem, as for ShootShip, and the nested fields
            // are written in between.
            SubItemToken token = ProtoWriter.StartSubItem(pair.Value, dest);
            Write(pair.Value, dest);
            ProtoWriter.EndSubItem(token, dest);
        }
    }

    /// <summary>
    /// When field 2 is missing, the pair keeps the Loot of the given pair. When it is present, the
    /// field merges into that Loot rather than replacing it.
    /// </summary>
    private static KeyValuePair<int, SharedLib.Loot> Read(KeyValuePair<int, SharedLib.Loot> pair, ProtoReader source)
    {
        int key = pair.Key;
        SharedLib.Loot value = pair.Value;
        int field;
        while ((field = source.ReadFieldHeader()) > 0)
        {
            if (field == 1) key = source.ReadInt32();
            else if (field == 2)
            {
                SubItemToken token = ProtoReader.StartSubItem(source);
                // The existing value is passed to Loot's Read, so repeated field-2 entries merge
                // into one Loot.
                value = Read(value, source);
                ProtoReader.EndSubItem(token, source);
            }
            else source.SkipField();
        }
        // The key and the possibly merged Loot are combined into a new pair, since KeyValuePair
        // has no setters.
        return new KeyValuePair<int, SharedLib.Loot>(key, value);
    }
}
