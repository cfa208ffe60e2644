/*
 * Finds shop items by id, or by product name or service item id compared case-insensitively by
 * upper-casing both sides.
 */
using SharedLib;
using SharedLib.Data;
using System;
using System.Linq;
using Entities;

namespace SharedLib.Repositories
{
	public class ShopItemRepo : BaseRepo<ShopItem>
	{
		public ShopItemRepo(RepoContainer repoContainer)
			: base(repoContainer)
		{
		}

		public ShopItem GetById(int id)
		{
		    return GetAll().FirstOrDefaultExt(x => x.Id == id);
		}

	    public ShopItem GetByProductName(string productName)
	    {
	        // For example, "gold pack" matches a stored Name of "Gold Pack", and a single matching
	        // item is returned.
	        return GetAll().ToList().FirstOrDefaultExt(x => x.Name.ToUpper() == productName.ToUpper());
	    }

	    public ShopItem GetByServiceShopItemId(string serviceShopItemId)
	    {
	        return GetAll().ToList().FirstOrDefaultExt(x => x.ServiceShopItemId.ToUpper() == serviceShopItemId.ToUpper());
	    }
	}
}
