namespace Entities
{
	/// <summary>
	/// Craft item a user owns or is crafting, keyed by Id; rows with UnderConstructionQuantity above
	/// zero are still being crafted until ConstructionEndDate.
	/// </summary>
	[System.Serializable]
	public class UserCraftItem : System.Collections.Generic.IEqualityComparer<UserCraftItem>, System.IEquatable<UserCraftItem>, IHasId
	{
		/// <summary>
		/// Id
		/// </summary>
		public int Id { get; set; }

		/// <summary>
		/// UserId
		/// </summary>
		public int UserId { get; set; }

		/// <summary>
		/// CraftItemId
		/// </summary>
		public int CraftItemId { get; set; }

		/// <summary>
		/// Quantity
		/// </summary>
		public double Quantity { get; set; }

		/// <summary>
		/// UnderConstructionQuantity
		/// </summary>
		public long UnderConstructionQuantity { get; set; }

		/// <summary>
		/// ConstructionEndDate
		/// </summary>
		public System.DateTime ConstructionEndDate { get; set; }

		public bool Equals(UserCraftItem x, UserCraftItem y)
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
		public int GetHashCode(UserCraftItem obj)
		{
			return obj.Id;
		}

		public bool Equals(UserCraftItem other)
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
			return Equals(this, (UserCraftItem)obj);
		}
	}
}
