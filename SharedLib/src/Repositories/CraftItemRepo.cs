/*
 * Looks up craft items by id, type or subcategory; the id and type lookups accept an optional item
 * set to search and fall back to GetAll() when it is null.
 */
using SharedLib;
using SharedLib.Data;
using System;
using System.Collections.Generic;
using Entities;

namespace SharedLib.Repositories
{
    public class CraftItemRepo : BaseRepo<CraftItem>
    {
        public CraftItemRepo(RepoContainer repoContainer)
            : base(repoContainer)
        {
        }

        public CraftItem GetById(int id, IEnumerable<CraftItem> whereSearch = null)
        {
            // A null set means every stored item is searched, while an empty set is searched as is
            // and finds nothing.
            if (whereSearch == null)
                whereSearch = GetAll();

            return whereSearch.FirstOrDefaultExt(x => x.Id == id);
        }

        public IEnumerable<CraftItem> GetByType(CraftItemType type, IEnumerable<CraftItem> whereSearch = null)
        {
            if (whereSearch == null)
                whereSearch = GetAll();

            return whereSearch.WhereExt(x => x.Type == type);
        }

        public IEnumerable<CraftItem> GetByCategory(Subcategory category)
        {
            return GetAll().WhereExt(x => x.SubcategoryId == category.Id);
        }
    }
}
