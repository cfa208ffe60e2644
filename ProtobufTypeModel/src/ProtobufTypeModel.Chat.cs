/*
 * Turns chat-related objects and enums into protobuf-net wire data and back, as one part of a
 * partial TypeModel. Class readers loop over field headers until ReadFieldHeader returns zero or
 * less. Each known field number goes to its property, and any other field is skipped. Except for
 * Invite, they create the target on demand, register it with NoteObject, and return a non-null
 * object. Class writers for ChatMessage, ChatUser and Invite reject subclasses, then emit fixed
 * field numbers between 369 and 377. Each enum is mapped through an explicit switch to codes
 * counting up from 0, and any value outside the switch goes to ThrowEnumException on both the
 * write and the read path.
 */
using System;
using ProtoBuf.Meta;
using Entities.Entities;
using Chat;

public sealed partial class ProtobufTypeModel : TypeModel
{
    /// <summary>
    /// Fills the passed UserToken, or a new one when obj is null, from field 369 (Id) and field 370
    /// (Token). Fields may come in any order, and a repeated field overwrites the earlier value.
    /// </summary>
    private static global::Entities.Entities.UserToken Read(global::Entities.Entities.UserToken obj, global::ProtoBuf.ProtoReader reader)
    {
        int num;
        // ReadFieldHeader returns the next field number, and a result of zero or less ends the
        // message. An input with no fields therefore skips the loop and goes straight to the final
        // null check.
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 369:
                    {
                        // The object is created only when the first field arrives and is
                        // registered with NoteObject before any value is stored in it, so a
                        // caller-supplied obj is used as is.
                        if (obj == null)
                        {
                            global::Entities.Entities.UserToken obj2 = new global::Entities.Entities.UserToken();
                            global::ProtoBuf.ProtoReader.NoteObject(obj2, reader);
                            obj = obj2;
                        }
                        // Id is read as a 32-bit integer, so the sender must have written field
                        // 369 with an integer wire type.
                        int id = reader.ReadInt32();
                        obj.Id = id;
                        continue;
                    }
                case 370:
                    {
                        if (obj == null)
                        {
                            global::Entities.Entities.UserToken obj3 = new global::Entities.Entities.UserToken();
                            global::ProtoBuf.ProtoReader.NoteObject(obj3, reader);
                            obj = obj3;
                        }
                        string token = reader.ReadString();
                        // A null result leaves Token unchanged, so a caller-supplied object keeps
                        // its earlier Token in that case.
                        if (token != null)
                        {
                            obj.Token = token;
                        }
                        continue;
                    }
            }
            // Field numbers other than 369 and 370 fall out of the switch to here. The object is
            // still created, so a message made only of unknown fields yields an instance with
            // default values.
            if (obj == null)
            {
                global::Entities.Entities.UserToken obj4 = new global::Entities.Entities.UserToken();
                global::ProtoBuf.ProtoReader.NoteObject(obj4, reader);
                obj = obj4;
            }
            // SkipField consumes the unknown field's payload. Without it, the next ReadFieldHeader
            // would start reading inside that payload.
            reader.SkipField();
        }
        // Reached with obj still null only when the caller passed null and no field arrived, for
        // example on empty input. The result is then a fresh UserToken.
        if (obj == null)
        {
            global::Entities.Entities.UserToken obj5 = new global::Entities.Entities.UserToken();
            global::ProtoBuf.ProtoReader.NoteObject(obj5, reader);
            obj = obj5;
        }
        return obj;
    }

    /// <summary>
    /// Writes Message, PlayerName and Time as string fields 371, 372 and 373, in that order. A null
    /// property is left out entirely, while an empty string is still written because only null is
    /// tested.
    /// </summary>
    private static void Write(global::Chat.ChatMessage obj, global::ProtoBuf.ProtoWriter writer)
    {
        // Only an exact ChatMessage passes. A subclass instance is rejected because this writer
        // emits only the three ChatMessage fields and would lose any others.
        if (obj.GetType() != typeof(global::Chat.ChatMessage))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Chat.ChatMessage), obj.GetType());
        }
        string message = obj.Message;
        if (message != null)
        {
            // Field numbers 371 to 373 must match the cases in the ChatMessage reader below.
            // Changing one side alone would make the reader skip that field as unknown.
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(371, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(message, writer);
        }
        string playerName = obj.PlayerName;
        if (playerName != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(372, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(playerName, writer);
        }
        string time = obj.Time;
        if (time != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(373, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(time, writer);
        }
    }

    /// <summary>
    /// Reverses the ChatMessage writer. Each header is dispatched on its own, so fields may come in
    /// any order; a missing field leaves that property as it was, and a repeated one keeps the last
    /// value.
    /// </summary>
    private static global::Chat.ChatMessage Read(global::Chat.ChatMessage obj, global::ProtoBuf.ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 371:
                    {
                        if (obj == null)
                        {
                            global::Chat.ChatMessage obj2 = new global::Chat.ChatMessage();
                            global::ProtoBuf.ProtoReader.NoteObject(obj2, reader);
                            obj = obj2;
                        }
                        string message = reader.ReadString();
                        // Only a non-null string replaces Message. The same rule applies to
                        // PlayerName and Time below.
                        if (message != null)
                        {
                            obj.Message = message;
                        }
                        continue;
                    }
                case 372:
                    {
                        if (obj == null)
                        {
                            global::Chat.ChatMessage obj3 = new global::Chat.ChatMessage();
                            global::ProtoBuf.ProtoReader.NoteObject(obj3, reader);
                            obj = obj3;
                        }
                        string playerName = reader.ReadString();
                        if (playerName != null)
                        {
                            obj.PlayerName = playerName;
                        }
                        continue;
                    }
                case 373:
                    {
                        if (obj == null)
                        {
                            global::Chat.ChatMessage obj4 = new global::Chat.ChatMessage();
                            global::ProtoBuf.ProtoReader.NoteObject(obj4, reader);
                            obj = obj4;
                        }
                        string time = reader.ReadString();
                        if (time != null)
                        {
                            obj.Time = time;
                        }
                        continue;
                    }
            }
            // Any field other than 371 to 373 still causes a ChatMessage to be created and is then
            // skipped, so unknown data neither fails the read nor sets a property.
            if (obj == null)
            {
                global::Chat.ChatMessage obj5 = new global::Chat.ChatMessage();
                global::ProtoBuf.ProtoReader.NoteObject(obj5, reader);
                obj = obj5;
            }
            reader.SkipField();
        }
        // With a null obj and no fields at all, a ChatMessage with default values is returned
        // instead of null.
        if (obj == null)
        {
            global::Chat.ChatMessage obj6 = new global::Chat.ChatMessage();
            global::ProtoBuf.ProtoReader.NoteObject(obj6, reader);
            obj = obj6;
        }
        return obj;
    }

    /// <summary>
    /// Emits no fields, so a ChatOp is serialized as an empty message whatever its contents.
    /// </summary>
    private static void Write(global::Chat.ChatOp obj, global::ProtoBuf.ProtoWriter writer)
    {
    }

    /// <summary>
    /// Skips every field in the input and returns obj exactly as passed, without creating an
    /// instance; a null obj therefore comes back as null.
    /// </summary>
    private static global::Chat.ChatOp Read(global::Chat.ChatOp obj, global::ProtoBuf.ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            reader.SkipField();
        }
        return obj;
    }

    /// <summary>
    /// Emits no fields, so a ChatEv is serialized as an empty message.
    /// </summary>
    private static void Write(global::Chat.ChatEv obj, global::ProtoBuf.ProtoWriter writer)
    {
    }

    /// <summary>
    /// Skips every field and returns obj unchanged, without creating one; a null obj is returned as
    /// null.
    /// </summary>
    private static global::Chat.ChatEv Read(global::Chat.ChatEv obj, global::ProtoBuf.ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            reader.SkipField();
        }
        return obj;
    }

    /// <summary>
    /// Writes the value as varint field 1, with codes 0 to 13 in the order of the cases, so
    /// PublicAcceptInvite becomes 6 and PublicChannelHistoryRequest becomes 13. The header is
    /// written before the switch, so an unmapped value reaches ThrowEnumException after field 1's
    /// header is already in the output.
    /// </summary>
    private static void Write(global::Chat.ChatOperations obj, global::ProtoBuf.ProtoWriter writer)
    {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        // The wire code comes from this switch, not from the enum's numeric value. Renumbering
        // enum members leaves the wire format unchanged, but each new member needs a case here and
        // in the reader.
        switch (obj)
        {
            case global::Chat.ChatOperations.PrivateAcceptInvite:
                global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                break;
            case global::Chat.ChatOperations.PrivateDeclineInvite:
                global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                break;
            case global::Chat.ChatOperations.PrivateServerRoomUsersRequest:
                global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                break;
            case global::Chat.ChatOperations.PrivateSendMessageRequest:
                global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                break;
            case global::Chat.ChatOperations.PrivateLeaveChannelRequest:
                global::ProtoBuf.ProtoWriter.WriteInt32(4, writer);
                break;
            case global::Chat.ChatOperations.InvitePlayerToPrivateChannelRequest:
                global::ProtoBuf.ProtoWriter.WriteInt32(5, writer);
                break;
            case global::Chat.ChatOperations.PublicAcceptInvite:
                global::ProtoBuf.ProtoWriter.WriteInt32(6, writer);
                break;
            case global::Chat.ChatOperations.PublicDeclineInvite:
                global::ProtoBuf.ProtoWriter.WriteInt32(7, writer);
                break;
            case global::Chat.ChatOperations.PublicServerRoomUsersRequest:
                global::ProtoBuf.ProtoWriter.WriteInt32(8, writer);
                break;
            case global::Chat.ChatOperations.PublicSendMessageRequest:
                global::ProtoBuf.ProtoWriter.WriteInt32(9, writer);
                break;
            case global::Chat.ChatOperations.PublicLeaveChannelRequest:
                global::ProtoBuf.ProtoWriter.WriteInt32(10, writer);
                break;
            case global::Chat.ChatOperations.InvitePlayerToPublicChannelRequest:
                global::ProtoBuf.ProtoWriter.WriteInt32(11, writer);
                break;
            case global::Chat.ChatOperations.AddUserToJoinToPublicRoom:
                global::ProtoBuf.ProtoWriter.WriteInt32(12, writer);
                break;
            case global::Chat.ChatOperations.PublicChannelHistoryRequest:
                global::ProtoBuf.ProtoWriter.WriteInt32(13, writer);
                break;
            default:
                global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj);
                break;
        }
    }

    /// <summary>
    /// Reads a bare Int32 with no field header, so the caller must already have consumed it. The
    /// obj argument is not used. For example, 9 gives PublicSendMessageRequest, and 14 or -1 goes
    /// to ThrowEnumException.
    /// </summary>
    private static global::Chat.ChatOperations Read(global::Chat.ChatOperations obj, global::ProtoBuf.ProtoReader reader)
    {
        // result starts at the enum's default value, which is what the default branch leaves in
        // it.
        global::Chat.ChatOperations result = default(global::Chat.ChatOperations);
        int num = reader.ReadInt32();
        switch (num)
        {
            case 0:
                result = global::Chat.ChatOperations.PrivateAcceptInvite;
                break;
            case 1:
                result = global::Chat.ChatOperations.PrivateDeclineInvite;
                break;
            case 2:
                result = global::Chat.ChatOperations.PrivateServerRoomUsersRequest;
                break;
            case 3:
                result = global::Chat.ChatOperations.PrivateSendMessageRequest;
                break;
            case 4:
                result = global::Chat.ChatOperations.PrivateLeaveChannelRequest;
                break;
            case 5:
                result = global::Chat.ChatOperations.InvitePlayerToPrivateChannelRequest;
                break;
            case 6:
                result = global::Chat.ChatOperations.PublicAcceptInvite;
                break;
            case 7:
                result = global::Chat.ChatOperations.PublicDeclineInvite;
                break;
            case 8:
                result = global::Chat.ChatOperations.PublicServerRoomUsersRequest;
                break;
            case 9:
                result = global::Chat.ChatOperations.PublicSendMessageRequest;
                break;
            case 10:
                result = global::Chat.ChatOperations.PublicLeaveChannelRequest;
                break;
            case 11:
                result = global::Chat.ChatOperations.InvitePlayerToPublicChannelRequest;
                break;
            case 12:
                result = global::Chat.ChatOperations.AddUserToJoinToPublicRoom;
                break;
            case 13:
                result = global::Chat.ChatOperations.PublicChannelHistoryRequest;
                break;
            default:
                reader.ThrowEnumException(typeof(global::Chat.ChatOperations), num);
                break;
        }
        return result;
    }

    /// <summary>
    /// Writes varint field 1 with codes 0 to 14. Each base event and its P-suffixed partner take
    /// consecutive codes: for example, JoinRoom is 6 and JoinRoomP is 7. GetRoomUsersCount (10),
    /// GetRoomUsers (11) and GetChannelHistory (14) have no partner.
    /// </summary>
    private static void Write(global::Chat.ChatEvents obj, global::ProtoBuf.ProtoWriter writer)
    {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        switch (obj)
        {
            case global::Chat.ChatEvents.GetInviteToRoom:
                global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                break;
            case global::Chat.ChatEvents.GetInviteToRoomP:
                global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                break;
            case global::Chat.ChatEvents.LeaveRoom:
                global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                break;
            case global::Chat.ChatEvents.LeaveRoomP:
                global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                break;
            case global::Chat.ChatEvents.UserLeaveRoom:
                global::ProtoBuf.ProtoWriter.WriteInt32(4, writer);
                break;
            case global::Chat.ChatEvents.UserLeaveRoomP:
                global::ProtoBuf.ProtoWriter.WriteInt32(5, writer);
                break;
            case global::Chat.ChatEvents.JoinRoom:
                global::ProtoBuf.ProtoWriter.WriteInt32(6, writer);
                break;
            case global::Chat.ChatEvents.JoinRoomP:
                global::ProtoBuf.ProtoWriter.WriteInt32(7, writer);
                break;
            case global::Chat.ChatEvents.UserEnterRoom:
                global::ProtoBuf.ProtoWriter.WriteInt32(8, writer);
                break;
            case global::Chat.ChatEvents.UserEnterRoomP:
                global::ProtoBuf.ProtoWriter.WriteInt32(9, writer);
                break;
            case global::Chat.ChatEvents.GetRoomUsersCount:
                global::ProtoBuf.ProtoWriter.WriteInt32(10, writer);
                break;
            case global::Chat.ChatEvents.GetRoomUsers:
                global::ProtoBuf.ProtoWriter.WriteInt32(11, writer);
                break;
            case global::Chat.ChatEvents.AddMessage:
                global::ProtoBuf.ProtoWriter.WriteInt32(12, writer);
                break;
            case global::Chat.ChatEvents.AddMessageP:
                global::ProtoBuf.ProtoWriter.WriteInt32(13, writer);
                break;
            case global::Chat.ChatEvents.GetChannelHistory:
                global::ProtoBuf.ProtoWriter.WriteInt32(14, writer);
                break;
            default:
                global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj);
                break;
        }
    }

    /// <summary>
    /// Codes must stay in step with the ChatEvents writer: 0 is GetInviteToRoom and 14 is GetChannelHistory. Any
    /// other code goes to ThrowEnumException.
    /// </summary>
    private static global::Chat.ChatEvents Read(global::Chat.ChatEvents obj, global::ProtoBuf.ProtoReader reader)
    {
        global::Chat.ChatEvents result = default(global::Chat.ChatEvents);
        // Like the other enum readers, this reads a bare integer with no header, and obj plays no
        // part. For example, 9 gives UserEnterRoomP.
        int num = reader.ReadInt32();
        switch (num)
        {
            case 0:
                result = global::Chat.ChatEvents.GetInviteToRoom;
                break;
            case 1:
                result = global::Chat.ChatEvents.GetInviteToRoomP;
                break;
            case 2:
                result = global::Chat.ChatEvents.LeaveRoom;
                break;
            case 3:
                result = global::Chat.ChatEvents.LeaveRoomP;
                break;
            case 4:
                result = global::Chat.ChatEvents.UserLeaveRoom;
                break;
            case 5:
                result = global::Chat.ChatEvents.UserLeaveRoomP;
                break;
            case 6:
                result = global::Chat.ChatEvents.JoinRoom;
                break;
            case 7:
                result = global::Chat.ChatEvents.JoinRoomP;
                break;
            case 8:
                result = global::Chat.ChatEvents.UserEnterRoom;
                break;
            case 9:
                result = global::Chat.ChatEvents.UserEnterRoomP;
                break;
            case 10:
                result = global::Chat.ChatEvents.GetRoomUsersCount;
                break;
            case 11:
                result = global::Chat.ChatEvents.GetRoomUsers;
                break;
            case 12:
                result = global::Chat.ChatEvents.AddMessage;
                break;
            case 13:
                result = global::Chat.ChatEvents.AddMessageP;
                break;
            case 14:
                result = global::Chat.ChatEvents.GetChannelHistory;
                break;
            default:
                reader.ThrowEnumException(typeof(global::Chat.ChatEvents), num);
                break;
        }
        return result;
    }

    /// <summary>
    /// Group is always written as field 374, even when it is SuperAdmin (code 0), so a serialized
    /// ChatUser always carries its group. The name is written as field 375 only when it is
    /// non-null.
    /// </summary>
    private static void Write(global::Chat.ChatUser obj, global::ProtoBuf.ProtoWriter writer)
    {
        // An instance of a ChatUser subclass is rejected before anything is written, so no partial
        // output is left for it.
        if (obj.GetType() != typeof(global::Chat.ChatUser))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Chat.ChatUser), obj.GetType());
        }
        // This inline switch uses the same codes as the standalone Group writer, but puts them
        // under field 374 rather than field 1, because here the group is a field of ChatUser.
        global::Chat.Group group = obj.Group;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(374, global::ProtoBuf.WireType.Variant, writer);
        switch (group)
        {
            case global::Chat.Group.SuperAdmin:
                global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                break;
            case global::Chat.Group.Admin:
                global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                break;
            case global::Chat.Group.Moderator:
                global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                break;
            case global::Chat.Group.User:
                global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                break;
            default:
                global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, group);
                break;
        }
        // The member is read as obj.name, and the reader below writes back to the same member.
        string text = obj.name;
        if (text != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(375, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(text, writer);
        }
    }

    /// <summary>
    /// Fills a ChatUser from field 374 (group code) and field 375 (name). For example, field 375
    /// "x" followed by field 374 code 2 gives a user named x in group Moderator. If field 374 is
    /// absent, obj.Group keeps whatever value it had, because the local group is only stored when
    /// that field arrives.
    /// </summary>
    private static global::Chat.ChatUser Read(global::Chat.ChatUser obj, global::ProtoBuf.ProtoReader reader)
    {
        // Declared outside the loop but assigned from the wire code before each store into
        // obj.Group, so a repeated field 374 leaves the last code in effect.
        global::Chat.Group group = default(global::Chat.Group);
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                case 374:
                    {
                        if (obj == null)
                        {
                            global::Chat.ChatUser obj2 = new global::Chat.ChatUser();
                            global::ProtoBuf.ProtoReader.NoteObject(obj2, reader);
                            obj = obj2;
                        }
                        // These codes must match every Group writer: 0 SuperAdmin, 1 Admin, 2 Moderator,
                        // 3 User.
                        int num2 = reader.ReadInt32();
                        // The group code is decoded inline, with no nested header, because field
                        // 374 was written as a plain varint.
                        switch (num2)
                        {
                            case 0:
                                group = global::Chat.Group.SuperAdmin;
                                break;
                            case 1:
                                group = global::Chat.Group.Admin;
                                break;
                            case 2:
                                group = global::Chat.Group.Moderator;
                                break;
                            case 3:
                                group = global::Chat.Group.User;
                                break;
                            default:
                                reader.ThrowEnumException(typeof(global::Chat.Group), num2);
                                break;
                        }
                        // Reached after a valid code, so obj.Group always gets one of the four
                        // mapped members.
                        obj.Group = group;
                        continue;
                    }
                case 375:
                    {
                        if (obj == null)
                        {
                            global::Chat.ChatUser obj3 = new global::Chat.ChatUser();
                            global::ProtoBuf.ProtoReader.NoteObject(obj3, reader);
                            obj = obj3;
                        }
                        string name = reader.ReadString();
                        // A null name leaves the existing name in place, so a caller-supplied
                        // object keeps it.
                        if (name != null)
                        {
                            obj.name = name;
                        }
                        continue;
                    }
            }
            // Unknown fields still cause a ChatUser to be created, and are then skipped without
            // touching Group or name.
            if (obj == null)
            {
                global::Chat.ChatUser obj4 = new global::Chat.ChatUser();
                global::ProtoBuf.ProtoReader.NoteObject(obj4, reader);
                obj = obj4;
            }
            reader.SkipField();
        }
        // With a null obj and no fields, the result is a new ChatUser whose Group is whatever its
        // constructor sets, not the local group.
        if (obj == null)
        {
            global::Chat.ChatUser obj5 = new global::Chat.ChatUser();
            global::ProtoBuf.ProtoReader.NoteObject(obj5, reader);
            obj = obj5;
        }
        return obj;
    }

    /// <summary>
    /// Writes a standalone Group as varint field 1: SuperAdmin 0, Admin 1, Moderator 2, User 3.
    /// ChatUser's inline mapping under field 374 uses the same codes, and the two must change
    /// together.
    /// </summary>
    private static void Write(global::Chat.Group obj, global::ProtoBuf.ProtoWriter writer)
    {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        switch (obj)
        {
            case global::Chat.Group.SuperAdmin:
                global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                break;
            case global::Chat.Group.Admin:
                global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                break;
            case global::Chat.Group.Moderator:
                global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                break;
            case global::Chat.Group.User:
                global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                break;
            default:
                global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj);
                break;
        }
    }

    /// <summary>
    /// Decodes a bare integer into a Group; for example, 2 gives Moderator and 4 goes to
    /// ThrowEnumException. The obj argument is not used, and the matching header must already have
    /// been read by the caller.
    /// </summary>
    private static global::Chat.Group Read(global::Chat.Group obj, global::ProtoBuf.ProtoReader reader)
    {
        global::Chat.Group result = default(global::Chat.Group);
        int num = reader.ReadInt32();
        switch (num)
        {
            case 0:
                result = global::Chat.Group.SuperAdmin;
                break;
            case 1:
                result = global::Chat.Group.Admin;
                break;
            case 2:
                result = global::Chat.Group.Moderator;
                break;
            case 3:
                result = global::Chat.Group.User;
                break;
            default:
                reader.ThrowEnumException(typeof(global::Chat.Group), num);
                break;
        }
        return result;
    }

    /// <summary>
    /// Writes InvitedBy as field 376 and InvitedPlayer as field 377, leaving out null strings. An
    /// exact type check comes first, so subclasses of Invite are rejected.
    /// </summary>
    private static void Write(global::Chat.Invite obj, global::ProtoBuf.ProtoWriter writer)
    {
        if (obj.GetType() != typeof(global::Chat.Invite))
        {
            global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Chat.Invite), obj.GetType());
        }
        string invitedBy = obj.InvitedBy;
        if (invitedBy != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(376, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(invitedBy, writer);
        }
        string invitedPlayer = obj.InvitedPlayer;
        if (invitedPlayer != null)
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(377, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(invitedPlayer, writer);
        }
    }

    /// <summary>
    /// Unlike the other class readers here, this one never constructs an Invite. The caller must
    /// pass an existing instance, because every point where obj is still null calls
    /// ThrowCannotCreateInstance.
    /// </summary>
    private static global::Chat.Invite Read(global::Chat.Invite obj, global::ProtoBuf.ProtoReader reader)
    {
        int num;
        while ((num = reader.ReadFieldHeader()) > 0)
        {
            switch (num)
            {
                // A non-null InvitedBy string is stored on the supplied Invite, and a repeated
                // field keeps the last value.
                case 376:
                    {
                        if (obj == null)
                        {
                            global::ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(global::Chat.Invite));
                            obj = null;
                        }
                        string invitedBy = reader.ReadString();
                        if (invitedBy != null)
                        {
                            obj.InvitedBy = invitedBy;
                        }
                        continue;
                    }
                // Field 377 fills InvitedPlayer under the same null rule as field 376.
                case 377:
                    {
                        if (obj == null)
                        {
                            global::ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(global::Chat.Invite));
                            obj = null;
                        }
                        string invitedPlayer = reader.ReadString();
                        if (invitedPlayer != null)
                        {
                            obj.InvitedPlayer = invitedPlayer;
                        }
                        continue;
                    }
            }
            // An unknown field is skipped only when an instance is present; with a null obj the
            // read stops at ThrowCannotCreateInstance.
            if (obj == null)
            {
                global::ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(global::Chat.Invite));
                obj = null;
            }
            reader.SkipField();
        }
        // With a null obj, even empty input reaches ThrowCannotCreateInstance here. With a
        // non-null obj and no fields, obj is returned unchanged.
        if (obj == null)
        {
            global::ProtoBuf.Meta.TypeModel.ThrowCannotCreateInstance(typeof(global::Chat.Invite));
            obj = null;
        }
        return obj;
    }

    /// <summary>
    /// Writes varint field 1 with codes Alliance 0, Private 1, Corporation 2 and Public 3; for
    /// example, Corporation becomes 2. Any value outside these four goes to ThrowEnumException
    /// after the header has been written.
    /// </summary>
    private static void Write(global::Chat.RoomType obj, global::ProtoBuf.ProtoWriter writer)
    {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, writer);
        switch (obj)
        {
            case global::Chat.RoomType.Alliance:
                global::ProtoBuf.ProtoWriter.WriteInt32(0, writer);
                break;
            case global::Chat.RoomType.Private:
                global::ProtoBuf.ProtoWriter.WriteInt32(1, writer);
                break;
            case global::Chat.RoomType.Corporation:
                global::ProtoBuf.ProtoWriter.WriteInt32(2, writer);
                break;
            case global::Chat.RoomType.Public:
                global::ProtoBuf.ProtoWriter.WriteInt32(3, writer);
                break;
            default:
                global::ProtoBuf.ProtoWriter.ThrowEnumException(writer, obj);
                break;
        }
    }

    /// <summary>
    /// This must mirror the writer: 0 Alliance, 1 Private, 2 Corporation, 3 Public. Any other code goes to
    /// ThrowEnumException.
    /// </summary>
    private static global::Chat.RoomType Read(global::Chat.RoomType obj, global::ProtoBuf.ProtoReader reader)
    {
        global::Chat.RoomType result = default(global::Chat.RoomType);
        // Reads a bare integer with no header, like the other enum readers; for example, 1 gives
        // Private. The obj argument is not used.
        int num = reader.ReadInt32();
        switch (num)
        {
            case 0:
                result = global::Chat.RoomType.Alliance;
                break;
            case 1:
                result = global::Chat.RoomType.Private;
                break;
            case 2:
                result = global::Chat.RoomType.Corporation;
                break;
            case 3:
                result = global::Chat.RoomType.Public;
                break;
            default:
                reader.ThrowEnumException(typeof(global::Chat.RoomType), num);
                break;
        }
        return result;
    }
}
