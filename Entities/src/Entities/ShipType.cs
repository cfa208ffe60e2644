/*
 * Enumerates every ship kind, numbered 0 to 26 with no gaps, each with an EnumDescription key that
 * repeats the member name exactly. Members are grouped by hull class, from scouts to dreadnoughts,
 * followed by named special ships and two barges. Renaming a member without changing its key
 * breaks the match between the two.
 */
namespace Entities
{
    public enum ShipType
    {
        /// <summary>
        /// Values 0 to 3 are the four scouts.
        /// </summary>
        [EnumDescription("ShipType.ScoutLS")]
        ScoutLS = 0,
        [EnumDescription("ShipType.ScoutBL")]
        ScoutBL = 1,
        [EnumDescription("ShipType.ScoutGN")]
        ScoutGN = 2,
        [EnumDescription("ShipType.ScoutMS")]
        ScoutMS = 3,
        /// <summary>
        /// Values 4 to 7 are the four fighters.
        /// </summary>
        [EnumDescription("ShipType.FighterLS_ES")]
        FighterLS_ES = 4,
        [EnumDescription("ShipType.FighterBL_TH")]
        FighterBL_TH = 5,
        [EnumDescription("ShipType.FighterGN_HA")]
        FighterGN_HA = 6,
        [EnumDescription("ShipType.FighterMS_AMS")]
        FighterMS_AMS = 7,
        /// <summary>
        /// Values 8 to 11 are the four destroyers.
        /// </summary>
        [EnumDescription("ShipType.DestroyerLSBL_ES")]
        DestroyerLSBL_ES = 8,
        [EnumDescription("ShipType.DestroyerBLGN_TH")]
        DestroyerBLGN_TH = 9,
        [EnumDescription("ShipType.DestroyerGNMS_HA")]
        DestroyerGNMS_HA = 10,
        [EnumDescription("ShipType.DestroyerMSLS_AMS")]
        DestroyerMSLS_AMS = 11,
        /// <summary>
        /// Values 12 to 15 are the four cruisers.
        /// </summary>
        [EnumDescription("ShipType.CruiserLSGN_ESTH")]
        CruiserLSGN_ESTH = 12,
        [EnumDescription("ShipType.CruiserGNMS_HAAMS")]
        CruiserGNMS_HAAMS = 13,
        [EnumDescription("ShipType.CruiserBLGN_ESHA")]
        CruiserBLGN_ESHA = 14,
        [EnumDescription("ShipType.CruiserBLMS_THAMS")]
        CruiserBLMS_THAMS = 15,
        /// <summary>
        /// Only three battleships, 16 to 18, so the classes are not all the same size.
        /// </summary>
        [EnumDescription("ShipType.BattleshipLSBLGN_ESTH")]
        BattleshipLSBLGN_ESTH = 16,
        [EnumDescription("ShipType.BattleshipLSBLMS_HAAMS")]
        BattleshipLSBLMS_HAAMS = 17,
        [EnumDescription("ShipType.BattleshipLSBLGN_ESHA")]
        BattleshipLSBLGN_ESHA = 18,
        /// <summary>
        /// Values 19 and 20 are the two dreadnoughts.
        /// </summary>
        [EnumDescription("ShipType.DreadnoughtLSGNMS_ESHAAMS")]
        DreadnoughtLSGNMS_ESHAAMS = 19,
        [EnumDescription("ShipType.DreadnoughtBLGNMS_THHAAMS")]
        DreadnoughtBLGNMS_THHAAMS = 20,
        /// <summary>
        /// Values 21 to 24 are individually named ships outside the class groups.
        /// </summary>
        [EnumDescription("ShipType.Wanderer")]
        Wanderer = 21,
        [EnumDescription("ShipType.Peacemaker")]
        Peacemaker = 22,
        [EnumDescription("ShipType.Guardian")]
        Guardian = 23,
        [EnumDescription("ShipType.Whip")]
        Whip = 24,
        /// <summary>
        /// Values 25 and 26 are the mining and transport barges.
        /// </summary>
        [EnumDescription("ShipType.MiningBarge")]
        MiningBarge = 25,
        [EnumDescription("ShipType.TransportBarge")]
        TransportBarge = 26
    }
}
