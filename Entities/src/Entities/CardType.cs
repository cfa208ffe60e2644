/*
 * Enumerates the card kinds, numbered 0 to 10 with no gaps, each with an EnumDescription key.
 */
namespace Entities
{
    public enum CardType
    {
        /// <summary>
        /// The member is named Alloys but its key is CardType.Alloy, so anything that looks up the
        /// key must use the singular form.
        /// </summary>
        [EnumDescription("CardType.Alloy")]
        Alloys = 0,
        [EnumDescription("CardType.Electronics")]
        Electronics = 1,
        [EnumDescription("CardType.Helium")]
        Helium = 2,
        [EnumDescription("CardType.Silver")]
        Silver = 3,
        [EnumDescription("CardType.Ship")]
        Ship = 4,
        [EnumDescription("CardType.Booster")]
        Booster = 5,
        [EnumDescription("CardType.Imperials")]
        Imperials = 6,
        [EnumDescription("CardType.DarkMatter")]
        DarkMatter = 7,
        [EnumDescription("CardType.SpaceStationProtection")]
        SpaceStationProtection = 8,
        [EnumDescription("CardType.PirateProtection")]
        PirateProtection = 9,
        [EnumDescription("CardType.Bonus")]
        Bonus = 10,
    }
}
