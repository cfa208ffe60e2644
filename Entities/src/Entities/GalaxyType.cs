/*
 * Four galaxy shapes numbered 0 to 3; the member and its key both use the spelling Eleptical and
 * must stay matched.
 */
namespace Entities
{
    public enum GalaxyType
    {
        [EnumDescription("GalaxyType.Spiral")]
        Spiral = 0,
        [EnumDescription("GalaxyType.Eleptical")]
        Eleptical = 1,
        [EnumDescription("GalaxyType.Lenticular")]
        Lenticular = 2,
        [EnumDescription("GalaxyType.Irregular")]
        Irregular = 3
    }
}
