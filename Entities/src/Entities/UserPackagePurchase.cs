namespace Entities
{
	/// <summary>
	/// Purchases of one package by one user, keyed by Id.
	/// </summary>
	[System.Serializable]
	public class UserPackagePurchase : System.Collections.Generic.IEqualityComparer<UserPackagePurchase>, System.IEquatable<UserPackagePurchase>, IHasId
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
		/// PackageId
		/// </summary>
		public int PackageId { get; set; }

		/// <summary>
		/// PackagePurchasesCountPerMonth
		/// </summary>
		public int PackagePurchasesCountPerMonth { get; set; }

		/// <summary>
		/// LastPurchaseDateTime
		/// </summary>
		public System.DateTime LastPurchaseDateTime { get; set; }

		public bool Equals(UserPackagePurchase x, UserPackagePurchase y)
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
		public int GetHashCode(UserPackagePurchase obj)
		{
			return obj.Id;
		}

		public bool Equals(UserPackagePurchase other)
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
			return Equals(this, (UserPackagePurchase)obj);
		}
	}
}
