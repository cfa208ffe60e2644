namespace Chat
{
    /// <summary>
    /// Группа к которой может относиться пользователь 
    /// </summary>
    public enum Group
    {
        /// <summary>
        /// Супер - админ.
        /// </summary>
        SuperAdmin,
        /// <summary>
        /// Админ.
        /// </summary>
        Admin,
        /// <summary>
        /// Модератор.
        /// </summary>
        Moderator,
        /// <summary>
        /// Пользователь короой не назначенно роли.
        /// </summary>
        User
    }
}
