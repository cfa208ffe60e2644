using System;
using System.Collections.Generic;

namespace Entities
{
	/// <summary>
	/// Log Entry
	/// </summary>
	[Serializable]
	public class LogEntry : IEqualityComparer<LogEntry>, IEquatable<LogEntry>, IHasId
	{
		/// <summary>
		/// Date defaults to local time at construction.
		/// </summary>
		public LogEntry()
		{
			this.Date = DateTime.Now;
		}

		/// <summary>
		/// Throws NullReferenceException if user or productType is null; the product type is kept
		/// only as its short Name, without namespace.
		/// </summary>
		public LogEntry(User user, LogActionType type, int productId, Type productType, double positiveValue) : this()
		{
			// UserId and Platform are copied from user now, so later changes to that user do not
			// alter the entry.
			this.UserId = user.Id;
			this.Platform = user.Platform;
			this.Type = type;
			this.ProductId = productId;
			// Type.Name drops namespace and generic arguments, so two types with one short name
			// log alike.
			this.ProductTypeName = productType.Name;
			this.Quantity = positiveValue;
		}

		/// <summary>
		/// For callers that hold only the user's id; Platform stays Other since no User is given.
		/// </summary>
		public LogEntry(int userId, LogActionType type, int productId, Type productType, double positiveValue) : this()
		{
			this.UserId = userId;
			this.Type = type;
			this.ProductId = productId;
			this.ProductTypeName = productType.Name;
			this.Quantity = positiveValue;
		}

		/// <summary>
		/// ID
		/// </summary>
		public int Id { get; set; }

		/// <summary>
		/// Date
		/// </summary>
		public DateTime Date { get; set; }

		/// <summary>
		/// Platform
		/// </summary>
		public Platform Platform { get; set; }

		/// <summary>
		/// LogActionType
		/// </summary>
		public LogActionType Type { get; set; }

		/// <summary>
		/// UserId
		/// </summary>
		public int UserId { get; set; }

		/// <summary>
		/// Only UserId and ContragentId are kept when serialized; the User objects are dropped.
		/// </summary>
		[NonSerialized]
		private User user;

		/// <summary>
		/// User
		/// </summary>
		public virtual User User 
		{
			get { return user; }
			set
			{
				user = value;
			}
		}
		
		/// <summary>
		/// ContragentId
		/// </summary>
		public int? ContragentId { get; set; }

		[NonSerialized]
		private User contragent;

		/// <summary>
		/// Contragent
		/// </summary>
		public virtual User Contragent
		{
			get { return contragent; }
			set
			{
				contragent = value;
			}
		}

		/// <summary>
		/// ProductId
		/// </summary>
		public int ProductId { get; set; }

		/// <summary>
		/// ProductTypeName
		/// </summary>
		public string ProductTypeName { get; set; }

		/// <summary>
		/// Quantity
		/// </summary>
		public double Quantity { get; set; }

		/// <summary>
		/// ValueIMP
		/// </summary>
		public long ValueIMP { get; set; }
		
		/// <summary>
		/// ValueDarkMatter
		/// </summary>
		public double ValueDarkMatter { get; set; }

		/// <summary>
		/// ValueSilver
		/// </summary>
		public double ValueSilver { get; set; }

		/// <summary>
		/// ValueAlloys
		/// </summary>
		public double ValueAlloys { get; set; }

		/// <summary>
		/// ValueElectronics
		/// </summary>
		public double ValueElectronics { get; set; }

		/// <summary>
		/// ValueHelium
		/// </summary>
		public double ValueHelium { get; set; }

		/// <summary>
		/// RemainingIMP
		/// </summary>
		public long? RemainingIMP { get; set; }

		/// <summary>
		/// RemainingDarkMatter
		/// </summary>
		public double? RemainingDarkMatter { get; set; }

		/// <summary>
		/// RemainingSilver
		/// </summary>
		public double? RemainingSilver { get; set; }

		/// <summary>
		/// RemainingAlloys
		/// </summary>
		public double? RemainingAlloys { get; set; }

		/// <summary>
		/// RemainingElectronics
		/// </summary>
		public double? RemainingElectronics { get; set; }

		/// <summary>
		/// RemainingHelium
		/// </summary>
		public double? RemainingHelium { get; set; }

		/// <summary>
		/// Comment
		/// </summary>
		public string Comment { get; set; }

		/// <summary>
		/// Equality comparer
		/// </summary>
		public bool Equals(LogEntry x, LogEntry y)
		{
			// Null on either side yields false.
			if (x == null || y == null)
			{
				return false;
			}

			return x.Id == y.Id;
		}

		/// <summary>
		/// Custom hash function
		/// </summary>
		public int GetHashCode(LogEntry obj)
		{
			return obj.Id;
		}

		/// <summary>
		/// IEquatable equality comparer
		/// </summary>
		public bool Equals(LogEntry other)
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
			// A direct cast, so a non-LogEntry argument throws.
			return Equals(this, (LogEntry)obj);
		}
	}
}
