/*
 * Finds Package records among GetAll(): one by Id through FirstOrDefaultExt, or every package of a
 * given PackageType through WhereExt.
 */
using Entities;
using SharedLib.Data;

namespace SharedLib.Repositories
{
    public class PackageRepo : BaseRepo<Package>
    {
        public PackageRepo(RepoContainer repoContainer) :
            base(repoContainer)
        {
        }

        public Package GetById(int id)
        {
            return GetAll().FirstOrDefaultExt(x => x.Id == id);
        }

        public System.Collections.Generic.IEnumerable<Package> GetByType(PackageType type)
        {
            return GetAll().WhereExt(x => x.Type == type);
        }
    }
}
