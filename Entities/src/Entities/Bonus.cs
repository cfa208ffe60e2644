/*
 * Describes a bonus by type, value, alliance flag and optional duration in hours, and links it to
 * the cards, user bonuses, technologies and module components that refer to it. All four link
 * lists are NonSerialized fields, so a serialized copy keeps only the scalar properties. Two Bonus
 * objects are equal when their Id matches, whatever their other values.
 */
namespace Entities
{
	[System.Serializable]
	public class Bonus : System.Collections.Generic.IEqualityComparer<Bonus>, System.IEquatable<Bonus>, IHasId
	{
		/// <summary>
		/// Id
		/// </summary>
		public int Id { get; set; }

		/// <summary>
		/// Type
		/// </summary>
		public BonusType Type { get; set; }

		/// <summary>
		/// Value
		/// </summary>
		public double Value { get; set; }

		/// <summary>
		/// IsForAlliance
		/// </summary>
		public bool IsForAlliance { get; set; }

		/// <summary>
		/// DurationHour
		/// </summary>
		public float? DurationHour { get; set; }

		/// <summary>
		/// Each link list is null until assigned, so readers must check for null before iterating.
		/// </summary>
		[System.NonSerialized]
		private System.Collections.Generic.List<Card> cards = null;
		/// <summary>
		/// Cards
		/// </summary>
		public virtual System.Collections.Generic.List<Card> Cards
		{
			get
			{
				return cards;
			}
			set
			{
				cards = value;
			}
		}

		[System.NonSerialized]
		private System.Collections.Generic.List<UserBonus> userBonuses = null;
		/// <summary>
		/// UserBonuses
		/// </summary>
		public virtual System.Collections.Generic.List<UserBonus> UserBonuses
		{
			get
			{
				return userBonuses;
			}
			set
			{
				userBonuses = value;
			}
		}

		[System.NonSerialized]
		private System.Collections.Generic.List<Technology> technologies = null;
		/// <summary>
		/// Technologies
		/// </summary>
		public virtual System.Collections.Generic.List<Technology> Technologies
		{
			get
			{
				return technologies;
			}
			set
			{
				technologies = value;
			}
		}

		[System.NonSerialized]
		private System.Collections.Generic.List<ModuleComponents> moduleComponents = null;
		/// <summary>
		/// ModuleComponents
		/// </summary>
		public virtual System.Collections.Generic.List<ModuleComponents> ModuleComponents
		{
			get
			{
				return moduleComponents;
			}
			set
			{
				moduleComponents = value;
			}
		}

		public bool Equals(Bonus x, Bonus y)
		{
			if (x == null || y == null)
			{
				return false;
			}
			return x.Id == y.Id;
		}

		/// <summary>
		/// The hash is the Id itself, so Id 7 hashes to 7, which keeps it consistent with Equals(x,
		/// y); a null argument throws NullReferenceException.
		/// </summary>
		public int GetHashCode(Bonus obj)
		{
			return obj.Id;
		}

		public bool Equals(Bonus other)
		{
			return Equals(this, other);
		}

		public override int GetHashCode()
		{
			return GetHashCode(this);
		}

		public override bool Equals(object obj)
		{
			// A null argument passes the cast and yields false; an object of another type throws
			// InvalidCastException.
			return Equals(this, (Bonus)obj);
		}
	}
}
