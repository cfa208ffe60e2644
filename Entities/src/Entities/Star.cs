namespace Entities
{
	/// <summary>
	/// Star of a galaxy map keyed by Id, with its resource stock; ResourcesAttritionDate is null
	/// until set.
	/// </summary>
	[System.Serializable]
	public class Star : System.Collections.Generic.IEqualityComparer<Star>, System.IEquatable<Star>, IHasId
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
		public StarType Type { get; set; }

		/// <summary>
		/// GalaxyId
		/// </summary>
		public int GalaxyId { get; set; }

		/// <summary>
		/// CoordX
		/// </summary>
		public int CoordX { get; set; }

		/// <summary>
		/// CoordY
		/// </summary>
		public int CoordY { get; set; }

		/// <summary>
		/// ResourceWealthType
		/// </summary>
		public ResourceWealthType ResourceWealthType { get; set; }

		/// <summary>
		/// DarkMatter
		/// </summary>
		public double DarkMatter { get; set; }

		/// <summary>
		/// Silver
		/// </summary>
		public double Silver { get; set; }

		/// <summary>
		/// Alloys
		/// </summary>
		public double Alloys { get; set; }

		/// <summary>
		/// Electronics
		/// </summary>
		public double Electronics { get; set; }

		/// <summary>
		/// Helium
		/// </summary>
		public double Helium { get; set; }

		/// <summary>
		/// ResourcesAttritionDate
		/// </summary>
		public System.DateTime? ResourcesAttritionDate { get; set; }

		public bool Equals(Star x, Star y)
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
		public int GetHashCode(Star obj)
		{
			return obj.Id;
		}

		public bool Equals(Star other)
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
			return Equals(this, (Star)obj);
		}
	}
}
