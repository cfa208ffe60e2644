namespace Entities
{
	/// <summary>
	/// Marks that a user has voted in a poll. Composite unique key (userId + pollId).
	/// </summary>
	[System.Serializable]
	public class UserPoll : System.Collections.Generic.IEqualityComparer<UserPoll>, System.IEquatable<UserPoll>
	{
		/// <summary>
		/// UserId
		/// </summary>
		public int UserId { get; set; }

		/// <summary>
		/// PollId
		/// </summary>
		public int PollId { get; set; }

		public bool Equals(UserPoll x, UserPoll y)
		{
			// Null on either side yields false.
			if (x == null || y == null)
			{
				return false;
			}
			return x.UserId == y.UserId && x.PollId == y.PollId;
		}

		/// <summary>
		/// Hashes the same key fields Equals compares.
		/// </summary>
		public int GetHashCode(UserPoll obj)
		{
			return EntityHelper.GetHashOfIntegers(new int[] { obj.UserId, obj.PollId });
		}

		public bool Equals(UserPoll other)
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
			return Equals(this, (UserPoll)obj);
		}
	}
}
