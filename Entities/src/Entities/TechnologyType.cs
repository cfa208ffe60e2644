/*
 * Technology branches numbered from 1, so the enum's default of 0 matches no member.
 */
namespace Entities
{
    public enum TechnologyType
    {
        [EnumDescription("TechnologyType.Fundamental")]
        Fundamental = 1,
        [EnumDescription("TechnologyType.Modules")]
        Modules = 2,
        [EnumDescription("TechnologyType.Ships")]
        Ships = 3,
        [EnumDescription("TechnologyType.Diplomacy")]
        Diplomacy = 4
    }
}
