/*
 * Defines the requests a chat client sends: ChatOp pairs one ChatOperations code with an untyped
 * argument array, so the number and types of Args depend on the chosen operation.
 */
namespace Chat
{
    public struct ChatOp
    {
        public ChatOperations Operation;
        public object[] Args;
    }

    /// <summary>
    /// Every value is set explicitly, so a member keeps its number even if members are reordered.
    /// </summary>
    public enum ChatOperations
    {
        /// <summary>
        /// Codes 0 to 5 serve private channels; 6 to 11 repeat the same pattern for public
        /// channels, and 12 and 13 exist only for public ones.
        /// </summary>
        PrivateAcceptInvite = 0,
        PrivateDeclineInvite = 1,
        PrivateServerRoomUsersRequest = 2,
        PrivateSendMessageRequest = 3,
        PrivateLeaveChannelRequest = 4,
        InvitePlayerToPrivateChannelRequest = 5,
        PublicAcceptInvite = 6,
        PublicDeclineInvite = 7,
        PublicServerRoomUsersRequest = 8,
        PublicSendMessageRequest = 9,
        PublicLeaveChannelRequest = 10,
        InvitePlayerToPublicChannelRequest = 11,
        AddUserToJoinToPublicRoom = 12,
        PublicChannelHistoryRequest = 13
    }
}
