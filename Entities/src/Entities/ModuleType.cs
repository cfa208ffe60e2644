/*
 * Enumerates every module kind a space station can hold, numbered 0 to 29 with no gaps, each with
 * an EnumDescription key that repeats the member name. Members are grouped by role: the station
 * core, connectors, storage, production, construction workshops, weapons, defences and special
 * buildings. Renumbering would change the value of every later member, so new kinds belong at the
 * end.
 */
namespace Entities
{
    public enum ModuleType
    {
        [EnumDescription("ModuleType.SpaceStation")]
        SpaceStation = 0,
        /// <summary>
        /// Values 1 to 3 are the connection chamber shapes: cross, T shape and tube.
        /// </summary>
        [EnumDescription("ModuleType.ConnectionChamberCross")]
        ConnectionChamberCross = 1,
        [EnumDescription("ModuleType.ConnectionChamberTShape")]
        ConnectionChamberTShape = 2,
        [EnumDescription("ModuleType.ConnectionChamberTube")]
        ConnectionChamberTube = 3,
        /// <summary>
        /// Values 4 to 7 are the storage modules for silver, alloys, electronics and helium, in
        /// that order.
        /// </summary>
        [EnumDescription("ModuleType.SilverDepository")]
        SilverDepository = 4,
        [EnumDescription("ModuleType.AlloysWarehouse")]
        AlloysWarehouse = 5,
        [EnumDescription("ModuleType.ElectronicsWarehouse")]
        ElectronicsWarehouse = 6,
        [EnumDescription("ModuleType.HeliumReservoir")]
        HeliumReservoir = 7,
        /// <summary>
        /// Values 8 to 11 produce the same four resources in the same order as the storage modules
        /// 4 to 7, so each producer is its storage value plus 4.
        /// </summary>
        [EnumDescription("ModuleType.SilverMinerDrone")]
        SilverMinerDrone = 8,
        [EnumDescription("ModuleType.AlloyWorks")]
        AlloyWorks = 9,
        [EnumDescription("ModuleType.ElectronicsFactory")]
        ElectronicsFactory = 10,
        [EnumDescription("ModuleType.HeliumExtractor")]
        HeliumExtractor = 11,
        /// <summary>
        /// Values 12 to 15 are the shipyard, dock and the two workshops.
        /// </summary>
        [EnumDescription("ModuleType.Spaceshipyard")]
        Spaceshipyard = 12,
        [EnumDescription("ModuleType.SpaceshipsDock")]
        SpaceshipsDock = 13,
        [EnumDescription("ModuleType.ModulesWorkshop")]
        ModulesWorkshop = 14,
        [EnumDescription("ModuleType.SpaceshipsWorkshop")]
        SpaceshipsWorkshop = 15,
        /// <summary>
        /// Weapon modules 16 to 19 follow ArmamentType order, so module value minus 16 gives the
        /// ArmamentType value; for example 18 GunArmament gives 2 HeavyGun.
        /// </summary>
        [EnumDescription("ModuleType.LaserArmament")]
        LaserArmament = 16,
        [EnumDescription("ModuleType.BlasterArmament")]
        BlasterArmament = 17,
        [EnumDescription("ModuleType.GunArmament")]
        GunArmament = 18,
        [EnumDescription("ModuleType.MissilesLauncher")]
        MissilesLauncher = 19,
        /// <summary>
        /// Defence modules 20 to 23 do not follow ArmourType order: ThermalShield is 21 here but 3
        /// in ArmourType, so no fixed offset maps between the two.
        /// </summary>
        [EnumDescription("ModuleType.EnergyShield")]
        EnergyShield = 20,
        [EnumDescription("ModuleType.ThermalShield")]
        ThermalShield = 21,
        [EnumDescription("ModuleType.HeavyArmour")]
        HeavyArmour = 22,
        [EnumDescription("ModuleType.AntiMissileSystem")]
        AntiMissileSystem = 23,
        /// <summary>
        /// Values 24 to 29 are the science, espionage, trade and diplomacy buildings; the last
        /// member and its key both use the spelling Emmiter.
        /// </summary>
        [EnumDescription("ModuleType.ScienceLab")]
        ScienceLab = 24,
        [EnumDescription("ModuleType.EspionageBureau")]
        EspionageBureau = 25,
        [EnumDescription("ModuleType.TradeCenter")]
        TradeCenter = 26,
        [EnumDescription("ModuleType.Embassy")]
        Embassy = 27,
        [EnumDescription("ModuleType.Congress")]
        Congress = 28,
        [EnumDescription("ModuleType.InterstellarPropagandaEmmiter")]
        InterstellarPropagandaEmmiter = 29
    }
}
