/*
 * Names the four defence kinds, numbered 0 to 3, each with an EnumDescription key of the form
 * ArmourType.Member.
 */
namespace Entities
{
    public enum ArmourType
    {
        [EnumDescription("ArmourType.EnergyShield")]
        EnergyShield = 0,
        [EnumDescription("ArmourType.HeavyArmour")]
        HeavyArmour = 1,
        [EnumDescription("ArmourType.AntiMissileSystem")]
        AntiMissileSystem = 2,
        [EnumDescription("ArmourType.ThermalShield")]
        ThermalShield = 3
    }
}
