using System;
using System.Collections.Generic;

namespace Entities
{
	/// <summary>
	/// Poll keyed by Id, optionally tied to a candidate user and an alliance; VoicesYes and
	/// VoicesNo are stored counts beside the UserPolls list.
	/// </summary>
	public class Poll : IEqualityComparer<Poll>, IEquatable<Poll>, IHasId
	{
		/// <summary>
		/// Id
		/// </summary>
		public int Id { get; set; }

		/// <summary>
		/// Type
		/// </summary>
		public PollType Type { get; set; }		

		/// <summary>
		/// StartDate
		/// </summary>
		public DateTime StartDate { get; set; }		

		/// <summary>
		/// CandidateUserId
		/// </summary>
		public int? CandidateUserId { get; set; }

		/// <summary>
		/// Only CandidateUserId persists; a null Id means there is no candidate.
		/// </summary>
		[NonSerialized]
		private User candidateUser;

		/// <summary>
		/// CandidateUser
		/// </summary>
		public virtual User CandidateUser
		{
			get 
			{ 
				return this.candidateUser; 
			}
			set
			{
				this.candidateUser = value; 
			}
		}

		/// <summary>
		/// ApplicationAllianceId
		/// </summary>
		public int? ApplicationAllianceId { get; set; }

		/// <summary>
		/// ApplicationAllianceId is nullable, so a null alliance is a valid state.
		/// </summary>
		[NonSerialized]
		private Alliance applicationAlliance;

		/// <summary>
		/// ApplicationAlliance
		/// </summary>
		public virtual Alliance ApplicationAlliance
		{
			get 
			{ 
				return this.applicationAlliance; 
			}
			set
			{
				 this.applicationAlliance = value; 
			}
		}

		/// <summary>
		/// VoicesYes
		/// </summary>
		public int VoicesYes { get; set; }

		/// <summary>
		/// VoicesNo
		/// </summary>
		public int VoicesNo { get; set; }

		/// <summary>
		/// Not serialized; UserPolls starts null and is null after deserialization.
		/// </summary>
		[NonSerialized]
		private List<UserPoll> userPolls = null;
		
		/// <summary>
		/// UserPolls
		/// </summary>
		public virtual List<UserPoll> UserPolls
		{
			get
			{
				return this.userPolls;
			}
			set
			{
				this.userPolls = value;
			}
		}

		/// <summary>
		/// Equality comparer
		/// </summary>
		public bool Equals(Poll x, Poll y)
		{
			// Null on either side yields false, including when both are null.
			if (x == null || y == null)
			{
				return false;
			}

			return x.Id == y.Id;
		}

		/// <summary>
		/// Custom hash function
		/// </summary>
		public int GetHashCode(Poll obj)
		{
			// Hash is Id, consistent with Id-only equality.
			return obj.Id;
		}

		/// <summary>
		/// IEquatable equality comparer
		/// </summary>
		public bool Equals(Poll other)
		{
			return Equals(this, other);
		}
		
		/// <summary>
		/// Override default hash function
		/// </summary>
		public override int GetHashCode()
		{
			return GetHashCode(this);
		}
		
		/// <summary>
		/// Override default equality comparer
		/// </summary>
		public override bool Equals(object obj)
		{
			// A direct cast, so another type throws InvalidCastException.
			return Equals(this, (Poll)obj);
		}
	}
}
