namespace Chat
{
    /// <summary>
    /// Информация о пользователе чата
    /// </summary>
    public class ChatUser
    {
        /// <summary>
        /// Имя
        /// </summary>
        public string name { get; set; }
        /// <summary>
        /// Группа к которой относится игрок
        /// </summary>
        public Group Group { get; set; }

        /// <summary>
        /// Конструктор по умолчанию
        /// </summary>
        public ChatUser()
        { }

        /// <summary>
        /// The lowercase 'name' property is set from userName; its casing stays as it is because
        /// other code may bind to that exact name.
        /// </summary>
        public ChatUser(string userName, Group group)
        {
            name = userName;
            Group = group;
        }
    }
}
