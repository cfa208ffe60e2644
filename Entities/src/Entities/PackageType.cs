/*
 * Shop package groups numbered 0 to 3, each with an EnumDescription key.
 */
namespace Entities
{
    public enum PackageType
    {
        [EnumDescription("PackageType.Resources")]
        Resources = 0,
        [EnumDescription("PackageType.Boosters")]
        Boosters = 1,
        [EnumDescription("PackageType.Ships")]
        Ships = 2,
        [EnumDescription("PackageType.Megapacks")]
        Megapacks = 3
    }
}
