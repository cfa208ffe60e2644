/*
 * Names the four weapon kinds, numbered 0 to 3, each with an EnumDescription key of the form
 * ArmamentType.Member.
 */
namespace Entities
{
    public enum ArmamentType
    {
        [EnumDescription("ArmamentType.Laser")]
        Laser = 0,
        [EnumDescription("ArmamentType.Blaster")]
        Blaster = 1,
        [EnumDescription("ArmamentType.HeavyGun")]
        HeavyGun = 2,
        [EnumDescription("ArmamentType.Missile")]
        Missile = 3
    }
}
