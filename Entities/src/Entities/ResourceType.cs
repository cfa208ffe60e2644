/*
 * The five resources, numbered 0 to 4, whose description keys use the shared prefix Common rather
 * than the type name.
 */
namespace Entities
{
    public enum ResourceType
    {
        [EnumDescription("Common.DarkMatter")]
        DarkMatter = 0,
        [EnumDescription("Common.Silver")]
        Silver = 1,
        [EnumDescription("Common.Alloys")]
        Alloys = 2,
        [EnumDescription("Common.Electronics")]
        Electronics = 3,
        [EnumDescription("Common.Helium")]
        Helium = 4
    }
}
