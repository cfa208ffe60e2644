/*
 * Lists every client request as a byte code. Some entries are tagged with the ReadOnlyRequest and
 * NotAuthorizatedUser markers. An entry may carry either marker, both, or neither, and the order
 * of the markers has no effect. Values are explicit and skip 8, 28, 41, 45 and 53, so a code is
 * fixed by its number, not its position.
 */
using SharedLib.Attributes;

namespace SharedLib
{
    public enum RequestCode : byte
    {
        /// <summary>
        /// Ping is one of the entries carrying both markers, alongside GetNumberOfUsersOnline,
        /// GetFixedTableDataAsList, GetHonoursItems, GetAllianceStat and GetUserInfo.
        /// </summary>
        [ReadOnlyRequest]
        [NotAuthorizatedUser]
        Ping = 0,
        [NotAuthorizatedUser]
        RegisterUser = 1,
        [NotAuthorizatedUser]
        Login = 2,
        /// <summary>
        /// Carries only ReadOnlyRequest, unlike RegisterUser, Login and RestoreUser, which carry
        /// only NotAuthorizatedUser.
        /// </summary>
        [ReadOnlyRequest]
        DisconnectUser = 3,
        [ReadOnlyRequest]
        [NotAuthorizatedUser]
        GetNumberOfUsersOnline = 4,
        [ReadOnlyRequest]
        [NotAuthorizatedUser]
        GetFixedTableDataAsList = 5,
        [ReadOnlyRequest]
        GetUserRelatedEntityData = 6,
        [NotAuthorizatedUser]
        RestoreUser = 7,
        /// <summary>
        /// Entries without attributes carry neither marker. Code that reads the markers through
        /// reflection finds none for them.
        /// </summary>
        ResearchTechnology = 9,
        [ReadOnlyRequest]
        GetUser = 10,
        BoostTechnologyResearch = 11,
        ConstructModule = 12,
        UpgradeModule = 13,
        BoostModuleConstruction = 14,
        ApplyCard = 15,
        MarkMailAsViewed = 16,
        DeleteMail = 17,
        DemolishModule = 18,
        ConstructShip = 19,
        BoostShipConstruction = 20,
        DecommissionShip = 21,
        FormFleet = 22,
        DisbandFleet = 23,
        AssignShipToFleet = 24,
        BuyCard = 25,
        [NotAuthorizatedUser]
        [ReadOnlyRequest]
        GetHonoursItems = 26,
        [ReadOnlyRequest]
        GetAvailableAlliances = 27,
        [NotAuthorizatedUser]
        [ReadOnlyRequest]
        GetAllianceStat = 29,
        LeaveAlliance = 30,
        CreateAlliance = 31,
        SetDestinationToFleet = 32,
        SetDestinationToSpaceStation = 33,
        SetShipTacticsPosition = 34,
        ChatOperation = 35,
        ApplyShopItem = 36,
        [NotAuthorizatedUser]
        [ReadOnlyRequest]
        GetUserInfo = 37,
        SendMail = 38,
        SetAutoShipsTacticsPositions = 39,
        [ReadOnlyRequest]
        GetStarInfo = 40,
        Vote = 42,
        ResponseToAllianceInvitation = 43,
        JoinAlliance = 44,
        BoostFleetFlying = 46,
        BoostUserBaseFlying = 47,
        AddProtectionEndDate = 48,
        BuyPackage = 49,
        KickAllianceMember = 50,
        MoveShipInBattleToPoint = 51,
        AttackShipInBattle = 52,
        ChangeAutopilotInBattle = 54,
        SendHelpToUser = 55,
        BoostHelpToUser = 56,
        IWantBattleData = 57,
        GetFleetBattleId = 58,
        RelocateModule = 59,
        TakeGuideReward = 60,
        SetEmail = 61,
        SendInviteToReferral = 62,
        SetAffiliate = 63,
        AttackModuleInBattle = 64,
        SetTutorialIsDone = 65,
        Craft = 66,
        /// <summary>
        /// The byte underlying type limits new codes to at most 255.
        /// </summary>
        BoostCrafting = 67
    }
}
