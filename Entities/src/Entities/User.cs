/*
 * Represents a player account: login and credential data, resource stocks, ratings, map position,
 * protection and ban dates, and links to star, galaxy, alliance and many owned collections. Scalar
 * properties and foreign-key Ids serialize normally, while most related objects sit in
 * NonSerialized fields, so a serialized User carries Ids but not the linked objects. Equality and
 * hashing use Id alone, so the class acts as its own IEqualityComparer. ClearPrivateInfo blanks
 * credentials on the object it is called on.
 */
using System;
using System.Collections.Generic;


namespace Entities
{
    /// <summary>
    /// Serializable together with the NonSerialized fields below: only the auto-properties,
    /// AffiliateUser among them, are written out.
    /// </summary>
    [Serializable]
    public class User: IEqualityComparer<User>, IEquatable<User>, IHasId
    {
        /// <summary>
        /// Backing fields for the navigation properties; being NonSerialized, after a serialize
        /// round trip they are null while StarId, GalaxyId and AllianceId keep their values.
        /// </summary>
        [NonSerialized] Star star;
        [NonSerialized] Galaxy galaxy;
        [NonSerialized] Alliance alliance;
        [NonSerialized] List<User> affiliateUsers;
        [NonSerialized] List<UserResearchedTechnology> userResearchedTechnologies;
        [NonSerialized] List<Module> modules;
        [NonSerialized] List<Ship> ships;
        [NonSerialized] List<UserBonus> userBonuses;
        [NonSerialized] List<UserCard> userCards;
        [NonSerialized] List<UserPoll> userPolls;
        [NonSerialized] List<Mail> senderMails;
        [NonSerialized] List<Mail> receiverMails;
        [NonSerialized] List<Fleet> fleets;
        [NonSerialized] List<UserReferrals> userReferrals;
        [NonSerialized] List<Poll> polls;
        [NonSerialized] List<UserCraftItem> userCraftItems;
        [NonSerialized] List<UserHelp> userHelpsFrom;
        [NonSerialized] List<UserHelp> userHelpsTo;
        [NonSerialized] List<LogEntry> logEntriesUsers;
        [NonSerialized] List<LogEntry> logEntriesContragents;
        [NonSerialized] List<UserPackagePurchase> userPackagePurchases;

        /// <summary>
        /// All three dates start at the current local time instead of DateTime.MinValue; Role and
        /// BanType get no value here, so they start at 0, UserRole.User and BanType.None.
        /// </summary>
        public User()
        {
            ProtectionEndDate = DateTime.Now;
            PirateProtectionEndDate = DateTime.Now;
            BanTime = DateTime.Now;
        }

        #region Properties

        public int Id { get; set; }
        public string Name { get; set; }
        public bool IsDeleted { get; set; }
        public string Language { get; set; }
        public string Email { get; set; }
        /// <summary>
        /// Password and PasswordSalt are emptied by ClearPrivateInfo together with DeviceId.
        /// </summary>
        public string Password { get; set; }
        public string PasswordSalt { get; set; }
        public string DeviceId { get; set; }
        public DateTime RegistrationDate { get; set; }
        public DateTime LastLoginDate { get; set; }
        public UserRole Role { get; set; }
        public Platform Platform { get; set; }
        /// <summary>
        /// Nullable because a user may have no affiliate; AffiliateUser is an auto-property, unlike
        /// the other links, so it is not excluded from serialization.
        /// </summary>
        public int? AffiliateUserId { get; set; }
        public virtual User AffiliateUser { get; set; }
        /// <summary>
        /// Imperials is a whole-number long while the five resources below are doubles and can hold
        /// fractions.
        /// </summary>
        public long Imperials { get; set; }
        public double DarkMatter { get; set; }
        public double Silver { get; set; }
        public double Alloys { get; set; }
        public double Electronics { get; set; }
        public double Helium { get; set; }
        public string RestoreCode { get; set; }
        public long RatingOverall { get; set; }
        public long RatingLastWeek { get; set; }
        public long RatingPVE { get; set; }
        public long RatingPVP { get; set; }
        public float CoordX { get; set; }
        public float CoordY { get; set; }
        /// <summary>
        /// Unlike CoordX and CoordY, the initial and destination coordinates are nullable and may
        /// be absent.
        /// </summary>
        public float? InitCoordX { get; set; }
        public float? InitCoordY { get; set; }
        public float? DestCoordX { get; set; }
        public float? DestCoordY { get; set; }
        public bool IsAllianceFounder { get; set; }
        public bool IsInBattle { get; set; }
        public DateTime ProtectionEndDate { get; set; }
        public DateTime PirateProtectionEndDate { get; set; }
        public BanType BanType { get; set; }
        /// <summary>
        /// Read with BanType; the constructor sets it to the current time, so a new user has a ban
        /// time of now and BanType None.
        /// </summary>
        public DateTime BanTime { get; set; }
        public bool IsEmailApproved { get; set; }
        public bool IsTutorialDone { get; set; }

