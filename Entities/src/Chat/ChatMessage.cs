namespace Chat
{
    /// <summary>
    /// Сообщения чата
    /// </summary>
    public class ChatMessage
    {
        /// <summary>
        /// Время отправки или приема сообщения
        /// </summary>
        public string Time { get; set; }
        /// <summary>
        /// Игрок отправивший сообщения.
        /// </summary>
        public string PlayerName { get; set; }
        /// <summary>
        /// Текст сообщения
        /// </summary>
        public string Message { get; set; }

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public ChatMessage()
        { }

        /// <summary>
        /// Time is kept as an already formatted string, so this constructor does no parsing or
        /// validation.
        /// </summary>
        public ChatMessage(string time, string playerName, string message)
        {
            Time = time;
            PlayerName = playerName;
            Message = message;
        }
    }
}
