/*
 * Forms a category tree in which each subcategory has a type, title, order number and nullable
 * ParentCategoryId, and may reference its parent object, child subcategories and craft items. The
 * tree links are NonSerialized fields, so a serialized copy keeps ParentCategoryId but loses
 * ParentCategory, Subcategories and CraftItems. Equality compares Id only.
 */
namespace Entities
{
	[System.Serializable]
	public class Subcategory : System.Collections.Generic.IEqualityComparer<Subcategory>, System.IEquatable<Subcategory>, IHasId
	{
		/// <summary>
		/// Id
		/// </summary>
		public int Id { get; set; }

		/// <summary>
		/// Type
		/// </summary>
		public CategoryType Type { get; set; }

		/// <summary>
		/// Title
		/// </summary>
		public string Title { get; set; }

		/// <summary>
		/// OrderNum
		/// </summary>
		public int OrderNum { get; set; }

		/// <summary>
		/// ParentCategoryId
		/// </summary>
		public int? ParentCategoryId { get; set; }

		/// <summary>
		/// ParentCategory is not updated when ParentCategoryId changes, nor is the parent's
		/// Subcategories list; a caller that changes one must update the others itself.
		/// </summary>
		[System.NonSerialized]
		private Subcategory parentCategory = null;
		/// <summary>
		/// ParentCategory
		/// </summary>
		public virtual Subcategory ParentCategory
		{
			get
			{
				return parentCategory;
			}
			set
			{
				parentCategory = value;
			}
		}

		[System.NonSerialized]
		private System.Collections.Generic.List<Subcategory> subcategories = null;
		/// <summary>
		/// Subcategories
		/// </summary>
		public virtual System.Collections.Generic.List<Subcategory> Subcategories
		{
			get
			{
				return subcategories;
			}
			set
			{
				subcategories = value;
			}
		}

		[System.NonSerialized]
		private System.Collections.Generic.List<CraftItem> craftItems = null;
		/// <summary>
		/// CraftItems
		/// </summary>
		public virtual System.Collections.Generic.List<CraftItem> CraftItems
		{
			get
			{
				return craftItems;
			}
			set
			{
				craftItems = value;
			}
		}

		public bool Equals(Subcategory x, Subcategory y)
		{
			if (x == null || y == null)
			{
				return false;
			}
			return x.Id == y.Id;
		}

		/// <summary>
		/// A null obj throws NullReferenceException here; otherwise Id 5 hashes to 5.
		/// </summary>
		public int GetHashCode(Subcategory obj)
		{
			return obj.Id;
		}

		public bool Equals(Subcategory other)
		{
			return Equals(this, other);
		}

		public override int GetHashCode()
		{
			return GetHashCode(this);
		}

		public override bool Equals(object obj)
		{
			return Equals(this, (Subcategory)obj);
		}
	}
}
