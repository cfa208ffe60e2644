/*
 * Keeps a fixed table that gives each serializable type an integer key, and supplies object-typed
 * entry points that forward to typed Read overloads. The static constructor fills knownTypes once,
 * before any instance or static member of the class is used, so the table is complete before any
 * lookup. Each wrapper named _N handles the type stored under key N in that table; for example,
 * _32 handles Entities.ArmamentType. A wrapper takes the current value as object and casts it to
 * its type, or uses the type's default when the value is null. It passes that value with the
 * ProtoReader to the matching Read overload and returns the result as object.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using Entities;
using Entities.RequestResults;
using System.Collections.Generic;
using SharedLib;
using OpenTK;
using Entities.Entities;
public sealed partial class ProtobufTypeModel : ProtoBuf.Meta.TypeModel
{
    /// <summary>
    /// Needs no setup of its own, because the type table is static and shared by every instance.
    /// </summary>
    public ProtobufTypeModel()
    {
    }
    /// <summary>
    /// Runs once, before the class is first used. If it throws, for example on a duplicate type in
    /// Add, every later use of the class fails with a TypeInitializationException.
    /// </summary>
    static ProtobufTypeModel()
    {
        // The capacity of 87 matches the entries added below, keys 0 to 86, so filling the table
        // never resizes it, and extra entries would still fit as the dictionary grows. Add throws
        // ArgumentException for a type added twice, so each type appears only once, but nothing
        // here stops two types from sharing one number.
        knownTypes = new System.Collections.Generic.Dictionary<System.Type, int>(87);
        // Keys run without gaps from 0. Each wrapper's suffix equals the number its type gets
        // here: ArmamentType is 32 and is read by _32. A renumbered entry therefore no longer
        // matches its wrapper's name.
        knownTypes.Add(typeof(Entities.Subcategory),0);
        knownTypes.Add(typeof(Entities.CraftItemReceipt),1);
        knownTypes.Add(typeof(Entities.CraftItem),2);
        knownTypes.Add(typeof(Entities.UserCraftItem),3);
        knownTypes.Add(typeof(Entities.UserReferrals),4);
        knownTypes.Add(typeof(Entities.UserGuideProgress),5);
        knownTypes.Add(typeof(Entities.UserHelp),6);
        knownTypes.Add(typeof(Entities.Alliance),7);
        knownTypes.Add(typeof(Entities.Bonus),8);
        knownTypes.Add(typeof(Entities.Card),9);
        knownTypes.Add(typeof(Entities.Fleet),10);
        knownTypes.Add(typeof(Entities.PackageItem),11);
        knownTypes.Add(typeof(Entities.Package),12);
        knownTypes.Add(typeof(Entities.LogEntry),13);
        knownTypes.Add(typeof(Entities.Poll),14);
        knownTypes.Add(typeof(Entities.ShipTacticsPosition),15);
        knownTypes.Add(typeof(Entities.Galaxy),16);
        knownTypes.Add(typeof(Entities.Mail),17);
        knownTypes.Add(typeof(Entities.Module),18);
        knownTypes.Add(typeof(Entities.ModuleComponents),19);
        knownTypes.Add(typeof(Entities.Ship),20);
        knownTypes.Add(typeof(Entities.ShipComponents),21);
        knownTypes.Add(typeof(Entities.ShopItem),22);
        knownTypes.Add(typeof(Entities.Star),23);
        knownTypes.Add(typeof(Entities.Technology),24);
        knownTypes.Add(typeof(Entities.UserPackagePurchase),25);
        knownTypes.Add(typeof(Entities.UserBonus),26);
        knownTypes.Add(typeof(Entities.UserCard),27);
        knownTypes.Add(typeof(Entities.UserResearchedTechnology),28);
        knownTypes.Add(typeof(Entities.UserPoll),29);
        knownTypes.Add(typeof(Entities.EntityHelper),30);
        knownTypes.Add(typeof(Entities.AllianceType),31);
        // The entries from ArmamentType at 32 through UserRole at 57 each have a wrapper below,
        // _32 through _57, named after their key.
        knownTypes.Add(typeof(Entities.ArmamentType),32);
        knownTypes.Add(typeof(Entities.ArmourType),33);
        knownTypes.Add(typeof(Entities.BonusType),34);
        knownTypes.Add(typeof(Entities.BanType),35);
        knownTypes.Add(typeof(Entities.CategoryType),36);
        knownTypes.Add(typeof(Entities.CraftItemType),37);
        knownTypes.Add(typeof(Entities.GuideType),38);
        knownTypes.Add(typeof(Entities.Langs),39);
        knownTypes.Add(typeof(Entities.LogActionType),40);
        knownTypes.Add(typeof(Entities.MailSubjectType),41);
        knownTypes.Add(typeof(Entities.PackageType),42);
        knownTypes.Add(typeof(Entities.CardType),43);
        knownTypes.Add(typeof(Entities.GalaxyType),44);
        knownTypes.Add(typeof(Entities.MailSenderType),45);
        knownTypes.Add(typeof(Entities.MailType),46);
        knownTypes.Add(typeof(Entities.ModuleRotation),47);
        knownTypes.Add(typeof(Entities.ModuleType),48);
        knownTypes.Add(typeof(Entities.Platform),49);
        knownTypes.Add(typeof(Entities.PollType),50);
        knownTypes.Add(typeof(Entities.ResourceType),51);
        knownTypes.Add(typeof(Entities.ResourceWealthType),52);
        knownTypes.Add(typeof(Entities.FleetType),53);
        knownTypes.Add(typeof(Entities.ShipType),54);
        knownTypes.Add(typeof(Entities.StarType),55);
        knownTypes.Add(typeof(Entities.TechnologyType),56);
        knownTypes.Add(typeof(Entities.UserRole),57);
        knownTypes.Add(typeof(Entities.HasValueForSerializationAttribute),58);
        knownTypes.Add(typeof(Entities.IHasId),59);
        knownTypes.Add(typeof(Entities.User),60);
        knownTypes.Add(typeof(Entities.EnumDescriptionAttribute),61);
        // The numbering continues across namespaces, so types from RequestResults,
        // Entities.Entities, Chat, SharedLib and OpenTK all share the one key space.
        knownTypes.Add(typeof(Entities.RequestResults.AllianceStatResult),62);
        knownTypes.Add(typeof(Entities.RequestResults.ConnectAndGetSessionResult),63);
        knownTypes.Add(typeof(Entities.RequestResults.HonoursItemResult),64);
        knownTypes.Add(typeof(Entities.RequestResults.UserInfoResult),65);
        knownTypes.Add(typeof(Entities.Entities.UserToken),66);
        // The Chat types take keys 67 to 75. Of these, ChatOp, ChatEv, ChatOperations, ChatEvents,
        // Group and RoomType have wrappers in this class.
        knownTypes.Add(typeof(Chat.ChatMessage),67);
        knownTypes.Add(typeof(Chat.ChatOp),68);
        knownTypes.Add(typeof(Chat.ChatEv),69);
        knownTypes.Add(typeof(Chat.ChatOperations),70);
        knownTypes.Add(typeof(Chat.ChatEvents),71);
        knownTypes.Add(typeof(Chat.ChatUser),72);
        knownTypes.Add(typeof(Chat.Group),73);
        knownTypes.Add(typeof(Chat.Invite),74);
        knownTypes.Add(typeof(Chat.RoomType),75);
        knownTypes.Add(typeof(SharedLib.RealtimeShipInFleet),76);
        knownTypes.Add(typeof(SharedLib.RealtimeUserFleet),77);
        // The OpenTK vector and quaternion types at keys 78 to 80 are read through _78, _79 and
        // _80.
        knownTypes.Add(typeof(OpenTK.SVector2),78);
        knownTypes.Add(typeof(OpenTK.SVector3),79);
        knownTypes.Add(typeof(OpenTK.SQuaternion),80);
        knownTypes.Add(typeof(SharedLib.BattleOutputParams),81);
        knownTypes.Add(typeof(SharedLib.Loot),82);
        knownTypes.Add(typeof(SharedLib.RealtimeModule),83);
        // Each closed KeyValuePair type is its own entry, so KeyValuePair<int, bool> and
        // KeyValuePair<int, long> get the distinct keys 84 and 85. A lookup with any other type
        // arguments finds neither of them.
        knownTypes.Add(typeof(System.Collections.Generic.KeyValuePair<int, bool>),84);
        knownTypes.Add(typeof(System.Collections.Generic.KeyValuePair<int, long>),85);
        knownTypes.Add(typeof(System.Collections.Generic.KeyValuePair<int, SharedLib.Loot>),86);
    }

    /// <summary>
    /// Object-typed entry for key 32. A non-null value is cast to ArmamentType before the call, so
    /// a value of an unrelated type throws InvalidCastException before Read is reached.
    /// </summary>
    internal static object _32(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((Entities.ArmamentType)value, reader);
        }
        else
        {
            // With no value, default(ArmamentType) is passed, so the Read overload starts from the
            // type's default.
            return (object)Read(default(Entities.ArmamentType), reader);
        }
    }

    /// <summary>
    /// Entry for key 33. It casts to ArmourType when a value is supplied and otherwise falls back
    /// to its default.
    /// </summary>
    internal static object _33(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((Entities.ArmourType)value, reader);
        }
        else
        {
            return (object)Read(default(Entities.ArmourType), reader);
        }
    }

    /// <summary>
    /// Entry for key 34. It reads a BonusType in the same way, so the boxed result replaces the
    /// object passed in.
    /// </summary>
    internal static object _34(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((Entities.BonusType)value, reader);
        }
        else
        {
            return (object)Read(default(Entities.BonusType), reader);
        }
    }

    /// <summary>
    /// Entry for key 35, BanType. A null value means the typed Read receives default(BanType).
    /// </summary>
    internal static object _35(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((Entities.BanType)value, reader);
        }
        else
        {
            return (object)Read(default(Entities.BanType), reader);
        }
    }

    /// <summary>
    /// Entry for key 36. It forwards a CategoryType, cast or defaulted, to Read.
    /// </summary>
    internal static object _36(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((Entities.CategoryType)value, reader);
        }
        else
        {
            return (object)Read(default(Entities.CategoryType), reader);
        }
    }

    /// <summary>
    /// Entry for key 37, CraftItemType. It follows the same cast-or-default rule.
    /// </summary>
    internal static object _37(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((Entities.CraftItemType)value, reader);
        }
        else
        {
            return (object)Read(default(Entities.CraftItemType), reader);
        }
    }

    /// <summary>
    /// Entry for key 38, GuideType.
    /// </summary>
    internal static object _38(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((Entities.GuideType)value, reader);
        }
        else
        {
            return (object)Read(default(Entities.GuideType), reader);
        }
    }

    /// <summary>
    /// Entry for key 39. It forwards Langs to its Read overload.
    /// </summary>
    internal static object _39(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((Entities.Langs)value, reader);
        }
        else
        {
            return (object)Read(default(Entities.Langs), reader);
        }
    }

    /// <summary>
    /// Entry for key 40, LogActionType.
    /// </summary>
    internal static object _40(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((Entities.LogActionType)value, reader);
        }
        else
        {
            return (object)Read(default(Entities.LogActionType), reader);
        }
    }

    /// <summary>
    /// Entry for key 41, MailSubjectType.
    /// </summary>
    internal static object _41(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((Entities.MailSubjectType)value, reader);
        }
        else
        {
            return (object)Read(default(Entities.MailSubjectType), reader);
        }
    }

    /// <summary>
    /// Entry for key 42, PackageType.
    /// </summary>
    internal static object _42(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((Entities.PackageType)value, reader);
        }
        else
        {
            return (object)Read(default(Entities.PackageType), reader);
        }
    }

    /// <summary>
    /// Entry for key 43, CardType.
    /// </summary>
    internal static object _43(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((Entities.CardType)value, reader);
        }
        else
        {
            return (object)Read(default(Entities.CardType), reader);
        }
    }

    /// <summary>
    /// Entry for key 44, GalaxyType.
    /// </summary>
    internal static object _44(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((Entities.GalaxyType)value, reader);
        }
        else
        {
            return (object)Read(default(Entities.GalaxyType), reader);
        }
    }

    /// <summary>
    /// Entry for key 45, MailSenderType.
    /// </summary>
    internal static object _45(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((Entities.MailSenderType)value, reader);
        }
        else
        {
            return (object)Read(default(Entities.MailSenderType), reader);
        }
    }

    /// <summary>
    /// Entry for key 46, MailType.
    /// </summary>
    internal static object _46(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((Entities.MailType)value, reader);
        }
        else
        {
            return (object)Read(default(Entities.MailType), reader);
        }
    }

    /// <summary>
    /// Entry for key 47, ModuleRotation.
    /// </summary>
    internal static object _47(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((Entities.ModuleRotation)value, reader);
        }
        else
        {
            return (object)Read(default(Entities.ModuleRotation), reader);
        }
    }

    /// <summary>
    /// Entry for key 48, ModuleType.
    /// </summary>
    internal static object _48(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((Entities.ModuleType)value, reader);
        }
        else
        {
            return (object)Read(default(Entities.ModuleType), reader);
        }
    }

    /// <summary>
    /// Entry for key 49, Platform.
    /// </summary>
    internal static object _49(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((Entities.Platform)value, reader);
        }
        else
        {
            return (object)Read(default(Entities.Platform), reader);
        }
    }

    /// <summary>
    /// Entry for key 50, PollType.
    /// </summary>
    internal static object _50(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((Entities.PollType)value, reader);
        }
        else
        {
            return (object)Read(default(Entities.PollType), reader);
        }
    }

    /// <summary>
    /// Entry for key 51, ResourceType.
    /// </summary>
    internal static object _51(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((Entities.ResourceType)value, reader);
        }
        else
        {
            return (object)Read(default(Entities.ResourceType), reader);
        }
    }

    /// <summary>
    /// Entry for key 52, ResourceWealthType.
    /// </summary>
    internal static object _52(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((Entities.ResourceWealthType)value, reader);
        }
        else
        {
            return (object)Read(default(Entities.ResourceWealthType), reader);
        }
    }

    /// <summary>
    /// Entry for key 53, FleetType.
    /// </summary>
    internal static object _53(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((Entities.FleetType)value, reader);
        }
        else
        {
            return (object)Read(default(Entities.FleetType), reader);
        }
    }

    /// <summary>
    /// Entry for key 54, ShipType.
    /// </summary>
    internal static object _54(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((Entities.ShipType)value, reader);
        }
        else
        {
            return (object)Read(default(Entities.ShipType), reader);
        }
    }

    /// <summary>
    /// Entry for key 55, StarType.
    /// </summary>
    internal static object _55(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((Entities.StarType)value, reader);
        }
        else
        {
            return (object)Read(default(Entities.StarType), reader);
        }
    }

    /// <summary>
    /// Entry for key 56, TechnologyType.
    /// </summary>
    internal static object _56(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((Entities.TechnologyType)value, reader);
        }
        else
        {
            return (object)Read(default(Entities.TechnologyType), reader);
        }
    }

    /// <summary>
    /// Entry for key 57, UserRole. This is the last wrapper in the 32 to 57 run.
    /// </summary>
    internal static object _57(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((Entities.UserRole)value, reader);
        }
        else
        {
            return (object)Read(default(Entities.UserRole), reader);
        }
    }

    /// <summary>
    /// Entry for key 68, the first of the Chat wrappers. It forwards ChatOp.
    /// </summary>
    internal static object _68(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((Chat.ChatOp)value, reader);
        }
        else
        {
            return (object)Read(default(Chat.ChatOp), reader);
        }
    }

    /// <summary>
    /// Entry for key 69, ChatEv.
    /// </summary>
    internal static object _69(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((Chat.ChatEv)value, reader);
        }
        else
        {
            return (object)Read(default(Chat.ChatEv), reader);
        }
    }

    /// <summary>
    /// Entry for key 70, ChatOperations.
    /// </summary>
    internal static object _70(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((Chat.ChatOperations)value, reader);
        }
        else
        {
            return (object)Read(default(Chat.ChatOperations), reader);
        }
    }

    /// <summary>
    /// Entry for key 71, ChatEvents.
    /// </summary>
    internal static object _71(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((Chat.ChatEvents)value, reader);
        }
        else
        {
            return (object)Read(default(Chat.ChatEvents), reader);
        }
    }

    /// <summary>
    /// Entry for key 73. It forwards Chat.Group, or default(Chat.Group) when the value is null.
    /// </summary>
    internal static object _73(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((Chat.Group)value, reader);
        }
        else
        {
            return (object)Read(default(Chat.Group), reader);
        }
    }

    /// <summary>
    /// Entry for key 75, RoomType.
    /// </summary>
    internal static object _75(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((Chat.RoomType)value, reader);
        }
        else
        {
            return (object)Read(default(Chat.RoomType), reader);
        }
    }

    /// <summary>
    /// Entry for key 78. A non-null value must be an SVector2, or the cast throws before reading
    /// starts.
    /// </summary>
    internal static object _78(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((OpenTK.SVector2)value, reader);
        }
        else
        {
            return (object)Read(default(OpenTK.SVector2), reader);
        }
    }

    /// <summary>
    /// Entry for key 79, SVector3.
    /// </summary>
    internal static object _79(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((OpenTK.SVector3)value, reader);
        }
        else
        {
            return (object)Read(default(OpenTK.SVector3), reader);
        }
    }

    /// <summary>
    /// Entry for key 80, SQuaternion.
    /// </summary>
    internal static object _80(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((OpenTK.SQuaternion)value, reader);
        }
        else
        {
            return (object)Read(default(OpenTK.SQuaternion), reader);
        }
    }

    /// <summary>
    /// Entry for key 84. A missing pair becomes default(KeyValuePair&lt;int, bool&gt;), which has
    /// Key 0 and Value false.
    /// </summary>
    internal static object _84(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((System.Collections.Generic.KeyValuePair<int, bool>)value, reader);
        }
        else
        {
            // The default pair is what Read receives when nothing was passed in.
            return (object)Read(default(System.Collections.Generic.KeyValuePair<int, bool>), reader);
        }
    }

    /// <summary>
    /// Entry for key 85. A null value gives a pair with Key 0 and Value 0L.
    /// </summary>
    internal static object _85(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((System.Collections.Generic.KeyValuePair<int, long>)value, reader);
        }
        else
        {
            return (object)Read(default(System.Collections.Generic.KeyValuePair<int, long>), reader);
        }
    }

    /// <summary>
    /// Entry for key 86. The pair's Value is a SharedLib.Loot, and a null value passes a pair with
    /// Key 0 and default(Loot).
    /// </summary>
    internal static object _86(object value, ProtoReader reader)
    {
        if ((value != null)) 
        {
            return (object)Read((System.Collections.Generic.KeyValuePair<int, SharedLib.Loot>)value, reader);
        }
        else
        {
            return (object)Read(default(System.Collections.Generic.KeyValuePair<int, SharedLib.Loot>), reader);
        }
    }
}
