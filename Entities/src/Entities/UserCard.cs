namespace Entities
{
	/// <summary>
	/// Cards a user holds. Composite unique key (userId + cardId); Quantity is left out of
	/// equality.
	/// </summary>
	[System.Serializable]
	public class UserCard : System.Collections.Generic.IEqualityComparer<UserCard>, System.IEquatable<UserCard>
	{
		/// <summary>
		/// UserId
		/// </summary>
		public int UserId { get; set; }

		/// <summary>
		/// CardId
		/// </summary>
		public int CardId { get; set; }

		/// <summary>
		/// Quantity
		/// </summary>
		public double Quantity { get; set; }

		public bool Equals(UserCard x, UserCard y)
		{
			// Null on either side yields false.
			if (x == null || y == null)
			{
				return false;
			}
			return x.UserId == y.UserId && x.CardId == y.CardId;
		}

		/// <summary>
		/// Hashes the same key fields Equals compares.
		/// </summary>
		public int GetHashCode(UserCard obj)
		{
			return EntityHelper.GetHashOfIntegers(new int[] { obj.UserId, obj.CardId });
		}

		public bool Equals(UserCard other)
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
			return Equals(this, (UserCard)obj);
		}
	}
}
