/*
 * Finds package items among all stored items: one by card and package together, every item of a
 * package, or one by id.
 */
using Entities;
using SharedLib.Data;
using System.Collections.Generic;

namespace SharedLib.Repositories {
    public class PackageItemRepo : BaseRepo<PackageItem> {
        public PackageItemRepo(RepoContainer repoContainer)
            : base(repoContainer) {
        }

        /// <summary>
        /// Both ids must match at once, and only a single item is returned even if several share
        /// the pair.
        /// </summary>
        public PackageItem GetPackageItem(int cardId, int packageId)
        {
            return GetAll().FirstOrDefaultExt(x => x.CardId == cardId && x.PackageId == packageId);
        }

        public IEnumerable<PackageItem> GetPackageItems(int packageId) {
            return GetAll().WhereExt(x => x.PackageId == packageId);
        }

        public PackageItem GetById(int id) {
            return GetAll().FirstOrDefaultExt(x => x.Id == id);
        }
    }
}
