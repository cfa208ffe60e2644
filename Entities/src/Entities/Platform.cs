namespace Entities
{
    /// <summary>
    /// Названи€ платформ
    /// </summary>
    public enum Platform
    {
        /// <summary>
        /// ѕлатформы не созданной или удалЄнной из игры.
        /// </summary>
        Other,
        /// <summary>
        /// ¬ерси€ дл€ ќ— Windows
        /// </summary>
        Windows,
        /// <summary>
        /// ¬ерси€ дл€ ќ— Android
        /// </summary>
        Android,
        /// <summary>
        /// ¬ерси€ дл€ ќ— iOS
        /// </summary>
        iOS,
        /// <summary>
        /// ¬ерси€ дл€ ќ— PC
        /// </summary>
        PC,
        /// <summary>
        /// ¬ерси€ дл€ ќ— WebGL
        /// </summary>
        WebGL,
        /// <summary>
        /// ¬ерси€ дл€ ќ— Mac
        /// </summary>
        Mac
    }
}
