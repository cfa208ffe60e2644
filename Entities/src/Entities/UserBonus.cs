namespace Entities
{
	/// <summary>
	/// Bonus a user holds, keyed by Id; a null ExpirationDate means the bonus does not expire.
	/// Only BonusId persists, the Bonus object is NonSerialized.
	/// </summary>
	[System.Serializable]
	public class UserBonus : System.Collections.Generic.IEqualityComparer<UserBonus>, System.IEquatable<UserBonus>, IHasId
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
		/// BonusId
		/// </summary>
		public int BonusId { get; set; }

		/// <summary>
		/// CurrentBonusValue
		/// </summary>
		public double CurrentBonusValue { get; set; }

		/// <summary>
		/// ExpirationDate
		/// </summary>
		public System.DateTime? ExpirationDate { get; set; }

		/// <summary>
		/// Only BonusId persists; the Bonus object is dropped on serialization.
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

		public bool Equals(UserBonus x, UserBonus y)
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
		public int GetHashCode(UserBonus obj)
		{
			return obj.Id;
		}

		public bool Equals(UserBonus other)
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
			return Equals(this, (UserBonus)obj);
		}
	}
}
