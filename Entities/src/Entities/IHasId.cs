namespace Entities
{
    /// <summary>
    /// уникальный ключ
    /// </summary>
    public interface IHasId
    {
        /// <summary>
        /// уникальный ключ
        /// </summary>
        int Id { get; set; }
    }
}
