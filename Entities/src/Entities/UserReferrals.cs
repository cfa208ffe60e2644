namespace Entities
{
	/// <summary>
	/// Referral invitation sent by a user, keyed by Id; Email is the invited address.
	/// </summary>
	[System.Serializable]
	public class UserReferrals : System.Collections.Generic.IEqualityComparer<UserReferrals>, System.IEquatable<UserReferrals>, IHasId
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
		/// Email
		/// </summary>
		public string Email { get; set; }

		public bool Equals(UserReferrals x, UserReferrals y)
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
		public int GetHashCode(UserReferrals obj)
		{
			return obj.Id;
		}

		public bool Equals(UserReferrals other)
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
			return Equals(this, (UserReferrals)obj);
		}
	}
}
