namespace Entities
{
	/// <summary>
	/// Mail keyed by Id; SenderId and AllianceId are null for system mail and for mail outside an
	/// alliance.
	/// </summary>
	[System.Serializable]
	public class Mail : System.Collections.Generic.IEqualityComparer<Mail>, System.IEquatable<Mail>, IHasId
	{
		/// <summary>
		/// Id
		/// </summary>
		public int Id { get; set; }

		/// <summary>
		/// Type
		/// </summary>
		public MailType Type { get; set; }

		/// <summary>
		/// SenderType
		/// </summary>
		public MailSenderType SenderType { get; set; }

		/// <summary>
		/// SubjectType
		/// </summary>
		public MailSubjectType SubjectType { get; set; }

		/// <summary>
		/// SenderId
		/// </summary>
		public int? SenderId { get; set; }

		/// <summary>
		/// SenderName
		/// </summary>
		public string SenderName { get; set; }

		/// <summary>
		/// ReceiverId
		/// </summary>
		public int ReceiverId { get; set; }

		/// <summary>
		/// AllianceId
		/// </summary>
		public int? AllianceId { get; set; }

		/// <summary>
		/// Topic
		/// </summary>
		public string Topic { get; set; }

		/// <summary>
		/// Content
		/// </summary>
		public string Content { get; set; }

		/// <summary>
		/// SendDate
		/// </summary>
		public System.DateTime SendDate { get; set; }

		/// <summary>
		/// IsViewed
		/// </summary>
		public bool IsViewed { get; set; }

		/// <summary>
		/// IsDeleted
		/// </summary>
		public bool IsDeleted { get; set; }

		/// <summary>
		/// IsAllianceOfferAccepted
		/// </summary>
		public bool IsAllianceOfferAccepted { get; set; }

		public bool Equals(Mail x, Mail y)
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
		public int GetHashCode(Mail obj)
		{
			return obj.Id;
		}

		public bool Equals(Mail other)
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
			return Equals(this, (Mail)obj);
		}
	}
}
