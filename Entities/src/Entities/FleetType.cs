/*
 * Fleet formations numbered 0 to 7, each with an EnumDescription key; BonusType codes 24 to 31
 * follow this same order, one creation ability per member.
 */
namespace Entities
{
    public enum FleetType
    {
        [EnumDescription("FleetType.Company")]
        Company = 0,
        [EnumDescription("FleetType.Division")]
        Division = 1,
        [EnumDescription("FleetType.Regiment")]
        Regiment = 2,
        [EnumDescription("FleetType.Brigade")]
        Brigade = 3,
        [EnumDescription("FleetType.Corps")]
        Corps = 4,
        [EnumDescription("FleetType.Army")]
        Army = 5,
        [EnumDescription("FleetType.Front")]
        Front = 6,
        [EnumDescription("FleetType.Base")]
        Base = 7
    }
}
