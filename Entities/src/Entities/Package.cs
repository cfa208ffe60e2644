using System;
using System.Collections.Generic;

namespace Entities
{
	/// <summary>
	/// Shop package keyed by Id; item and purchase lists are NonSerialized.
	/// </summary>
	[Serializable]
	public class Package : IEqualityComparer<Package>, IEquatable<Package>, IHasId
	{
		/// <summary>
		/// StartDate defaults to local construction time, so a new package is treated as starting
		/// now unless it is set.
		/// </summary>
		public Package()
		{
			this.StartDate = DateTime.Now;
		}

		/// <summary>
		/// Id
		/// </summary>
		public int Id { get; set; }

		/// <summary>
		/// Name
		/// </summary>
		public string Name { get; set; }

		/// <summary>
		/// CostImp
		/// </summary>
		public long CostImp { get; set; }

		/// <summary>
		/// MinSpaceStationLevel
		/// </summary>
		public int MinSpaceStationLevel { get; set; }

		/// <summary>
		/// MaxSpaceStationLevel
		/// </summary>
		public int? MaxSpaceStationLevel { get; set; }

		/// <summary>
		/// MaxPurchasesPerMonth
		/// </summary>
		public int? MaxPurchasesPerMonth { get; set; }

		/// <summary>
		/// PurchaseTimeMin
		/// </summary>
		public int PurchaseTimeMin { get; set; }

		/// <summary>
		/// PurchasePauseTimeMin
		/// </summary>
		public int PurchasePauseTimeMin { get; set; }

		/// <summary>
		/// StartDate
		/// </summary>
		public DateTime StartDate { get; set; }

		/// <summary>
		/// Type
		/// </summary>
		public PackageType Type { get; set; }

		/// <summary>
		/// Not serialized; PackageItems is null after deserialization, not empty.
		/// </summary>
		[NonSerialized]
		private List<PackageItem> packageItems = null;

		/// <summary>
		/// PackageItems
		/// </summary>
		public virtual List<PackageItem> PackageItems
		{
			get
			{
				return this.packageItems;
			}
			set
			{
				this.packageItems = value;
			}
		}

		/// <summary>
		/// Purchase history is not serialized with the package.
		/// </summary>
		[NonSerialized]
		private List<UserPackagePurchase> userPackagePurchases = null;

		/// <summary>
		/// UserPackagePurchases
		/// </summary>
		public virtual List<UserPackagePurchase> UserPackagePurchases
		{
			get
			{
				return this.userPackagePurchases;
			}
			set
			{
				this.userPackagePurchases = value;
			}
		}

		/// <summary>
		/// Equality comparer
		/// </summary>
		public bool Equals(Package x, Package y)
		{
			// Null on either side yields false, even for two nulls.
			if (x == null || y == null)
			{
				return false;
			}

			return x.Id == y.Id;
		}

		/// <summary>
		/// Custom hash function
		/// </summary>
		public int GetHashCode(Package obj)
		{
			// Hash equals Id, matching the Id-only Equals.
			return obj.Id;
		}

		/// <summary>
		/// IEquatable equality comparer
		/// </summary>
		public bool Equals(Package other)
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
			// A direct cast: passing another type throws instead of returning false.
			return Equals(this, (Package)obj);
		}
	}
}
