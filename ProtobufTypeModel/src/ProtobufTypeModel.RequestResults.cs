/*
 * Converts several request-result types to and from the protocol buffers wire format by hand,
 * through static Read and Write overloads in a custom TypeModel. Each Read loops over field
 * headers, creates its object only when the first header arrives, sends each field number to a
 * property setter and skips numbers it does not know. Nested messages and collection elements go
 * to other Read or Write overloads between StartSubItem and EndSubItem. Each Write rejects
 * subclasses, then emits fields in ascending number order. A Read and its matching Write must
 * agree on field numbers and wire types, or data is skipped or misread.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using System;
using System.Collections.Generic;
using System.Reflection;

public sealed partial class ProtobufTypeModel : TypeModel
{
    /// <summary>
    /// Reads an AllianceStatResult message, fields 336 to 345. A non-null instance is updated in
    /// place, so fields missing from the stream keep their current values. With null, a new object
    /// is made when the first header arrives. Collection fields are appended to, not replaced.
    /// </summary>
    private static Entities.RequestResults.AllianceStatResult Read(Entities.RequestResults.AllianceStatResult instance, ProtoReader reader)
    {
        int num;
        // ReadFieldHeader returns 0 when the current message or sub-item has no more fields, which
        // ends the loop. Each handled case uses continue to fetch the next header, so only
        // unmatched numbers fall through to the skip below the switch.
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
            case 336:
            {
                // The object is created only once a field is actually seen and is registered with
                // the reader through NoteObject before any nested read. The same guard repeats in
                // every case because any field may arrive first.
                if (instance == null)
                {
                    Entities.RequestResults.AllianceStatResult obj = new Entities.RequestResults.AllianceStatResult();
                    ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }

                Entities.Alliance alliance = instance.Alliance;
                // The nested Alliance is length-prefixed: StartSubItem bounds the reader to that
                // length and EndSubItem closes the scope again. These two calls must stay paired
                // around the inner Read.
                SubItemToken value = ProtoReader.StartSubItem(reader);
                // Passing the current Alliance lets the inner Read fill the existing object
                // instead of building a new one. If field 336 appears twice, the second occurrence
                // is applied on top of the first.
                Entities.Alliance alliance2 = Read(alliance, reader);
                ProtoReader.EndSubItem(value, reader);
                Entities.Alliance alliance3 = alliance2;
                // Only a non-null result is stored, so this case never clears an Alliance that is
                // already set.
                if (alliance3 != null)
                {
                    instance.Alliance = alliance3;
                }

                continue;
            }
            case 337:
            {
                if (instance == null)
                {
                    Entities.RequestResults.AllianceStatResult obj = new Entities.RequestResults.AllianceStatResult();
                    ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }

                List<Entities.Bonus> list = instance.Bonuses;
                // list2 keeps the original reference so that, after reading, the code can tell
                // whether a new list had to be made.
                List<Entities.Bonus> list2 = list;
                if (list == null)
                {
                    list = new List<Entities.Bonus>();
                }

                // Repeated message fields arrive as one header per element. The do-while first
                // consumes the element for the header already read. TryReadFieldHeader then takes
                // the next header only if it has the same number, leaving any other header for the
                // outer loop. Example: three consecutive field-337 entries give three Bonus items
                // in one pass.
                int fieldNumber = reader.FieldNumber;
                do
                {
                    List<Entities.Bonus> list3 = list;
                    SubItemToken value = ProtoReader.StartSubItem(reader);
                    // Each element starts from default, so every item is a new object and never
                    // merges with an entry already in the list.
                    Entities.Bonus item = Read(default(Entities.Bonus), reader);
                    ProtoReader.EndSubItem(value, reader);
                    list3.Add(item);
                }
                while (reader.TryReadFieldHeader(fieldNumber));
                List<Entities.Bonus> list4 = list2;
                List<Entities.Bonus> list5 = list;
                // If the existing list was reused, items were appended in place and no set is
                // needed, so list2 becomes null. If a new list was created, it is assigned.
                // Example: with Bonuses null and three items read, a new list of three is set.
                // With Bonuses already holding two, the same stream leaves it holding five.
                list2 = ((list4 == list5) ? null : list);
                if (list2 != null)
                {
                    instance.Bonuses = list2;
                }

                continue;
            }
            case 338:
            {
                if (instance == null)
                {
                    Entities.RequestResults.AllianceStatResult obj = new Entities.RequestResults.AllianceStatResult();
                    ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }

                List<float> list6 = instance.BonusValues;
                List<float> list7 = list6;
                if (list6 == null)
                {
                    list6 = new List<float>();
                }

                // Floats may arrive unpacked, one Fixed32 value per header, or packed, as one
                // length-delimited block with WireType.String. The wire type of the current header
                // picks the loop, so both encodings of field 338 are accepted.
                if (reader.WireType != WireType.String)
                {
                    int fieldNumber2 = reader.FieldNumber;
                    do
                    {
                        list6.Add(reader.ReadSingle());
                    }
                    while (reader.TryReadFieldHeader(fieldNumber2));
                }
                else
                {
                    SubItemToken value = ProtoReader.StartSubItem(reader);
                    // Inside the packed block, HasSubValue reports whether another Fixed32 value
                    // remains before the block ends. An empty block adds nothing but still passes
                    // through EndSubItem.
                    while (ProtoReader.HasSubValue(WireType.Fixed32, reader))
                    {
                        list6.Add(reader.ReadSingle());
                    }

                    ProtoReader.EndSubItem(value, reader);
                }

                List<float> list8 = list7;
                List<float> list9 = list6;
                // This uses the same reuse test as Bonuses: the list is assigned back only if it
                // was created here.
                list7 = ((list8 == list9) ? null : list6);
                if (list7 != null)
                {
                    instance.BonusValues = list7;
                }

                continue;
            }
            case 339:
            {
                if (instance == null)
                {
                    Entities.RequestResults.AllianceStatResult obj = new Entities.RequestResults.AllianceStatResult();
                    ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }

                // An existing IsUserOnline dictionary is added to rather than replaced.
                Dictionary<int, bool> dictionary = instance.IsUserOnline;
                Dictionary<int, bool> dictionary2 = dictionary;
                if (dictionary == null)
                {
                    dictionary = new Dictionary<int, bool>();
                }

                // Map entries form a repeated field of nested key/value messages, one header per
                // entry, consumed the same way as the list fields above.
                int fieldNumber3 = reader.FieldNumber;
                do
                {
                    Dictionary<int, bool> obj2 = dictionary;
                    // Each entry starts as key 0 and value false, so an entry whose message leaves
                    // out the key or value keeps these defaults.
                    KeyValuePair<int, bool> keyValuePair = new KeyValuePair<int, bool>(0, default(bool));
                    KeyValuePair<int, bool> item2 = keyValuePair;
                    SubItemToken value = ProtoReader.StartSubItem(reader);
                    KeyValuePair<int, bool> keyValuePair2 = Read(item2, reader);
                    ProtoReader.EndSubItem(value, reader);
                    // Dictionary.Add throws ArgumentException when the key already exists. This
                    // includes keys already in an existing dictionary, so a repeated user id stops
                    // the read.
                    obj2.Add(keyValuePair2.Key, keyValuePair2.Value);
                }
                while (reader.TryReadFieldHeader(fieldNumber3));
                Dictionary<int, bool> dictionary3 = dictionary2;
                Dictionary<int, bool> dictionary4 = dictionary;
                // As with the lists, the dictionary is set on the instance only when it was
                // created here.
                dictionary2 = ((dictionary3 == dictionary4) ? null : dictionary);
                if (dictionary2 != null)
                {
                    instance.IsUserOnline = dictionary2;
                }

                continue;
            }
            case 340:
            {
                if (instance == null)
                {
                    Entities.RequestResults.AllianceStatResult obj = new Entities.RequestResults.AllianceStatResult();
                    ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }

                // Each read must match the width the writer used. MembersCurrent, PositionInRating
                // and StarSystem are Int32, while MembersMax and OverallRating are Int64.
                int num2 = (instance.MembersCurrent = reader.ReadInt32());
                continue;
            }
            case 341:
            {
                if (instance == null)
                {
                    Entities.RequestResults.AllianceStatResult obj = new Entities.RequestResults.AllianceStatResult();
                    ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }

                long num3 = (instance.MembersMax = reader.ReadInt64());
                continue;
            }
            case 342:
            {
                if (instance == null)
                {
                    Entities.RequestResults.AllianceStatResult obj = new Entities.RequestResults.AllianceStatResult();
                    ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }

                long num4 = (instance.OverallRating = reader.ReadInt64());
                continue;
            }
            case 343:
            {
                if (instance == null)
                {
                    Entities.RequestResults.AllianceStatResult obj = new Entities.RequestResults.AllianceStatResult();
                    ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }

                int num5 = (instance.PositionInRating = reader.ReadInt32());
                continue;
            }
            case 344:
            {
                if (instance == null)
                {
                    Entities.RequestResults.AllianceStatResult obj = new Entities.RequestResults.AllianceStatResult();
                    ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }

                int num6 = (instance.StarSystem = reader.ReadInt32());
                continue;
            }
            case 345:
            {
                if (instance == null)
                {
                    Entities.RequestResults.AllianceStatResult obj = new Entities.RequestResults.AllianceStatResult();
                    ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }

                List<Entities.User> list10 = instance.Users;
                List<Entities.User> list11 = list10;
                if (list10 == null)
                {
                    list10 = new List<Entities.User>();
                }

                int fieldNumber4 = reader.FieldNumber;
                do
                {
                    List<Entities.User> list12 = list10;
                    SubItemToken value = ProtoReader.StartSubItem(reader);
                    // Users are read like Bonuses: each element is a new object appended to the
                    // existing list or to a newly made one.
                    Entities.User item3 = Read(default(Entities.User), reader);
                    ProtoReader.EndSubItem(value, reader);
                    list12.Add(item3);
                }
                while (reader.TryReadFieldHeader(fieldNumber4));
                List<Entities.User> list13 = list11;
                List<Entities.User> list14 = list10;
                list11 = ((list13 == list14) ? null : list10);
                if (list11 != null)
                {
                    instance.Users = list11;
                }

                continue;
            }
            }

            // Unknown field numbers reach this point. The instance is still created, so a message
            // with only unknown fields yields an object rather than null.
            if (instance == null)
            {
                Entities.RequestResults.AllianceStatResult obj = new Entities.RequestResults.AllianceStatResult();
                ProtoReader.NoteObject(obj, reader);
                instance = obj;
            }

            // SkipField discards the payload of the current field according to its wire type. The
            // payload must be consumed before the loop reads the next header.
            reader.SkipField();
        }

        // An empty message with no fields still produces a new instance, so this method never
        // returns null.
        if (instance == null)
        {
            Entities.RequestResults.AllianceStatResult obj = new Entities.RequestResults.AllianceStatResult();
            ProtoReader.NoteObject(obj, reader);
            instance = obj;
        }

        return instance;
    }

    /// <summary>
    /// Writes a ConnectAndGetSessionResult as fields 346 to 349, in ascending order.
    /// </summary>
    private static void Write(Entities.RequestResults.ConnectAndGetSessionResult instance, ProtoWriter writer)
    {
        // Only the exact type is accepted; a subclass instance makes ThrowUnexpectedSubtype throw
        // before anything is written.
        if (instance.GetType() != typeof(Entities.RequestResults.ConnectAndGetSessionResult))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(Entities.RequestResults.ConnectAndGetSessionResult), instance.GetType());
        }

        // Value-type fields are written unconditionally, zero included, so a reader always sees
        // fields 346 and 349 from this writer.
        long serverTimeNow = instance.ServerTimeNow;
        ProtoWriter.WriteFieldHeader(346, WireType.Variant, writer);
        ProtoWriter.WriteInt64(serverTimeNow, writer);
        string sessionGuid = instance.SessionGuid;
        // A null SessionGuid is left out entirely. On reading, the field is then absent and an
        // existing SessionGuid stays as it was.
        if (sessionGuid != null)
        {
            ProtoWriter.WriteFieldHeader(347, WireType.String, writer);
            ProtoWriter.WriteString(sessionGuid, writer);
        }

        Entities.User user = instance.User;
        if (user != null)
        {
            ProtoWriter.WriteFieldHeader(348, WireType.String, writer);
            // StartSubItem starts a length-prefixed block for the nested User, and EndSubItem
            // completes it after the inner Write. This lets the reader bound the sub-message.
            SubItemToken value = ProtoWriter.StartSubItem(user, writer);
            Write(user, writer);
            ProtoWriter.EndSubItem(value, writer);
        }

        int userId = instance.UserId;
        ProtoWriter.WriteFieldHeader(349, WireType.Variant, writer);
        ProtoWriter.WriteInt32(userId, writer);
    }

    /// <summary>
    /// Reads fields 346 to 349 into a ConnectAndGetSessionResult. A passed instance is updated in
    /// place; otherwise one is created when the first header arrives. The loop, creation guard and
    /// skip of unknown fields follow the same pattern as the AllianceStatResult reader.
    /// </summary>
    private static Entities.RequestResults.ConnectAndGetSessionResult Read(Entities.RequestResults.ConnectAndGetSessionResult instance, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
            case 346:
            {
                if (instance == null)
                {
                    Entities.RequestResults.ConnectAndGetSessionResult obj = new Entities.RequestResults.ConnectAndGetSessionResult();
                    ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }

                // ServerTimeNow is read as Int64 and UserId as Int32, matching the WriteInt64 and
                // WriteInt32 calls in the writer above.
                long num2 = (instance.ServerTimeNow = reader.ReadInt64());
                continue;
            }
            case 347:
            {
                if (instance == null)
                {
                    Entities.RequestResults.ConnectAndGetSessionResult obj = new Entities.RequestResults.ConnectAndGetSessionResult();
                    ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }

                string text = reader.ReadString();
                // Because of the null check, this string field never clears an existing
                // SessionGuid.
                if (text != null)
                {
                    instance.SessionGuid = text;
                }

                continue;
            }
            case 348:
            {
                if (instance == null)
                {
                    Entities.RequestResults.ConnectAndGetSessionResult obj = new Entities.RequestResults.ConnectAndGetSessionResult();
                    ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }

                Entities.User user = instance.User;
                SubItemToken value = ProtoReader.StartSubItem(reader);
                // The current User is passed in so that an existing object is filled rather than
                // replaced, as in the Alliance case of the first reader.
                Entities.User user2 = Read(user, reader);
                ProtoReader.EndSubItem(value, reader);
                Entities.User user3 = user2;
                if (user3 != null)
                {
                    instance.User = user3;
                }

                continue;
            }
            case 349:
            {
                if (instance == null)
                {
                    Entities.RequestResults.ConnectAndGetSessionResult obj = new Entities.RequestResults.ConnectAndGetSessionResult();
                    ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }

                int num3 = (instance.UserId = reader.ReadInt32());
                continue;
            }
            }

            if (instance == null)
            {
                Entities.RequestResults.ConnectAndGetSessionResult obj = new Entities.RequestResults.ConnectAndGetSessionResult();
                ProtoReader.NoteObject(obj, reader);
                instance = obj;
            }

            reader.SkipField();
        }

        // When the stream has no fields, a new object is still returned, so callers never get null
        // from this method.
        if (instance == null)
        {
            Entities.RequestResults.ConnectAndGetSessionResult obj = new Entities.RequestResults.ConnectAndGetSessionResult();
            ProtoReader.NoteObject(obj, reader);
            instance = obj;
        }

        return instance;
    }

    /// <summary>
    /// Writes a HonoursItemResult as thirteen fields, 350 to 362, in ascending order. All of them
    /// except Name are value types and are written even when they are zero or false.
    /// </summary>
    private static void Write(Entities.RequestResults.HonoursItemResult instance, ProtoWriter writer)
    {
        if (instance.GetType() != typeof(Entities.RequestResults.HonoursItemResult))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(Entities.RequestResults.HonoursItemResult), instance.GetType());
        }

        long currentRating = instance.CurrentRating;
        ProtoWriter.WriteFieldHeader(350, WireType.Variant, writer);
        ProtoWriter.WriteInt64(currentRating, writer);
        int id = instance.Id;
        ProtoWriter.WriteFieldHeader(351, WireType.Variant, writer);
        ProtoWriter.WriteInt32(id, writer);
        bool isAlliance = instance.IsAlliance;
        // Booleans go out as varints, so false is sent as 0 and true as 1, each with its own
        // header.
        ProtoWriter.WriteFieldHeader(352, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(isAlliance, writer);
        bool isOverall = instance.IsOverall;
        ProtoWriter.WriteFieldHeader(353, WireType.Variant, writer);
        ProtoWriter.WriteBoolean(isOverall, writer);
        long lastWeekRating = instance.LastWeekRating;
        ProtoWriter.WriteFieldHeader(354, WireType.Variant, writer);
        ProtoWriter.WriteInt64(lastWeekRating, writer);
        long moduleRating = instance.ModuleRating;
        ProtoWriter.WriteFieldHeader(355, WireType.Variant, writer);
        ProtoWriter.WriteInt64(moduleRating, writer);
        string name = instance.Name;
        // Name is the only field here that can be left out: a null Name produces no field 356.
        if (name != null)
        {
            ProtoWriter.WriteFieldHeader(356, WireType.String, writer);
            ProtoWriter.WriteString(name, writer);
        }

        int position = instance.Position;
        ProtoWriter.WriteFieldHeader(357, WireType.Variant, writer);
        ProtoWriter.WriteInt32(position, writer);
        long pVERating = instance.PVERating;
        ProtoWriter.WriteFieldHeader(358, WireType.Variant, writer);
        ProtoWriter.WriteInt64(pVERating, writer);
        long pVPRating = instance.PVPRating;
        ProtoWriter.WriteFieldHeader(359, WireType.Variant, writer);
        ProtoWriter.WriteInt64(pVPRating, writer);
        long shipRating = instance.ShipRating;
        ProtoWriter.WriteFieldHeader(360, WireType.Variant, writer);
        ProtoWriter.WriteInt64(shipRating, writer);
        long techRating = instance.TechRating;
        ProtoWriter.WriteFieldHeader(361, WireType.Variant, writer);
        ProtoWriter.WriteInt64(techRating, writer);
        int userStationLevel = instance.UserStationLevel;
        ProtoWriter.WriteFieldHeader(362, WireType.Variant, writer);
        ProtoWriter.WriteInt32(userStationLevel, writer);
    }

    /// <summary>
    /// Reads fields 350 to 362 into a HonoursItemResult. Each case is a single scalar assignment,
    /// so when a field number repeats, the later value overwrites the earlier one.
    /// </summary>
    private static Entities.RequestResults.HonoursItemResult Read(Entities.RequestResults.HonoursItemResult instance, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
            case 350:
            {
                if (instance == null)
                {
                    Entities.RequestResults.HonoursItemResult obj = new Entities.RequestResults.HonoursItemResult();
                    ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }

                // The ratings are read as Int64, and Id, Position and UserStationLevel as Int32,
                // matching the writer field by field.
                long num2 = (instance.CurrentRating = reader.ReadInt64());
                continue;
            }
            case 351:
            {
                if (instance == null)
                {
                    Entities.RequestResults.HonoursItemResult obj = new Entities.RequestResults.HonoursItemResult();
                    ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }

                int num6 = (instance.Id = reader.ReadInt32());
                continue;
            }
            case 352:
            {
                if (instance == null)
                {
                    Entities.RequestResults.HonoursItemResult obj = new Entities.RequestResults.HonoursItemResult();
                    ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }

                bool flag = (instance.IsAlliance = reader.ReadBoolean());
                continue;
            }
            case 353:
            {
                if (instance == null)
                {
                    Entities.RequestResults.HonoursItemResult obj = new Entities.RequestResults.HonoursItemResult();
                    ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }

                bool flag2 = (instance.IsOverall = reader.ReadBoolean());
                continue;
            }
            case 354:
            {
                if (instance == null)
                {
                    Entities.RequestResults.HonoursItemResult obj = new Entities.RequestResults.HonoursItemResult();
                    ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }

                long num3 = (instance.LastWeekRating = reader.ReadInt64());
                continue;
            }
            case 355:
            {
                if (instance == null)
                {
                    Entities.RequestResults.HonoursItemResult obj = new Entities.RequestResults.HonoursItemResult();
                    ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }

                long num4 = (instance.ModuleRating = reader.ReadInt64());
                continue;
            }
            case 356:
            {
                if (instance == null)
                {
                    Entities.RequestResults.HonoursItemResult obj = new Entities.RequestResults.HonoursItemResult();
                    ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }

                // As in the session reader, a null string leaves Name unchanged.
                string text = reader.ReadString();
                if (text != null)
                {
                    instance.Name = text;
                }

                continue;
            }
            case 357:
            {
                if (instance == null)
                {
                    Entities.RequestResults.HonoursItemResult obj = new Entities.RequestResults.HonoursItemResult();
                    ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }

                int num7 = (instance.Position = reader.ReadInt32());
                continue;
            }
            case 358:
            {
                if (instance == null)
                {
                    Entities.RequestResults.HonoursItemResult obj = new Entities.RequestResults.HonoursItemResult();
                    ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }

                long num5 = (instance.PVERating = reader.ReadInt64());
                continue;
            }
            case 359:
            {
                if (instance == null)
                {
                    Entities.RequestResults.HonoursItemResult obj = new Entities.RequestResults.HonoursItemResult();
                    ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }

                long num8 = (instance.PVPRating = reader.ReadInt64());
                continue;
            }
            case 360:
            {
                if (instance == null)
                {
                    Entities.RequestResults.HonoursItemResult obj = new Entities.RequestResults.HonoursItemResult();
                    ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }

                long num9 = (instance.ShipRating = reader.ReadInt64());
                continue;
            }
            case 361:
            {
                if (instance == null)
                {
                    Entities.RequestResults.HonoursItemResult obj = new Entities.RequestResults.HonoursItemResult();
                    ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }

                long num10 = (instance.TechRating = reader.ReadInt64());
                continue;
            }
            case 362:
            {
                if (instance == null)
                {
                    Entities.RequestResults.HonoursItemResult obj = new Entities.RequestResults.HonoursItemResult();
                    ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }

                int num11 = (instance.UserStationLevel = reader.ReadInt32());
                continue;
            }
            }

            // Unknown numbers in a HonoursItemResult stream are skipped after making sure the
            // instance exists.
            if (instance == null)
            {
                Entities.RequestResults.HonoursItemResult obj = new Entities.RequestResults.HonoursItemResult();
                ProtoReader.NoteObject(obj, reader);
                instance = obj;
            }

            reader.SkipField();
        }

        // Ensures the result is not null even for an empty message.
        if (instance == null)
        {
            Entities.RequestResults.HonoursItemResult obj = new Entities.RequestResults.HonoursItemResult();
            ProtoReader.NoteObject(obj, reader);
            instance = obj;
        }

        return instance;
    }

    /// <summary>
    /// Writes a UserInfoResult as fields 363 to 368. Lists are written with one header per element
    /// rather than packed. A null list or null User writes nothing for that field, so a reader
    /// cannot tell a null list from an empty one.
    /// </summary>
    private static void Write(Entities.RequestResults.UserInfoResult instance, ProtoWriter writer)
    {
        if (instance.GetType() != typeof(Entities.RequestResults.UserInfoResult))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(Entities.RequestResults.UserInfoResult), instance.GetType());
        }

        List<int> invitedToAllianceIds = instance.InvitedToAllianceIds;
        if (invitedToAllianceIds != null)
        {
            // Each id gets its own field-363 header. The reader accepts the packed form as well,
            // but this writer produces only the unpacked one.
            List<int>.Enumerator enumerator = invitedToAllianceIds.GetEnumerator();
            while (enumerator.MoveNext())
            {
                int current = enumerator.Current;
                ProtoWriter.WriteFieldHeader(363, WireType.Variant, writer);
                ProtoWriter.WriteInt32(current, writer);
            }
        }

        List<Entities.Module> modules = instance.Modules;
        if (modules != null)
        {
            List<Entities.Module>.Enumerator enumerator2 = modules.GetEnumerator();
            while (enumerator2.MoveNext())
            {
                Entities.Module current2 = enumerator2.Current;
                ProtoWriter.WriteFieldHeader(364, WireType.String, writer);
                // Each Module is wrapped in its own length-prefixed block, so the reader can take
                // elements one at a time with StartSubItem and EndSubItem.
                SubItemToken value = ProtoWriter.StartSubItem(current2, writer);
                Write(current2, writer);
                ProtoWriter.EndSubItem(value, writer);
            }
        }

        // PositionInRating falls between the list fields because fields are emitted in number
        // order. It is written even when zero.
        int positionInRating = instance.PositionInRating;
        ProtoWriter.WriteFieldHeader(365, WireType.Variant, writer);
        ProtoWriter.WriteInt32(positionInRating, writer);
        List<Entities.Ship> ships = instance.Ships;
        if (ships != null)
        {
            List<Entities.Ship>.Enumerator enumerator3 = ships.GetEnumerator();
            while (enumerator3.MoveNext())
            {
                Entities.Ship current3 = enumerator3.Current;
                ProtoWriter.WriteFieldHeader(366, WireType.String, writer);
                SubItemToken value = ProtoWriter.StartSubItem(current3, writer);
                Write(current3, writer);
                ProtoWriter.EndSubItem(value, writer);
            }
        }

        Entities.User user = instance.User;
        if (user != null)
        {
            ProtoWriter.WriteFieldHeader(367, WireType.String, writer);
            SubItemToken value = ProtoWriter.StartSubItem(user, writer);
            Write(user, writer);
            ProtoWriter.EndSubItem(value, writer);
        }

        List<Entities.UserBonus> userBonuses = instance.UserBonuses;
        // UserBonuses is the last field, so returning on null simply ends the message. A field
        // written after this point would be skipped whenever UserBonuses is null.
        if (userBonuses == null)
        {
            return;
        }

        List<Entities.UserBonus>.Enumerator enumerator4 = userBonuses.GetEnumerator();
        while (enumerator4.MoveNext())
        {
            Entities.UserBonus current4 = enumerator4.Current;
            ProtoWriter.WriteFieldHeader(368, WireType.String, writer);
            SubItemToken value = ProtoWriter.StartSubItem(current4, writer);
            Write(current4, writer);
            ProtoWriter.EndSubItem(value, writer);
        }
    }

    /// <summary>
    /// Reads fields 363 to 368 into a UserInfoResult. List fields are appended to any existing
    /// lists, the User is filled into the existing one, and unknown fields are skipped.
    /// </summary>
    private static Entities.RequestResults.UserInfoResult Read(Entities.RequestResults.UserInfoResult instance, ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
            case 363:
            {
                if (instance == null)
                {
                    Entities.RequestResults.UserInfoResult obj = new Entities.RequestResults.UserInfoResult();
                    ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }

                List<int> list = instance.InvitedToAllianceIds;
                List<int> list2 = list;
                if (list == null)
                {
                    list = new List<int>();
                }

                // Field 363 accepts both unpacked Variant values and a packed block
                // (WireType.String). The packed block is read with HasSubValue(WireType.Variant)
                // until it ends.
                if (reader.WireType != WireType.String)
                {
                    int fieldNumber = reader.FieldNumber;
                    do
                    {
                        list.Add(reader.ReadInt32());
                    }
                    while (reader.TryReadFieldHeader(fieldNumber));
                }
                else
                {
                    SubItemToken value = ProtoReader.StartSubItem(reader);
                    while (ProtoReader.HasSubValue(WireType.Variant, reader))
                    {
                        list.Add(reader.ReadInt32());
                    }

                    ProtoReader.EndSubItem(value, reader);
                }

                // A new list is assigned only if none existed; an existing list has already
                // received the ids in place. Example: with InvitedToAllianceIds null, a packed
                // block holding 4 and 9 gives a new list [4, 9] that is then set.
                List<int> list3 = list2;
                List<int> list4 = list;
                list2 = ((list3 == list4) ? null : list);
                if (list2 != null)
                {
                    instance.InvitedToAllianceIds = list2;
                }

                continue;
            }
            case 364:
            {
                if (instance == null)
                {
                    Entities.RequestResults.UserInfoResult obj = new Entities.RequestResults.UserInfoResult();
                    ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }

                List<Entities.Module> list5 = instance.Modules;
                List<Entities.Module> list6 = list5;
                if (list5 == null)
                {
                    list5 = new List<Entities.Module>();
                }

                // Modules, Ships and UserBonuses share one pattern. Elements are read while
                // consecutive headers carry the same field number, and the list is set only if it
                // was created here.
                int fieldNumber2 = reader.FieldNumber;
                do
                {
                    List<Entities.Module> list7 = list5;
                    SubItemToken value = ProtoReader.StartSubItem(reader);
                    // Each element starts from default, so every Module is a fresh object.
                    Entities.Module item = Read(default(Entities.Module), reader);
                    ProtoReader.EndSubItem(value, reader);
                    list7.Add(item);
                }
                while (reader.TryReadFieldHeader(fieldNumber2));
                List<Entities.Module> list8 = list6;
                List<Entities.Module> list9 = list5;
                list6 = ((list8 == list9) ? null : list5);
                if (list6 != null)
                {
                    instance.Modules = list6;
                }

                continue;
            }
            case 365:
            {
                if (instance == null)
                {
                    Entities.RequestResults.UserInfoResult obj = new Entities.RequestResults.UserInfoResult();
                    ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }

                int num2 = (instance.PositionInRating = reader.ReadInt32());
                continue;
            }
            case 366:
            {
                if (instance == null)
                {
                    Entities.RequestResults.UserInfoResult obj = new Entities.RequestResults.UserInfoResult();
                    ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }

                List<Entities.Ship> list10 = instance.Ships;
                List<Entities.Ship> list11 = list10;
                if (list10 == null)
                {
                    list10 = new List<Entities.Ship>();
                }

                int fieldNumber3 = reader.FieldNumber;
                do
                {
                    List<Entities.Ship> list12 = list10;
                    SubItemToken value = ProtoReader.StartSubItem(reader);
                    Entities.Ship item2 = Read(default(Entities.Ship), reader);
                    ProtoReader.EndSubItem(value, reader);
                    list12.Add(item2);
                }
                while (reader.TryReadFieldHeader(fieldNumber3));
                List<Entities.Ship> list13 = list11;
                List<Entities.Ship> list14 = list10;
                list11 = ((list13 == list14) ? null : list10);
                if (list11 != null)
                {
                    instance.Ships = list11;
                }

                continue;
            }
            case 367:
            {
                if (instance == null)
                {
                    Entities.RequestResults.UserInfoResult obj = new Entities.RequestResults.UserInfoResult();
                    ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }

                // Fills the current User when there is one, as in the session reader.
                Entities.User user = instance.User;
                SubItemToken value = ProtoReader.StartSubItem(reader);
                Entities.User user2 = Read(user, reader);
                ProtoReader.EndSubItem(value, reader);
                Entities.User user3 = user2;
                if (user3 != null)
                {
                    instance.User = user3;
                }

                continue;
            }
            case 368:
            {
                if (instance == null)
                {
                    Entities.RequestResults.UserInfoResult obj = new Entities.RequestResults.UserInfoResult();
                    ProtoReader.NoteObject(obj, reader);
                    instance = obj;
                }

                List<Entities.UserBonus> list15 = instance.UserBonuses;
                List<Entities.UserBonus> list16 = list15;
                if (list15 == null)
                {
                    list15 = new List<Entities.UserBonus>();
                }

                int fieldNumber4 = reader.FieldNumber;
                do
                {
                    List<Entities.UserBonus> list17 = list15;
                    SubItemToken value = ProtoReader.StartSubItem(reader);
                    Entities.UserBonus item3 = Read(default(Entities.UserBonus), reader);
                    ProtoReader.EndSubItem(value, reader);
                    list17.Add(item3);
                }
                while (reader.TryReadFieldHeader(fieldNumber4));
                List<Entities.UserBonus> list18 = list16;
                List<Entities.UserBonus> list19 = list15;
                list16 = ((list18 == list19) ? null : list15);
                if (list16 != null)
                {
                    instance.UserBonuses = list16;
                }

                continue;
            }
            }

            // This is the fallback for unknown field numbers: the instance is created if needed,
            // then the field is discarded.
            if (instance == null)
            {
                Entities.RequestResults.UserInfoResult obj = new Entities.RequestResults.UserInfoResult();
                ProtoReader.NoteObject(obj, reader);
                instance = obj;
            }

            reader.SkipField();
        }

        // Returns a new UserInfoResult with default values when the message had no fields.
        if (instance == null)
        {
            Entities.RequestResults.UserInfoResult obj = new Entities.RequestResults.UserInfoResult();
            ProtoReader.NoteObject(obj, reader);
            instance = obj;
        }

        return instance;
    }

    /// <summary>
    /// Writes a UserToken as field 369 for Id, which is always present, and field 370 for Token,
    /// which is left out when null.
    /// </summary>
    private static void Write(Entities.Entities.UserToken instance, ProtoWriter writer)
    {
        // Rejects subclasses before writing, as the other writers here do.
        if (instance.GetType() != typeof(Entities.Entities.UserToken))
        {
            TypeModel.ThrowUnexpectedSubtype(typeof(Entities.Entities.UserToken), instance.GetType());
        }

        int id = instance.Id;
        ProtoWriter.WriteFieldHeader(369, WireType.Variant, writer);
        ProtoWriter.WriteInt32(id, writer);
        string token = instance.Token;
        if (token != null)
        {
            ProtoWriter.WriteFieldHeader(370, WireType.String, writer);
            ProtoWriter.WriteString(token, writer);
        }
    }
}