        /// <summary>
        /// StarId is nullable while GalaxyId is not, so every user has a galaxy but may have no
        /// star.
        /// </summary>
        public int? StarId { get; set; }

        /// <summary>
        /// Only wraps the star field; setting Star does not update StarId, so the two are set
        /// separately.
        /// </summary>
        public virtual Star Star
        {
            get { return star; }
            set { star = value; }
        }

        public int GalaxyId { get; set; }

        public virtual Galaxy Galaxy
        {
            get { return galaxy; }
            set { galaxy = value; }
        }

        public int? AllianceId { get; set; }

        public virtual Alliance Alliance
        {
            get { return alliance; }
            set { alliance = value; }
        }

        /// <summary>
        /// The collections have no initial value, so each stays null until assigned, and callers
        /// must check before iterating.
        /// </summary>
        public virtual List<User> AffiliateUsers
        {
            get { return affiliateUsers; }
            set { affiliateUsers = value; }
        }

        public virtual List<UserResearchedTechnology> UserResearchedTechnologies
        {
            get { return userResearchedTechnologies; }
            set { userResearchedTechnologies = value; }
        }

        public virtual List<Module> Modules
        {
            get { return modules; }
            set { modules = value; }
        }

        public virtual List<Ship> Ships
        {
            get { return ships; }
            set { ships = value; }
        }

        public virtual List<UserBonus> UserBonuses
        {
            get { return userBonuses; }
            set { userBonuses = value; }
        }

        public virtual List<UserCard> UserCards
        {
            get { return userCards; }
            set { userCards = value; }
        }

        public virtual List<UserPoll> UserPolls
        {
            get { return userPolls; }
            set { userPolls = value; }
        }

        public virtual List<Mail> SenderMails
        {
            get { return senderMails; }
            set { senderMails = value; }
        }

        public virtual List<Mail> ReceiverMails
        {
            get { return receiverMails; }
            set { receiverMails = value; }
        }

        public virtual List<Fleet> Fleets
        {
            get { return fleets; }
            set { fleets = value; }
        }

        public virtual List<UserReferrals> UserReferrals
        {
            get { return userReferrals; }
            set { userReferrals = value; }
        }

        public virtual List<Poll> Polls
        {
            get { return polls; }
            set { polls = value; }
        }

        public virtual List<UserCraftItem> UserCraftItems
        {
            get { return userCraftItems; }
            set { userCraftItems = value; }
        }

        public virtual List<UserHelp> UserHelpsFrom
        {
            get { return userHelpsFrom; }
            set { userHelpsFrom = value; }
        }

        public virtual List<UserHelp> UserHelpsTo
        {
            get { return userHelpsTo; }
            set { userHelpsTo = value; }
        }

        public virtual List<LogEntry> LogEntriesUsers
        {
            get { return logEntriesUsers; }
            set { logEntriesUsers = value; }
        }

        public virtual List<LogEntry> LogEntriesContragents
        {
            get { return logEntriesContragents; }
            set { logEntriesContragents = value; }
        }

        public virtual List<UserPackagePurchase> UserPackagePurchases
        {
            get { return userPackagePurchases; }
            set { userPackagePurchases = value; }
        }
        #endregion


        /// <summary>
        /// Two users are equal only when both are non-null and their Ids match; every other field
        /// is ignored, and two nulls give false.
        /// </summary>
        public bool Equals(User x, User y)
        {
            if (x==null || y==null)
            {
                return false;
            }
            return x.Id == y.Id;
        }

        /// <summary>
        /// The hash is the Id, matching Equals; a null argument throws.
        /// </summary>
        public int GetHashCode(User obj)
        {
            return obj.Id;
        }

        /// <summary>
        /// Overwrites the credentials with empty strings on this very object; with withEmail false
        /// the email is kept and only Password, PasswordSalt and DeviceId are cleared.
        /// </summary>
        public void ClearPrivateInfo(bool withEmail=true)
        {
            if (withEmail)
            {
                Email = string.Empty;
            }

            Password = string.Empty;
            PasswordSalt = string.Empty;
            DeviceId = string.Empty;
        }

        /// <summary>
        /// Delegates to the two-argument Equals, so a null other gives false.
        /// </summary>
        public bool Equals(User other)
        {
            return Equals(this, other);
        }

        public override int GetHashCode()
        {
            return GetHashCode(this);
        }

        /// <summary>
        /// The cast throws InvalidCastException for an object that is not a User; null gives false.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(this, (User) obj);
        }
    }
}
