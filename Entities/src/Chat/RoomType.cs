namespace Chat
{
    /// <summary>
    /// Типы групповых чатов игр
    /// </summary>
    public enum RoomType
    {
        /// <summary>
        /// Комната альянса
        /// </summary>
        Alliance,
        /// <summary>
        /// Приватные комнаты
        /// </summary>
        Private,
        /// <summary>
        /// Комната корпорации
        /// </summary>
        Corporation,
        /// <summary>
        /// Публичный 
        /// </summary>
        Public
    }
}
