namespace Entities
{
	/// <summary>
	/// Resources sent from one user to another, keyed by Id; the help has arrived once ArrivalDate
	/// is reached. Amounts are long, unlike the double resources of User.
	/// </summary>
	[System.Serializable]
	public class UserHelp : System.Collections.Generic.IEqualityComparer<UserHelp>, System.IEquatable<UserHelp>, IHasId
	{
		/// <summary>
		/// Id
		/// </summary>
		public int Id { get; set; }

		/// <summary>
		/// FromUserId
		/// </summary>
		public int FromUserId { get; set; }

		/// <summary>
		/// ToUserId
		/// </summary>
		public int ToUserId { get; set; }

		/// <summary>
		/// DarkMatter
		/// </summary>
		public long DarkMatter { get; set; }

		/// <summary>
		/// Silver
		/// </summary>
		public long Silver { get; set; }

		/// <summary>
		/// Alloys
		/// </summary>
		public long Alloys { get; set; }

		/// <summary>
		/// Electronics
		/// </summary>
		public long Electronics { get; set; }

		/// <summary>
		/// Helium
		/// </summary>
		public long Helium { get; set; }

		/// <summary>
		/// StartDate
		/// </summary>
		public System.DateTime StartDate { get; set; }

		/// <summary>
		/// ArrivalDate
		/// </summary>
		public System.DateTime ArrivalDate { get; set; }

		public bool Equals(UserHelp x, UserHelp y)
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
		public int GetHashCode(UserHelp obj)
		{
			return obj.Id;
		}

		public bool Equals(UserHelp other)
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
			return Equals(this, (UserHelp)obj);
		}
	}
}
