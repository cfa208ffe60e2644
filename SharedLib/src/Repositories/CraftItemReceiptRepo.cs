/*
 * Finds CraftItemReceipt records among GetAll(): one by its Id, or every receipt whose CraftItemId
 * equals the given craft item Id. The second lookup returns a sequence, not a single receipt.
 */
using Entities;
using SharedLib.Data;
using System.Collections.Generic;

namespace SharedLib.Repositories
{
    public class CraftItemReceiptRepo : BaseRepo<CraftItemReceipt>
    {
        public CraftItemReceiptRepo(RepoContainer repoContainer) : base(repoContainer)
        {
        }

        public CraftItemReceipt GetById(int id)
        {
            return GetAll().FirstOrDefaultExt(x => x.Id == id);
        }

        public IEnumerable<CraftItemReceipt> GetByCraftItem(int craftItemId)
        {
            return GetAll().WhereExt(x => x.CraftItemId == craftItemId);
        }
    }
}
