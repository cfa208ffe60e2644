namespace Chat
{
    /// <summary>
    /// Envelope for a server-to-client chat event. The meaning and count of Args depend on
    /// Operation.
    /// </summary>
    public struct ChatEv
    {
        /// <summary>
        /// ChatEvents has no explicit values, so the wire value is the declaration order. Insert
        /// new members only at the end.
        /// </summary>
        public ChatEvents Operation;
        /// <summary>
        /// An untyped payload; the receiver has to cast each element according to the operation.
        /// </summary>
        public object[] Args;
    }

    /// <summary>
    /// События чата, которые посылают сервер, для получения сообщений
    /// </summary>
    public enum ChatEvents
    {
        /// <summary>
        /// Получение приглошения присоединиться к групповому приватному обсуждению
        /// </summary>
        GetInviteToRoom,
        /// <summary>
        /// Тот же самый метод, предназначен для безпроблемного подключения к уже оставленной комнате с другого устройства
        /// </summary>
        GetInviteToRoomP,
        /// <summary>
        /// Сообщение, что игрок вышел из игры
        /// </summary>
        LeaveRoom,
        /// <summary>
        /// Тот же самый метод, предназначен для безпроблемного выхода игрока из комнаты
        /// </summary>
        LeaveRoomP,
        /// <summary>
        /// Сообщение о выходе одного из игроков комнаты из игры
        /// </summary>
        UserLeaveRoom,
        /// <summary>
        /// Тот же самый метод, предназначен для безпроблемного выхода игрока из комнаты
        /// </summary>
        UserLeaveRoomP,
        /// <summary>
        /// Сообщение о входе в комнату
        /// </summary>
        JoinRoom,
        /// <summary>
        /// Тот же самый метод, предназначен для безпроблемного входа игрока из комнаты
        /// </summary>
        JoinRoomP,
        /// <summary>
        /// Сообщение о входе в комнату одного из игроков
        /// </summary>
        UserEnterRoom,
        /// <summary>
        /// Тот же самый метод, предназначен для безпроблемного входа игроков комнаты
        /// </summary>
        UserEnterRoomP,
        /// <summary>
        /// Запрос количества игроков сейчас в игре
        /// </summary>
        GetRoomUsersCount,
        /// <summary>
        /// Запрос списка игроков комнаты
        /// </summary>
        GetRoomUsers,
        /// <summary>
        /// Передача приватного сообщения
        /// </summary>
        AddMessage,
        /// <summary>
        /// Тот же самый метод, предназначен для получения сообщений без проблем
        /// </summary>
        AddMessageP,
        /// <summary>
        /// Запрос истории сообщений приватного канала
        /// </summary>
        GetChannelHistory
    }
}
