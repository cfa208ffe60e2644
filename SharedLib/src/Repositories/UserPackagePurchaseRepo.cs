/*
 * Per-user package purchase records, looked up by user and package, by user, or by id, filtered in
 * memory over GetAll.
 */
using System.Collections.Generic;
using SharedLib.Data;
using Entities;

namespace SharedLib.Repositories
{
    public class UserPackagePurchaseRepo : BaseRepo<UserPackagePurchase>
    {
        public UserPackagePurchaseRepo(RepoContainer repoContainer) : base(repoContainer)
        {
            
        }
        public UserPackagePurchase GetUserPackagePurchase(int userId, int packageId)
        {
            // If several records share the same user and package, only the first returned by
            // GetAll is used.
            return GetAll().FirstOrDefaultExt(x => x.UserId == userId && x.PackageId == packageId);
        }

        public IEnumerable<UserPackagePurchase> GetUserPackagePurchases(int userId)
        {
            return GetAll().WhereExt(x => x.UserId == userId);
        }

        public UserPackagePurchase GetById(int id)
        {
            return GetAll().FirstOrDefaultExt(x => x.Id == id);
        }
    }
}
