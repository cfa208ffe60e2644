using System;
using Entities;

namespace SharedLib
{
    /// <summary>
    /// Fields are static readonly rather than const, so other assemblies read the values at run
    /// time and only this assembly needs rebuilding after a change.
    /// </summary>
    public class SharedSettings
    {
        // The server that we will be taking to
        public static readonly string SqlServerUrl = "192.168.0.10";

        // Whether we will be using the local database or the server database
        public static readonly bool IsDebugDb = false;

        // The name of both databases
        public static readonly string DebugDbName = "WeldeDorDbDebug";
        public static readonly string ReleaseDbName = "WeldeDorDbRelease";

        public static readonly int Version = 20;
        public static readonly string PhotonServerIPAddress = Environment.GetEnvironmentVariable("GAME_SERVER_ADDRESS") ?? "server.game.example";
        public static readonly int PhotonServerPort = 4531;

        public static readonly string UnitySerializedEntitiesRelativePath = @"SerializedEntities/";
        
        /// <summary>
        /// Absolute paths ending in a separator, so file names are appended directly. The Resources
        /// path ends in the same folder named by UnitySerializedEntitiesRelativePath.
        /// </summary>
        public static readonly string UnityResourcesPath = @"C:\Projects\WeldeDor\WeldeDorUnity\Assets\Resources\SerializedEntities\";
        public static readonly string UnityPluginsPath = @"C:\Projects\WeldeDor\WeldeDorUnity\Assets\Plugins\";
        public static readonly bool IsServerAgentEnabled = true; // Need to call false for working on unity or all types dictionary cant load

        // When not use this we switch to JSON serialization
        public static readonly bool IsUseProtobufSerializer = true;

        //NOTE: Need to autoupdate only this listed tables. Other entity lists must be referesh at splash screen or at log in 
        // The main reason is some time data corruption
        public static Type[] FixedEntities = new[]
                                               {
                                                   typeof (Bonus),
                                                   typeof (Card),
                                                   typeof (Galaxy),
                                                   typeof (ModuleComponents),
                                                   typeof (ShipComponents),
                                                   typeof (ShopItem),
                                                   typeof (Star),
                                                   typeof (Technology),
                                                   typeof (Package),
                                                   typeof (PackageItem),
                                                   typeof (CraftItem),
                                                   typeof (CraftItemReceipt),
                                                   typeof (Subcategory) 
                                               };

        /// <summary>
        /// Per-user entity types; no type appears in both this array and FixedEntities. Both arrays
        /// are static fields, so any change to them at run time affects every caller.
        /// </summary>
        public static Type[] UserRelatedEntities = new[]
                                                     {
                                                         typeof (Alliance),
                                                         typeof (Fleet),
                                                         typeof (Mail),
                                                         typeof (Module),
                                                         typeof (Poll),
                                                         typeof (Ship),
                                                         typeof (ShipTacticsPosition),
                                                         typeof (User),
                                                         typeof (UserBonus),
                                                         typeof (UserCard),
                                                         typeof (UserResearchedTechnology),
                                                         typeof (UserPoll),
                                                         typeof (ShipTacticsPosition),
                                                         typeof (UserPackagePurchase),
                                                         typeof (UserHelp),
                                                         typeof (UserGuideProgress),
                                                         typeof (UserReferrals),
                                                         typeof (UserCraftItem)
                                                     };
    }
}
