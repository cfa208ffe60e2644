namespace Entities
{
    /// <summary>
    /// All guidable types
    /// </summary>
    public enum GuideType
    {
        /// <summary>
        /// Explicit numbers, since guide steps may be stored or sent.
        /// </summary>
        UpgradeModule = 0,
        BuildModule = 1,
        StudyTechnology = 2,
        BuyImperials = 3
    }
}
