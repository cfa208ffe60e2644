namespace Chat
{
    /// <summary>
    /// Сообщение приглашения в канал
    /// </summary>
    public class Invite
    {
        /// <summary>
        /// Игрок которого пригласили в канал
        /// </summary>
        public string InvitedPlayer { get; set; }
        /// <summary>
        /// Игрок по приглошению которого присоединились в канал
        /// </summary>
        public string InvitedBy { get; set; }

        /// <summary>
        /// Both players are identified by name strings rather than ids.
        /// </summary>
        public Invite(string invitedPlayer, string invitedBy)
        {
            InvitedPlayer = invitedPlayer;
            InvitedBy = invitedBy;
        }
    }
}
