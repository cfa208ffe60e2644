using System;

namespace Entities
{
	/// <summary>
	/// Per-user guide progress with reward amounts; compared by Id only, links to User, Technology
	/// and ModuleComponents are not serialized.
	/// </summary>
	[System.Serializable]
	public class UserGuideProgress : System.Collections.Generic.IEqualityComparer<UserGuideProgress>, System.IEquatable<UserGuideProgress>, IHasId
	{
		/// <summary>
		/// TakeRewardTime starts at local construction time, not an empty DateTime, so it holds a
		/// real date even before any reward is taken.
		/// </summary>
		public UserGuideProgress()
		{
			this.TakeRewardTime = DateTime.Now;
		}

		/// <summary>
		/// Id
		/// </summary>
		public int Id { get; set; }

		/// <summary>
		/// UserId
		/// </summary>
		public int UserId { get; set; }

		/// <summary>
		/// IsCompleted
		/// </summary>
		public bool IsCompleted { get; set; }

		/// <summary>
		/// IsRewardTaked
		/// </summary>
		public bool IsRewardTaked { get; set; }

		/// <summary>
		/// CurrentValue
		/// </summary>
		public long CurrentValue { get; set; }

		/// <summary>
		/// GuideType
		/// </summary>
		public GuideType GuideType { get; set; }

		/// <summary>
		/// RewardImperials
		/// </summary>
		public long RewardImperials { get; set; }

		/// <summary>
		/// RewardDarkMatter
		/// </summary>
		public double RewardDarkMatter { get; set; }

		/// <summary>
		/// RewardSilver
		/// </summary>
		public double RewardSilver { get; set; }

		/// <summary>
		/// RewardAlloys
		/// </summary>
		public double RewardAlloys { get; set; }

		/// <summary>
		/// RewardElectronics
		/// </summary>
		public double RewardElectronics { get; set; }

		/// <summary>
		/// RewardHelium
		/// </summary>
		public double RewardHelium { get; set; }

		/// <summary>
		/// TakeRewardTime
		/// </summary>
		public DateTime TakeRewardTime { get; set; }

		/// <summary>
		/// ModuleComponentType
		/// </summary>
		public ModuleType? ModuleComponentType { get; set; }

		/// <summary>
		/// TechnologyId
		/// </summary>
		public int? TechnologyId { get; set; }

		/// <summary>
		/// Only UserId persists across serialization; the User object is dropped.
		/// </summary>
		[System.NonSerialized]
		private User user = null;
		/// <summary>
		/// User
		/// </summary>
		public virtual User User
		{
			get
			{
				return user;
			}
			set
			{
				user = value;
			}
		}

		[System.NonSerialized]
		private Technology tech = null;
		/// <summary>
		/// Technology
		/// </summary>
		public virtual Technology Technology
		{
			get
			{
				return tech;
			}
			set
			{
				tech = value;
			}
		}

		/// <summary>
		/// The field is named moduleComponent while the property is ModuleComponents; both refer to
		/// the same single object.
		/// </summary>
		[System.NonSerialized]
		private ModuleComponents moduleComponent = null;
		/// <summary>
		/// ModuleComponent
		/// </summary>
		public virtual ModuleComponents ModuleComponents
		{
			get
			{
				return moduleComponent;
			}
			set
			{
				moduleComponent = value;
			}
		}

		public bool Equals(UserGuideProgress x, UserGuideProgress y)
		{
			// Null on either side yields false.
			if (x == null || y == null)
			{
				return false;
			}
			return x.Id == y.Id;
		}

		public int GetHashCode(UserGuideProgress obj)
		{
			return obj.Id;
		}

		public bool Equals(UserGuideProgress other)
		{
			return Equals(this, other);
		}

		public override int GetHashCode()
		{
			return GetHashCode(this);
		}

		public override bool Equals(object obj)
		{
			// A direct cast, so a foreign type throws instead of comparing unequal.
			return Equals(this, (UserGuideProgress)obj);
		}
	}
}
