/*
 * Bundles one IDbWorker with a TransactionWorker and one instance of each repository class, all
 * created in the constructor. Each repository is given the container itself rather than the bare
 * worker. IDbWorker's dispatch methods pass a RepoContainer to their callbacks.
 */
using SharedLib.Repositories;

namespace SharedLib.Data
{
    public class RepoContainer
    {
        /// <summary>
        /// Has a private setter, so it is fixed once the constructor has run.
        /// </summary>
        public IDbWorker DbWorker { get; private set; }
        /// <summary>
        /// Built from the same worker as DbWorker, so both share one IDbWorker instance.
        /// </summary>
        public TransactionWorker TransactionWorker { get; private set; }

        public AllianceRepo AllianceRepo { get; private set; }
        public BonusRepo BonusRepo { get; private set; }
        public CardRepo CardRepo { get; private set; }
        public FleetRepo FleetRepo { get; private set; }
        public GalaxyRepo GalaxyRepo { get; private set; }
        public MailRepo MailRepo { get; private set; }
        /// <summary>
        /// From here on, several repository properties have public setters, so outside code can
        /// swap them after construction. Those with private setters stay as the constructor left
        /// them.
        /// </summary>
        public ModuleRepo ModuleRepo { get; set; }
        public ModuleComponentsRepo ModuleComponentsRepo { get; set; }
        public PollRepo PollRepo { get; set; }
        public ShipRepo ShipRepo { get; set; }
        public ShipTacticsPositionRepo ShipTacticsPositionRepo { get; set; }
        public ShipComponentsRepo ShipComponentsRepo { get; set; }
        public ShopItemRepo ShopItemRepo { get; set; }
        public StarRepo StarRepo { get; private set; }
        public TechnologyRepo TechnologyRepo { get; private set; }
        public UserRepo UserRepo { get; private set; }
        public UserCardRepo UserCardRepo { get; private set; }
        public UserBonusRepo UserBonusRepo { get; private set; }
        public UserResearchedTechnologyRepo UserResearchedTechnologyRepo { get; set; }
        public UserPollRepo UserPollRepo { get; set; }
        public PackageRepo PackageRepo { get; set; }
        public PackageItemRepo PackageItemRepo { get; set; }
        public UserPackagePurchaseRepo UserPackagePurchaseRepo { get; set; }

        public LogEntryRepo LogEntryRepo { get; set; }

        public UserTokenRepo UserTokenRepo {get; set;}

        public UserHelpRepo UserHelpRepo {get; set;}

		public UserGuideProgressRepo UserGuideProgressRepo {get; set;}

		public UserReferralsRepo UserReferralsRepo {get; set;}

	    public CraftItemRepo CraftItemRepo { get; set; }
	    public UserCraftItemRepo UserCraftItemRepo { get; set; }
	    public SubcategoryRepo SubcategoryRepo { get; set; }
	    public CraftItemReceiptRepo CraftItemReceiptRepo { get; set; }

        /// <summary>
        /// DbWorker and TransactionWorker are assigned before any repository is created. A
        /// repository constructor that reads them through the container therefore sees them set. A
        /// repository built earlier in the list sees the properties of later repositories still
        /// null while its own constructor runs.
        /// </summary>
        public RepoContainer(IDbWorker dbWorker)
        {
            DbWorker = dbWorker;
            TransactionWorker = new TransactionWorker(dbWorker);

            // Passing this during construction exposes a partly built container. Code that
            // dereferences another repository property inside a repository constructor depends on
            // this ordering.
            AllianceRepo = new AllianceRepo(this);
            BonusRepo = new BonusRepo(this);
            CardRepo = new CardRepo(this);
            FleetRepo = new FleetRepo(this);
            GalaxyRepo = new GalaxyRepo(this);
            MailRepo = new MailRepo(this);
            ModuleRepo = new ModuleRepo(this);
            ModuleComponentsRepo = new ModuleComponentsRepo(this);
            PollRepo = new PollRepo(this);
            ShipRepo = new ShipRepo(this);
            ShipTacticsPositionRepo = new ShipTacticsPositionRepo(this);
            ShipComponentsRepo = new ShipComponentsRepo(this);
            ShopItemRepo = new ShopItemRepo(this);
            StarRepo = new StarRepo(this);
            TechnologyRepo = new TechnologyRepo(this);
            UserRepo = new UserRepo(this);
            UserCardRepo = new UserCardRepo(this);
            UserBonusRepo = new UserBonusRepo(this);
            UserResearchedTechnologyRepo = new UserResearchedTechnologyRepo(this);
            UserPollRepo = new UserPollRepo(this);
            PackageRepo = new PackageRepo(this);
            PackageItemRepo = new PackageItemRepo(this);
            UserPackagePurchaseRepo = new UserPackagePurchaseRepo(this);
            LogEntryRepo = new LogEntryRepo(this);
            UserTokenRepo = new UserTokenRepo(this);
            UserHelpRepo = new UserHelpRepo(this);
            UserGuideProgressRepo = new UserGuideProgressRepo(this);
            UserReferralsRepo = new UserReferralsRepo(this);
		    CraftItemRepo = new CraftItemRepo(this);
		    UserCraftItemRepo = new UserCraftItemRepo(this);
		    SubcategoryRepo = new SubcategoryRepo(this);
            // After this line every repository property is non-null. The exception is a property
            // later overwritten with null through one of the public setters.
            CraftItemReceiptRepo = new CraftItemReceiptRepo(this);
        }
    }
}
