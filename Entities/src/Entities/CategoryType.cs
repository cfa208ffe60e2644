/*
 * Item categories, where None is 0, the default, and CraftItems is the only real category.
 */
namespace Entities
{
    public enum CategoryType
    {
        None = 0,
        CraftItems = 1
    }
}
