/*
 * Kinds of craftable items numbered 0 to 11; None is 0, the default, and Card comes after the
 * materials.
 */
namespace Entities
{
    public enum CraftItemType
    {
        None = 0,
        DarkMatter = 1,
        Silver = 2,
        Alloys = 3,
        Electronics = 4,
        Helium = 5,
        Corundum = 6,
        Selitry = 7,
        Argentite = 8,
        Thorianite = 9,
        Unobtainium = 10,
        Card = 11
    }
}
