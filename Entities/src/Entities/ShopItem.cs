namespace Entities
{
	/// <summary>
	/// Shop offer keyed by Id; ServiceShopItemId is the store's product id. Card1Id is required,
	/// Card2Id to Card4Id are optional.
	/// </summary>
	[System.Serializable]
	public class ShopItem : System.Collections.Generic.IEqualityComparer<ShopItem>, System.IEquatable<ShopItem>, IHasId
	{
		/// <summary>
		/// Id
		/// </summary>
		public int Id { get; set; }

		/// <summary>
		/// Name
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// ServiceShopItemId
		/// </summary>
		public string ServiceShopItemId { get; set; }

		/// <summary>
		/// CostUSD
		/// </summary>
		public float CostUSD { get; set; }

		/// <summary>
		/// Card1Id
		/// </summary>
		public int Card1Id { get; set; }

		/// <summary>
		/// Card2Id
		/// </summary>
		public int? Card2Id { get; set; }

		/// <summary>
		/// Card3Id
		/// </summary>
		public int? Card3Id { get; set; }

		/// <summary>
		/// Card4Id
		/// </summary>
		public int? Card4Id { get; set; }

		public bool Equals(ShopItem x, ShopItem y)
		{
			// Null on either side yields false.
			if (x == null || y == null)
			{
				return false;
			}
			return x.Id == y.Id;
		}

		/// <summary>
		/// Hash is the Id, in step with Id-only equality.
		/// </summary>
		public int GetHashCode(ShopItem obj)
		{
			return obj.Id;
		}

		public bool Equals(ShopItem other)
		{
			return Equals(this, other);
		}

		public override int GetHashCode()
		{
			return GetHashCode(this);
		}

		public override bool Equals(object obj)
		{
			// A direct cast, so comparing with another type throws.
			return Equals(this, (ShopItem)obj);
		}
	}
}
