/*
 * Links a CraftItem to a required CraftItem with a quantity, storing each end both as an int id
 * and as a NonSerialized object reference. Serialization therefore keeps the ids and the quantity
 * but drops both references. Equality and hashing use Id alone.
 */
namespace Entities
{
	[System.Serializable]
	public class CraftItemReceipt : System.Collections.Generic.IEqualityComparer<CraftItemReceipt>, System.IEquatable<CraftItemReceipt>, IHasId
	{
		/// <summary>
		/// Id
		/// </summary>
		public int Id { get; set; }

		/// <summary>
		/// CraftItemId
		/// </summary>
		public int CraftItemId { get; set; }

		[System.NonSerialized]
		private CraftItem craftItem = null;
		/// <summary>
		/// CraftItem
		/// </summary>
		public virtual CraftItem CraftItem
		{
			get
			{
				return craftItem;
			}
			set
			{
				craftItem = value;
			}
		}

		/// <summary>
		/// ReqCraftItemId
		/// </summary>
		public int ReqCraftItemId { get; set; }

		/// <summary>
		/// ReqCraftItem and ReqCraftItemId are set independently; both ids are non-nullable ints,
		/// so every receipt carries a value for both ends.
		/// </summary>
		[System.NonSerialized]
		private CraftItem reqCraftItem = null;
		/// <summary>
		/// ReqCraftItem
		/// </summary>
		public virtual CraftItem ReqCraftItem
		{
			get
			{
				return reqCraftItem;
			}
			set
			{
				reqCraftItem = value;
			}
		}

		/// <summary>
		/// Quantity
		/// </summary>
		public long Quantity { get; set; }

		public bool Equals(CraftItemReceipt x, CraftItemReceipt y)
		{
			if (x == null || y == null)
			{
				return false;
			}
			return x.Id == y.Id;
		}

		/// <summary>
		/// The hash equals the Id, so Id 3 gives 3.
		/// </summary>
		public int GetHashCode(CraftItemReceipt obj)
		{
			return obj.Id;
		}

		public bool Equals(CraftItemReceipt other)
		{
			return Equals(this, other);
		}

		public override int GetHashCode()
		{
			return GetHashCode(this);
		}

		public override bool Equals(object obj)
		{
			return Equals(this, (CraftItemReceipt)obj);
		}
	}
}
