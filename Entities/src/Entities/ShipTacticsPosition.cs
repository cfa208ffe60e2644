using System;
using System.Collections.Generic;

namespace Entities
{
	/// <summary>
	/// Contains info about ship on battle wave (static info, not related to hit points)
	/// Composite unique key (shipId + waveRowIndex + waveColumnIndex)
	/// </summary>
	public class ShipTacticsPosition : IEqualityComparer<ShipTacticsPosition>, IEquatable<ShipTacticsPosition>
	{
		/// <summary>
		/// ShipId
		/// </summary>
		public int ShipId { get; set; }

		/// <summary>
		/// Only ShipId identifies the ship in equality; the Ship object is not serialized.
		/// </summary>
		[NonSerialized]
		private Ship ship = null;

		/// <summary>
		/// Ship
		/// </summary>
		public virtual Ship Ship
		{
			get
			{
				return this.ship;
			}
			set
			{
				this.ship = value;
			}
		}

		/// <summary>
		/// WaveRowIndex
		/// </summary>
		public int WaveRowIndex { get; set; }

		/// <summary>
		/// WaveColumnIndex
		/// </summary>
		public int WaveColumnIndex { get; set; }

		/// <summary>
		/// Quantity
		/// </summary>
		public double Quantity { get; set; }

		/// <summary>
		/// Equality comparer
		/// </summary>
		public bool Equals(ShipTacticsPosition x, ShipTacticsPosition y)
		{
			// Null on either side yields false.
			if (x == null || y == null)
			{
				return false;
			}
			
			// Quantity is left out, so two positions with equal key but different quantities are
			// equal.
			return x.ShipId == y.ShipId && x.WaveColumnIndex == y.WaveColumnIndex && x.WaveRowIndex == y.WaveRowIndex;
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
			return Equals(this, (ShipTacticsPosition)obj);
		}

		/// <summary>
		/// Custom hash function
		/// </summary>
		public int GetHashCode(ShipTacticsPosition obj)
		{
			// Hashes the same three key fields Equals compares, keeping equal positions in one
			// bucket.
			return EntityHelper.GetHashOfIntegers(new int[] { obj.ShipId, obj.WaveColumnIndex, obj.WaveRowIndex });
		}

		/// <summary>
		/// IEquatable equality comparer
		/// </summary>
		public bool Equals(ShipTacticsPosition other)
		{
			return Equals(this, other);
		}
	}
}
