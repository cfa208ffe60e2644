/*
 * Enumerates bonus effects by explicit numeric codes from 0 to 39; System is imported for the
 * Obsolete attribute on two members.
 */
using System;

namespace Entities
{
    public enum BonusType
    {
        DecreaseTechsResearchTime = 0,

        IncreaseShipsHitpoints = 1,

        IncreaseModulesHitpoints = 2,

        IncreaseShipsSpeed = 3,

        IncreaseResourcesMining = 4,

        IncreaseWeaponsDamage = 5,

        DecreaseModulesConstructionTime = 6,

        IncreaseNumberOfFleets = 7,

        DecreaseShipsConstructionTime = 8,

        IncreaseModulesWarehouses = 9,

        /// <summary>
        /// Kept with its value 10 despite being marked Obsolete, so the codes after it keep their
        /// numbers; any reference to it raises an obsolete warning.
        /// </summary>
        [Obsolete]
        IncreaseModulesPower = 10,

        /// <summary>
        /// Obsolete like value 10 and kept for the same reason, holding code 11 in place.
        /// </summary>
        [Obsolete]
        IncreaseShipsArmourPower = 11,

        IncreaseNumOfCommanderPts = 12,

        IncreaseTechsStealProbability = 13,

        IncreaseShipsAndModulesWrongInfoProbability = 14,

        IncreaseShipsStealProbability = 15,

        IncreaseNumOfMembersInAlliance = 16,

        AddRatingPtsToAnarchyAlliances = 17,

        AddRatingPtsToDemocraticAlliances = 18,

        AddRatingPtsToClosedAlliances = 19,

        AddRatingPtsToDictatorshipAlliances = 20,

        IncreaseProbabilityOfWrongInfoAboutTechs = 21,

        IncreasePreventingOfStealingProbability = 22,

        IncreaseAddedRatingPts = 23,

        /// <summary>
        /// Codes 24 to 31 give one creation ability for each FleetType member, in the same order as
        /// FleetType 0 to 7, Company through Base.
        /// </summary>
        AbilityToCreateCompanyFleetType = 24,

        AbilityToCreateDivisionFleetType = 25,

        AbilityToCreateRegimentFleetType = 26,

        AbilityToCreateBrigadeFleetType = 27,

        AbilityToCreateCorpsFleetType = 28,

        AbilityToCreateArmyFleetType = 29,

        AbilityToCreateFrontFleetType = 30,

        AbilityToCreateBaseFleetType = 31,

        /// <summary>
        /// Codes 32 to 35 raise ship weapon damage and 36 to 39 module weapon damage, each in
        /// ArmamentType order: laser, blaster, gun, missile.
        /// </summary>
        IncreaseWeaponsLaserDamage = 32,
        IncreaseWeaponsBlasterDamage = 33,
        IncreaseWeaponsGunDamage = 34,
        IncreaseWeaponsMissleDamage = 35,
        IncreaseModuleWeaponsLaserDamage = 36,
        IncreaseModuleWeaponsBlasterDamage = 37,
        IncreaseModuleWeaponsGunDamage = 38,
        IncreaseModuleWeaponsMissleDamage = 39,
    }
}
