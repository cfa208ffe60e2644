/*
 * Models a card with a quantity, a CostImp and an optional bonus, plus the user cards, four
 * separate shop item lists, package items and craft items that point to it. Every navigation
 * member, including the single Bonus, sits in a NonSerialized field, so only scalar properties
 * such as BonusId survive serialization. Equality and hashing use Id only, through the comparer
 * pair that the instance overrides call.
 */
namespace Entities
{
	[System.Serializable]
	public class Card : System.Collections.Generic.IEqualityComparer<Card>, System.IEquatable<Card>, IHasId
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
		/// Type
		/// </summary>
		public CardType Type { get; set; }

		/// <summary>
		/// Quantity
		/// </summary>
		public long Quantity { get; set; }

		/// <summary>
		/// CostImp
		/// </summary>
		public long CostImp { get; set; }

		/// <summary>
		/// BonusId
		/// </summary>
		public int? BonusId { get; set; }

		/// <summary>
		/// Bonus is kept beside the nullable BonusId, and neither setter updates the other, so
		/// setting one leaves the other unchanged. Unlike the lists, this property is not virtual.
		/// </summary>
		[System.NonSerialized]
		private Bonus bonus = null;
		/// <summary>
		/// Bonus
		/// </summary>
		public Bonus Bonus
		{
			get
			{
				return bonus;
			}
			set
			{
				bonus = value;
			}
		}

		[System.NonSerialized]
		private System.Collections.Generic.List<UserCard> userCards = null;
		/// <summary>
		/// UserCards
		/// </summary>
		public virtual System.Collections.Generic.List<UserCard> UserCards
		{
			get
			{
				return userCards;
			}
			set
			{
				userCards = value;
			}
		}

		/// <summary>
		/// ShopItems1 to ShopItems4 are four independent lists of the same ShopItem type, each with
		/// its own field, and assigning one does not touch the others.
		/// </summary>
		[System.NonSerialized]
		private System.Collections.Generic.List<ShopItem> shopItems1 = null;
		/// <summary>
		/// ShopItems1
		/// </summary>
		public virtual System.Collections.Generic.List<ShopItem> ShopItems1
		{
			get
			{
				return shopItems1;
			}
			set
			{
				shopItems1 = value;
			}
		}

		[System.NonSerialized]
		private System.Collections.Generic.List<ShopItem> shopItems2 = null;
		/// <summary>
		/// ShopItems2
		/// </summary>
		public virtual System.Collections.Generic.List<ShopItem> ShopItems2
		{
			get
			{
				return shopItems2;
			}
			set
			{
				shopItems2 = value;
			}
		}

		[System.NonSerialized]
		private System.Collections.Generic.List<ShopItem> shopItems3 = null;
		/// <summary>
		/// ShopItems3
		/// </summary>
		public virtual System.Collections.Generic.List<ShopItem> ShopItems3
		{
			get
			{
				return shopItems3;
			}
			set
			{
				shopItems3 = value;
			}
		}

		[System.NonSerialized]
		private System.Collections.Generic.List<ShopItem> shopItems4 = null;
		/// <summary>
		/// ShopItems4
		/// </summary>
		public virtual System.Collections.Generic.List<ShopItem> ShopItems4
		{
			get
			{
				return shopItems4;
			}
			set
			{
				shopItems4 = value;
			}
		}

		[System.NonSerialized]
		private System.Collections.Generic.List<PackageItem> packageItems = null;
		/// <summary>
		/// PackageItems
		/// </summary>
		public virtual System.Collections.Generic.List<PackageItem> PackageItems
		{
			get
			{
				return packageItems;
			}
			set
			{
				packageItems = value;
			}
		}

		[System.NonSerialized]
		private System.Collections.Generic.List<CraftItem> craftItems = null;
		/// <summary>
		/// CraftItems
		/// </summary>
		public virtual System.Collections.Generic.List<CraftItem> CraftItems
		{
			get
			{
				return craftItems;
			}
			set
			{
				craftItems = value;
			}
		}

		/// <summary>
		/// Returns false when either side is null; otherwise two cards with equal Id are equal even
		/// if Name, Quantity or CostImp differ.
		/// </summary>
		public bool Equals(Card x, Card y)
		{
			if (x == null || y == null)
			{
				return false;
			}
			return x.Id == y.Id;
		}

		/// <summary>
		/// Returning Id keeps hashes consistent with Equals: every card with Id 12 hashes to 12.
		/// </summary>
		public int GetHashCode(Card obj)
		{
			return obj.Id;
		}

		public bool Equals(Card other)
		{
			return Equals(this, other);
		}

		public override int GetHashCode()
		{
			return GetHashCode(this);
		}

		public override bool Equals(object obj)
		{
			// Because of the cast, passing a non-Card object throws InvalidCastException.
			return Equals(this, (Card)obj);
		}
	}
}
