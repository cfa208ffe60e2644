/*
 * Holds an alliance record whose scalar properties are serialized, while its lists of users, mails
 * and polls sit in fields marked NonSerialized and are not carried through serialization. Identity
 * rests on Id alone: the instance Equals and GetHashCode overrides all route into the comparer
 * pair Equals(x, y) and GetHashCode(obj).
 */
namespace Entities
{
	[System.Serializable]
	public class Alliance : System.Collections.Generic.IEqualityComparer<Alliance>, System.IEquatable<Alliance>, IHasId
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
		public AllianceType Type { get; set; }

		/// <summary>
		/// EstablishmentDate
		/// </summary>
		public System.DateTime EstablishmentDate { get; set; }

		/// <summary>
		/// RatingLastWeek
		/// </summary>
		public long RatingLastWeek { get; set; }

		/// <summary>
		/// Language
		/// </summary>
		public string Language { get; set; }

		/// <summary>
		/// Users, Mails and Polls start null and stay null until a caller assigns them; after a
		/// round trip through serialization they are null again.
		/// </summary>
		[System.NonSerialized]
		private System.Collections.Generic.List<User> users = null;
		/// <summary>
		/// Users
		/// </summary>
		public virtual System.Collections.Generic.List<User> Users
		{
			get
			{
				return users;
			}
			set
			{
				users = value;
			}
		}

		[System.NonSerialized]
		private System.Collections.Generic.List<Mail> mails = null;
		/// <summary>
		/// Mails
		/// </summary>
		public virtual System.Collections.Generic.List<Mail> Mails
		{
			get
			{
				return mails;
			}
			set
			{
				mails = value;
			}
		}

		[System.NonSerialized]
		private System.Collections.Generic.List<Poll> polls = null;
		/// <summary>
		/// Polls
		/// </summary>
		public virtual System.Collections.Generic.List<Poll> Polls
		{
			get
			{
				return polls;
			}
			set
			{
				polls = value;
			}
		}

		public bool Equals(Alliance x, Alliance y)
		{
			// Either argument being null gives false, so even two nulls are not equal.
			if (x == null || y == null)
			{
				return false;
			}
			return x.Id == y.Id;
		}

		public int GetHashCode(Alliance obj)
		{
			return obj.Id;
		}

		public bool Equals(Alliance other)
		{
			return Equals(this, other);
		}

		public override int GetHashCode()
		{
			return GetHashCode(this);
		}

		public override bool Equals(object obj)
		{
			// A non-null object that is not an Alliance makes this cast throw InvalidCastException
			// instead of returning false.
			return Equals(this, (Alliance)obj);
		}
	}
}
