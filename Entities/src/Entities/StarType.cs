/*
 * Five star kinds numbered 0 to 4, each with a StarType-prefixed EnumDescription key.
 */
namespace Entities
{
    public enum StarType
    {
        [EnumDescription("StarType.BlueSuperGiant")]
        BlueSuperGiant = 0,
        [EnumDescription("StarType.YellowGiant")]
        YellowGiant = 1,
        [EnumDescription("StarType.RedDwarf")]
        RedDwarf = 2,
        [EnumDescription("StarType.WhiteDwarf")]
        WhiteDwarf = 3,
        [EnumDescription("StarType.BlackHole")]
        BlackHole = 4
    }
}
