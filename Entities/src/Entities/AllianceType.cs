/*
 * Lists the four alliance forms, numbered 0 to 3, each with an EnumDescription key made of the
 * type name and the member name.
 */
namespace Entities
{
    public enum AllianceType
    {
        [EnumDescription("AllianceType.Anarchy")]
        Anarchy = 0,
        [EnumDescription("AllianceType.Democratic")]
        Democratic = 1,
        [EnumDescription("AllianceType.Socialism")]
        Socialism = 2,
        [EnumDescription("AllianceType.Dictatorship")]
        Dictatorship = 3
    }
}
