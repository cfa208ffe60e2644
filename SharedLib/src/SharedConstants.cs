/*
 * Tuning values for code that uses this library: battle timing, sizes and coefficients as const,
 * and economy, alliance, map and chat settings as static fields. const values are copied into each
 * compiled caller, so changing one needs those callers rebuilt; static fields are read at run time
 * and any code can reassign them.
 */
namespace SharedLib
{
    public class SharedConstants
    {
        public const uint ServerBattleEmulationSpeed = 1;
        public const int AttackLinesTotal = 8;
        public const float PauseBetweenWavesSec = 5f;
        public const float PauseBetweeenRounds = 20f;
        public const int WavesTotal = 3;
        public const int BattleFieldSize = 1000;
        public const float BattleDamageCoeff = 1f;
        public const float BattleShipSpeedCoeff = 0.02f;
        public const int MaxRounds = 10;
        public const int ReadyForNextRoundTimeoutSec = 15;
        public const float ShipRotationSpeed = 5f;
        public const float MinDistanceToDestination = 2f;
        public const float MaxSideDmgCoef = 1.5f;
        public const int BattleTimeMin = 15;
        /// <summary>
        /// 120 per minute works out to 2 per second.
        /// </summary>
        public const int GunModuleShootsPerMin = 120;
        public const int BattleCellW = 1;
        public const int BattleCellH = 1;

        public static int BulkSaveEntityCount = 10;
        public static int TransactionRepeatMax = 10;
        public static int GalaxyMapSize = 5000;
        /// <summary>
        /// One day in seconds: 1 × 24 × 3600 = 86400.
        /// </summary>
        public static int ResourceRegenerationPeriodSec = 1 * 24 * 3600;
        public static int ResourceMiningTaskPerHour = 60;
        public static int OneClickPositionThreadsholdPixisl = 10;
        public static int ModulesMaxWidthAndHeightInCoord = 50;
        public static int ShipAndModuleDestroyReturnResourcesPercentage = 70;
        public static int MaxLevelDifForBattle = 5;
        public static double AffiliateGuideCompleteRewardPercentage = 10;
        public static double RewardPercentageForTask = 10;
        public static long UserStartImperials = 2000;
        public static int StartShipCountOnRegistration = 125;
        public static int SpaceStationSpeed = 100;
        public static int FleetSpeedWhenOutOfHelium = 100;
        public static int SpaceStationSpeedWhenOutOfHelium = 30;
        public static int SpaceStationMovingHeliumConsumptionPerHour = 1000;
        public static int MaxFleets = 5;
        public static int InitialMaxGenerals = 5;
        public static int MaxGeneralsCount = 500;
        public static int InitialFleetSlotsPts = 500;
        public static int PirateFleetsInGalaxyMax = 200;
        public static long DefaultUserHelpMaxResources = 100000;
        public static int AnarchyAllianceCostImp = 10;
        public static int DemocraticAllianceCostImp = 50;
        public static int SocialismAllianceCostImp = 200;
        public static int DictatorshipAllianceCostImp = 500;
        public static int AllianceMaxMembersInitial = 5;
        public static int JoinAllianceCostImp = 20;
        public static int InitialProtectionTimeHours = 72;
        public static int PollDurationHour = 2;
        public static int LeaveAllianceCostImp = 50;
        public static int TechLevelForAllianceCreation = 5;

        /// <summary>
        /// Three entries read by index: index 0 gives 1000 and index 2 gives 250; the elements
        /// themselves can also be changed at run time.
        /// </summary>
        public static int[] CommanderRatingsCompetitionPrizesImp = new[] { 1000, 500, 250 };
        /// <summary>
        /// Same shape as the commander prizes: index 0 gives 10000 and index 2 gives 2500.
        /// </summary>
        public static int[] AllianceRatingsCompetitionPrizesImp = new[] { 10000, 5000, 2500 };
        public static int HonoursToShowCount = 100;
        public static int fleetSpeedWithoutShips = 100;
        public static int MapCellsH = 100;
        public static int MapCellsW = 100;
        public static int BattleCenterX = 20;
        public static int BattleCenterY = 50;
        public static double GiveCardCostPerc01 = 0.3;
        /// <summary>
        /// A 4×4 table indexed [row, column], both 0 to 3 as labelled below; for example [2, 3] is
        /// 0.5 and [1, 1] is 0.5, while an index outside 0 to 3 throws IndexOutOfRangeException.
        /// </summary>
        public static double[,] ArmamentToArmourKoeff =
        {// 0 = Light   1= Heavy   2 = Missile    3 = Energy
            {0.05, 0.15, 0.5, 0.25}, // 0 = Light
            {0.25, 0.5, 0.1, 0.05},  // 1 = Heavy
            {0.1, 0.05, 0.15, 0.5},  // 2 = Missile
         {0.5, 0.1, 0.05, 0.15},  // 3 = Energy
          };

        /// <summary>
        /// Custom DateTime format: two-digit day, month and year separated by dots, then 24-hour
        /// hours and minutes.
        /// </summary>
        public static string ChatTimeFormat = "dd.MM.yy HH:mm";
        public static string MainChatRoomName = "Public";
    }
}
