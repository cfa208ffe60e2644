/*
 * Records a quantity of one card inside one package, keeping PackageId and CardId as serialized
 * ints and the Card and Package objects as NonSerialized references that come back null after
 * serialization. Two items are equal exactly when their Id values match.
 */
namespace Entities
{
	[System.Serializable]
	public class PackageItem : System.Collections.Generic.IEqualityComparer<PackageItem>, System.IEquatable<PackageItem>, IHasId
	{
		/// <summary>
		/// Id
		/// </summary>
		public int Id { get; set; }

		/// <summary>
		/// PackageId
		/// </summary>
		public int PackageId { get; set; }

		/// <summary>
		/// CardId
		/// </summary>
		public int CardId { get; set; }

		/// <summary>
		/// Quantity
		/// </summary>
		public long Quantity { get; set; }

		/// <summary>
		/// Card and Package are not virtual, unlike the list properties on the other entities, and
		/// each setter only stores the reference.
		/// </summary>
		[System.NonSerialized]
		private Card card = null;
		/// <summary>
		/// Card
		/// </summary>
		public Card Card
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

		[System.NonSerialized]
		private Package package = null;
		/// <summary>
		/// Package
		/// </summary>
		public Package Package
		{
			get
			{
				return package;
			}
			set
			{
				package = value;
			}
		}

		public bool Equals(PackageItem x, PackageItem y)
		{
			if (x == null || y == null)
			{
				return false;
			}
			return x.Id == y.Id;
		}

		public int GetHashCode(PackageItem obj)
		{
			return obj.Id;
		}

		public bool Equals(PackageItem other)
		{
			return Equals(this, other);
		}

		public override int GetHashCode()
		{
			return GetHashCode(this);
		}

		public override bool Equals(object obj)
		{
			return Equals(this, (PackageItem)obj);
		}
	}
}
