/*
 * Five levels of resource richness numbered 0 to 4, rising from Poor to Rich, each with an
 * EnumDescription key.
 */
namespace Entities
{
    public enum ResourceWealthType
    {
        [EnumDescription("ResourceWealthType.Poor")]
        Poor = 0,
        [EnumDescription("ResourceWealthType.Mediocre")]
        Mediocre = 1,
        [EnumDescription("ResourceWealthType.Average")]
        Average = 2,
        [EnumDescription("ResourceWealthType.Secure")]
        Secure = 3,
        [EnumDescription("ResourceWealthType.Rich")]
        Rich = 4
    }
}
