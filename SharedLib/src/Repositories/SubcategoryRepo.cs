/*
 * Finds Subcategory records among GetAll(): one by Id, or every subcategory whose Type equals the
 * given CategoryType.
 */
using Entities;
using SharedLib.Data;
using System.Collections.Generic;

namespace SharedLib.Repositories
{
    public class SubcategoryRepo : BaseRepo<Subcategory>
    {
        public SubcategoryRepo(RepoContainer repoContainer)
            : base(repoContainer)
        {
        }

        public Subcategory GetById(int id)
        {
            return GetAll().FirstOrDefaultExt(x => x.Id == id);
        }

        public IEnumerable<Subcategory> GetByCategoryType(CategoryType catType)
        {
            return GetAll().WhereExt(x => x.Type == catType);
        }
    }
}
