/*
 * Describes a craftable item with its result iteration count, craft time in seconds, subcategory,
 * optional card and two numeric parameters, and links it to user craft items and to two receipt
 * lists. Most navigation members are NonSerialized, but the subcategory is held in a private
 * auto-property whose backing field carries no such mark. Identity is the Id alone.
 */
namespace Entities
{
	[System.Serializable]
	public class CraftItem : System.Collections.Generic.IEqualityComparer<CraftItem>, System.IEquatable<CraftItem>, IHasId
	{
		/// <summary>
		/// Id
		/// </summary>
		public int Id { get; set; }

		/// <summary>
		/// Type
		/// </summary>
		public CraftItemType Type { get; set; }

		/// <summary>
		/// ResultIterationCount
		/// </summary>
		public long ResultIterationCount { get; set; }

		/// <summary>
		/// CraftTimeSec
		/// </summary>
		public long CraftTimeSec { get; set; }

		/// <summary>
		/// SubcategoryId
		/// </summary>
		public int SubcategoryId { get; set; }

		/// <summary>
		/// Because this private auto-property has no NonSerialized mark, an assigned Subcategory is
		/// serialized along with the CraftItem, while Card and the lists are dropped.
		/// </summary>
		private Subcategory subcategory { get; set; }
		/// <summary>
		/// Subcategory
		/// </summary>
		public virtual Subcategory Subcategory
		{
			get
			{
				return subcategory;
			}
			set
			{
				subcategory = value;
			}
		}

		/// <summary>
		/// CardId
		/// </summary>
		public int? CardId { get; set; }

		/// <summary>
		/// Card and the nullable CardId are set independently, and neither setter updates the
		/// other.
		/// </summary>
		[System.NonSerialized]
		private Card card = null;
		/// <summary>
		/// Card
		/// </summary>
		public virtual Card Card
		{
			get
			{
				return card;
			}
			set
			{
				card = value;
			}
		}

		/// <summary>
		/// Param1
		/// </summary>
		public double Param1 { get; set; }

		/// <summary>
		/// Param2
		/// </summary>
		public double Param2 { get; set; }

		/// <summary>
		/// DurationSec
		/// </summary>
		public int? DurationSec { get; set; }

		[System.NonSerialized]
		private System.Collections.Generic.List<UserCraftItem> userCraftItems = null;
		/// <summary>
		/// UserCraftItems
		/// </summary>
		public virtual System.Collections.Generic.List<UserCraftItem> UserCraftItems
		{
			get
			{
				return userCraftItems;
			}
			set
			{
				userCraftItems = value;
			}
		}

		/// <summary>
		/// Receipts and ReceiptsReq are both lists of CraftItemReceipt, whose items each carry two
		/// CraftItem links; the two lists are separate fields and are filled independently.
		/// </summary>
		[System.NonSerialized]
		private System.Collections.Generic.List<CraftItemReceipt> receipts = null;
		/// <summary>
		/// Receipts
		/// </summary>
		public virtual System.Collections.Generic.List<CraftItemReceipt> Receipts
		{
			get
			{
				return receipts;
			}
			set
			{
				receipts = value;
			}
		}

		[System.NonSerialized]
		private System.Collections.Generic.List<CraftItemReceipt> receiptsReq = null;
		/// <summary>
		/// ReceiptsReq
		/// </summary>
		public virtual System.Collections.Generic.List<CraftItemReceipt> ReceiptsReq
		{
			get
			{
				return receiptsReq;
			}
			set
			{
				receiptsReq = value;
			}
		}

		/// <summary>
		/// Null on either side yields false; otherwise only Id is compared.
		/// </summary>
		public bool Equals(CraftItem x, CraftItem y)
		{
			if (x == null || y == null)
			{
				return false;
			}
			return x.Id == y.Id;
		}

		public int GetHashCode(CraftItem obj)
		{
			return obj.Id;
		}

		public bool Equals(CraftItem other)
		{
			return Equals(this, other);
		}

		public override int GetHashCode()
		{
			return GetHashCode(this);
		}

		public override bool Equals(object obj)
		{
			return Equals(this, (CraftItem)obj);
		}
	}
}
