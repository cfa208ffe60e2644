/*
 * Fills a detail window for a placed module, a module type, a technology or a ship type, showing
 * its stats at the player's current level or the next one, with or without the player's bonuses.
 * Show stores the object and the window to return to, then resets the three toggles. Fill runs
 * after the window is enabled and again on every toggle change. It hides every parameter row and
 * then picks FillModule, FillTech or FillShip by the object's exact runtime type. Each of these
 * gets a level from GetLevelForShow, builds a stand-alone entity at that level, and turns on only
 * the rows whose values it computes through Calculator.
 */
using Entities;
using SharedLib;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class ObjectDeepInfoScript : MonoBehaviour
{
    public Text lbCaption;
    public Text lbDescription;
    public ScrollRect scroll;

    [Header("Parameters")]
    public GameObject diProdTime;
    public GameObject diWeapon1Type;
    public GameObject diWeapon1Time;
    public GameObject diWeapon1Dmg;
    public GameObject diWeapon1Radius;
    public GameObject diWeapon2Type;
    public GameObject diWeapon2Time;
    public GameObject diWeapon2Dmg;
    public GameObject diWeapon2Radius;
    public GameObject diWeapon3Type;
    public GameObject diWeapon3Time;
    public GameObject diWeapon3Dmg;
    public GameObject diWeapon3Radius;
    public GameObject diShield1;
    public GameObject diShield2;
    public GameObject diShield3;
    public GameObject diSpeedInSpace;
    public GameObject diSpeedInBattle;
    public GameObject diMiningPower;
    public GameObject diTrume;
    public GameObject diHeliumConsumption;
    public GameObject diReqPts;
    public GameObject diHP;
    public GameObject diRatingPts;
    public GameObject diStudyTime;
    public GameObject diBonus;
    public GameObject diReqSpaceStationLvl;

    public GameObject diConnections;
    public GameObject diWarehouse;
    public GameObject diProdPower;
    public GameObject diMaxQuantity;
    public GameObject diCraftQueue;

    public GameObject diModuleWeapType;
    public GameObject diModuleWeapParams;
    public GameObject diModuleWeapTime;

    public GameObject diModuleShieldType;
    public GameObject diModuleShieldParams;

    public Toggle isCurrentLvl;
    public Toggle isNextLvl;
    public Toggle isWithBonuses;

    public Button bnBack;
    public GameObject paramsContainer;

    /// <summary>
    /// The entity passed to Show. Fill reads its runtime type each time it runs.
    /// </summary>
    object objectToShow;

    GameObject parentWin;

    /// <summary>
    /// The level used for the caption and every computed value. Each Fill method sets it again.
    /// </summary>
    int lvlForShow;

    void Awake()
    {
        bnBack.onClick.SetListener(OnGoBackBtnClick);

        isCurrentLvl.onValueChanged.SetListener(
            (bool isChecked) =>
            {
                if (isChecked)
                {
                    // Keeps current and next level mutually exclusive. If the user unchecks the
                    // active one, neither is on and GetLevelForShow returns 0.
                    isNextLvl.isOn = false;
                }

                Fill();
            });

        isNextLvl.onValueChanged.SetListener(
            (bool isChecked) =>
            {
                if (isChecked)
                {
                    isCurrentLvl.isOn = false;
                }

                Fill();
            });

        isWithBonuses.onValueChanged.SetListener(
            (bool isChecked) =>
            {
                Fill();
            });


    }

    void OnEnable()
    {
        // Fill is deferred through DoAfterUpdate on every enable, so the rows are rebuilt whenever
        // the window reappears.
        this.DoAfterUpdate(() => {
            Fill();

        });
    }

    public void Show(GameObject parentWindow, object _objectToShow)
    {
        // The object is stored before the toggles change. Changing a toggle's isOn fires its
        // listener, which calls Fill on whatever objectToShow holds at that moment.
        objectToShow = _objectToShow;
        parentWin = parentWindow;

        // Next is cleared before current is set, so the exclusion listener does not see both
        // toggles checked.
        isNextLvl.isOn = false;
        isCurrentLvl.isOn = true;
        isWithBonuses.isOn = true;

        FindObjectOfType<MainCanvas>().OpenWindow(gameObject);
    }

    void Fill()
    {
        Clean();

        // Matching uses exact type equality, so a subclass of these types matches no branch. An
        // unmatched object leaves all rows hidden and the caption and description unchanged.
        if (objectToShow.GetType() == typeof(Module))
        {
            // A placed module looks up the components of its type and also passes the instance, so
            // the shown level starts from its true level rather than 0.
            var moduleComponents = IUMobileApp.Repo.ModuleComponentsRepo.GetByType(((Module)objectToShow).Type);
            FillModule(moduleComponents, (Module)objectToShow);
        }
        else if (objectToShow.GetType() == typeof(ModuleComponents))
        {
            FillModule((ModuleComponents)objectToShow);
        }
        else if (objectToShow.GetType() == typeof(Technology))
        {
            Technology technology = (Technology)objectToShow;
            var urs = IUMobileApp.Repo.UserResearchedTechnologyRepo.GetByUserAndTechId(IUMobileApp.User.Id, technology.Id);
            FillTech(technology, urs);
        }
        else if (objectToShow.GetType() == typeof(ShipComponents))
        {
            FillShip((ShipComponents)objectToShow);
        }
    }

    void SetParameter(GameObject diGoParam, string value)
    {
        diGoParam.gameObject.SetActive(true);
        // The row is expected to hold a label Text followed by a value Text. Only the second Text
        // found, inactive children included, gets the value. A row with fewer than two Texts
        // throws IndexOutOfRangeException.
        diGoParam.GetComponentsInChildren<Text>(true)[1].text = value;
    }

    void Clean()
    {
        // Hides every direct child of the container. Rows left over from a previous object or
        // level stay hidden unless the current Fill method turns them on again.
        foreach (Transform diObject in paramsContainer.transform)
        {
            diObject.gameObject.SetActive(false);
        }
    }

    void FillModule(ModuleComponents moduleComponents, Module _module = null)
    {
        Verification verification = new Verification(IUMobileApp.Repo);

        // Without an instance the base level is 0. For example, a module whose true level is 3
        // shows at 3 with current checked, 4 with next checked, and 0 with neither.
        lvlForShow = GetLevelForShow(_module == null ? 0 : SharedLib.Calculator.GetModuleTrueLevel(_module));

        // A stand-alone module at the shown level, with Id 0. Calculator therefore computes values
        // for that level rather than for the stored instance.
        Module module = new Module()
        {
            Id = 0,
            Level = lvlForShow,
            Type = moduleComponents.Type,
            UserId = IUMobileApp.User.Id
        };

        lbCaption.text = $"{UnityUtils.Localize(Utils.GetLName(moduleComponents.Type))} ({UnityUtils.Localize("Common.Level")}: {lvlForShow})";
        lbDescription.text = UnityUtils.Localize(Utils.GetDeepDescription(moduleComponents.Type));

        // A synthetic research record for the module's required technology, set to the module's
        // shown level. Only the weapon power calculation uses it.
        var urs = new UserResearchedTechnology()
        {
            Level = lvlForShow,
            UserId = IUMobileApp.User.Id,
            TechnologyId = moduleComponents.ReqTechnologyId
        };

        long prodTime = (long)Calculator.CalcModuleConstructionOrUpgradeTimeSec(module, moduleComponents, GetUserBonusesOfType(BonusType.DecreaseModulesConstructionTime));
        SetParameter(diProdTime, prodTime.GetTimeLeftString());

        // Connection chambers get no hit-point row.
        if (!Calculator.IsConnectionChamber(moduleComponents.Type))
        {
            SetParameter(diHP, Calculator.CalcModuleHitPoints(module, moduleComponents, GetUserBonusesOfType(BonusType.IncreaseModulesHitpoints)).NumToShortStr());
        }
        SetParameter(diConnections, moduleComponents.Connections.ToString());

        var userModuleBonuses = GetUserBonusesOfType(BonusType.IncreaseModulesWarehouses);
        // Sum of the protected storage across the five resource types; for example 100 helium plus
        // 50 alloys and zero elsewhere shows 150. The row stays hidden when the sum is zero.
        long totalWarehouseVolume = Calculator.CalcModuleProtectedWarehouseVolume(module, moduleComponents, ResourceType.Helium, userModuleBonuses) +
                                    Calculator.CalcModuleProtectedWarehouseVolume(module, moduleComponents, ResourceType.DarkMatter, userModuleBonuses) +
                                    Calculator.CalcModuleProtectedWarehouseVolume(module, moduleComponents, ResourceType.Electronics, userModuleBonuses) +
                                    Calculator.CalcModuleProtectedWarehouseVolume(module, moduleComponents, ResourceType.Alloys, userModuleBonuses) +
                                    Calculator.CalcModuleProtectedWarehouseVolume(module, moduleComponents, ResourceType.Silver, userModuleBonuses);
        if (totalWarehouseVolume > 0)
        {
            SetParameter(diWarehouse, totalWarehouseVolume.NumToShortStr());
        }
        SetParameter(diRatingPts, Calculator.CalcModuleAddedRatingPts(module, moduleComponents, GetUserBonusesOfType(BonusType.IncreaseAddedRatingPts)).NumToShortStr());

        // The production row appears only when the type's base production power is positive. The
        // value shown includes mining bonuses.
        if (moduleComponents.ProductionPower > 0)
        {
            SetParameter(diProdPower, Calculator.CalcModuleProductionPower(module, moduleComponents, GetUserBonusesOfType(BonusType.IncreaseResourcesMining)).ToString() + " " + UnityUtils.Localize("ObjectInfo.UnitMinute"));
        }

        // The maximum count uses the player's actual space station level, not lvlForShow.
        int spaceStationLevel = IUMobileApp.Repo.ModuleRepo.GetUserSpaceStationLevel(IUMobileApp.User.Id);
        int maxModulesCount = Calculator.GetModulesMaxCounts(spaceStationLevel, moduleComponents);
        SetParameter(diMaxQuantity, maxModulesCount.ToString());

        if (Calculator.IsArmamentModule(moduleComponents.Type))
        {
            // Armament modules are expected to carry an ArmamentType. Value throws
            // InvalidOperationException when it is null.
            SetParameter(diModuleWeapType, UnityUtils.Localize(Utils.GetLName(moduleComponents.ArmamentType.Value)));
            SetParameter(diModuleWeapParams, Calculator.GetArmamentRadius(moduleComponents.ArmamentType).ToString() + " " + UnityUtils.Localize("ObjectInfo.sCells") + " / " + Calculator.CalcModuleWeaponPower(module, moduleComponents.WeaponPower, urs, GetUserUserModuleBonusesByWeaponType(IUMobileApp.User.Id, moduleComponents.ArmamentType)).NumToShortStr() + " " + UnityUtils.Localize("ObjectInfo.sHP"));
            // The weapon time row shows the gun modules' shots per minute for every armament module.
            SetParameter(diModuleWeapTime, SharedConstants.GunModuleShootsPerMin.ToString());
        }

        if (Calculator.IsArmourModule(moduleComponents.Type))
        {
            // As with weapons, armour modules must carry an ArmourType for Value to succeed.
            SetParameter(diModuleShieldType, UnityUtils.Localize(Utils.GetLName(moduleComponents.ArmourType.Value)));
            SetParameter(diModuleShieldParams, Calculator.GetArmourRadius(moduleComponents.ArmourType).ToString() + " " + UnityUtils.Localize("ObjectInfo.sCells"));
        }

        // The bonus row appears only when the type provides a bonus. Its value is computed for the
        // stand-alone module at the shown level.
        if (moduleComponents.ProvidedBonusId != null)
        {
            var bonus = IUMobileApp.Repo.BonusRepo.GetById(moduleComponents.ProvidedBonusId.Value);
            double value = Calculator.CalcModuleBonusValue(module, bonus);
            SetParameter(diBonus, UnityUtils.GetDescription(bonus, value));
        }

        if (moduleComponents.Type == ModuleType.ScienceLab)
        {
            // busy is the player's current queue use and max is the capacity at the shown level.
            // Busy 2 with capacity 5 shows as "2 (5)".
            int busy = verification.BusyCraftQueue(IUMobileApp.Repo, IUMobileApp.User.Id);
            int max = verification.MaxCraftQueue(module);
            SetParameter(diCraftQueue, $"{busy} ({max})");
        }
    }

    void FillShip(ShipComponents shipComponents, Ship ship = null)
    {
        // The ship's level comes from the player's research record for this ship type. Without one
        // the base level is 0.
        var ustr = IUMobileApp.Repo.UserResearchedTechnologyRepo.GetShipUserResearchedTech(IUMobileApp.User.Id, shipComponents.Type);

        lvlForShow = GetLevelForShow(ustr == null ? 0 : Calculator.GetTechTrueLevel(ustr));

        lbCaption.text = $"{UnityUtils.Localize(Utils.GetLName(shipComponents.Type))} ({UnityUtils.Localize("Common.Level")}: {lvlForShow})";
        lbDescription.text = UnityUtils.Localize(Utils.GetDeepDescription(shipComponents.Type));

        // Built at the shown level, so every research-dependent ship value below reflects the
        // toggles rather than the stored record.
        var urs = new UserResearchedTechnology()
        {
            Level = lvlForShow,
            UserId = IUMobileApp.User.Id,
            TechnologyId = shipComponents.ReqTechnologyId
        };

        // Fill passes only the components, so ship is null in these calculations. Results depend
        // on the type data, the synthetic research level and bonuses.
        long prodTime = (long)Calculator.CalcShipConstructionTimeSec(ship, shipComponents, urs, GetUserBonusesOfType(BonusType.DecreaseShipsConstructionTime));

        SetParameter(diProdTime, prodTime.GetTimeLeftString());
        // The primary weapon and primary armour rows always appear. The secondary and extra weapon
        // and armour rows appear only when their types have values.
        SetParameter(diWeapon1Type, UnityUtils.Localize(Utils.GetLName(shipComponents.PrimaryArmamentType)));
        SetParameter(diWeapon1Time, shipComponents.PrimaryWeaponShootsMin.NumToShortStr());
        SetParameter(diWeapon1Dmg, Calculator.CalcShipWeaponPower(ship, shipComponents.PrimaryDmg, urs, GetUserUserShipBonusesByWeaponType(IUMobileApp.User.Id, shipComponents.PrimaryArmamentType)).NumToShortStr() + " " + UnityUtils.Localize("ObjectInfo.sHP"));
        SetParameter(diWeapon1Radius, Calculator.GetArmamentRadius(shipComponents.PrimaryArmamentType).ToString() + " " + UnityUtils.Localize("ObjectInfo.sCells"));

        if (shipComponents.SecondaryArmamentType.HasValue)
        {
            SetParameter(diWeapon2Type, UnityUtils.Localize(Utils.GetLName(shipComponents.SecondaryArmamentType.Value)));
            SetParameter(diWeapon2Time, shipComponents.SecondaryWeaponShootsMin.NumToShortStr());
            SetParameter(diWeapon2Dmg, Calculator.CalcShipWeaponPower(ship, shipComponents.SecondaryDmg, urs, GetUserUserShipBonusesByWeaponType(IUMobileApp.User.Id, shipComponents.SecondaryArmamentType)).NumToShortStr() + " " + UnityUtils.Localize("ObjectInfo.sHP"));
            SetParameter(diWeapon2Radius, Calculator.GetArmamentRadius(shipComponents.SecondaryArmamentType.Value).ToString() + " " + UnityUtils.Localize("ObjectInfo.sCells"));
        }

        if (shipComponents.ExtraArmamentType.HasValue)
        {
            SetParameter(diWeapon3Type, UnityUtils.Localize(Utils.GetLName(shipComponents.ExtraArmamentType.Value)));
            SetParameter(diWeapon3Time, shipComponents.ExtraWeaponShootsMin.NumToShortStr());
            SetParameter(diWeapon3Dmg, Calculator.CalcShipWeaponPower(ship, shipComponents.ExtraDmg, urs, GetUserUserShipBonusesByWeaponType(IUMobileApp.User.Id, shipComponents.ExtraArmamentType)).NumToShortStr() + " " + UnityUtils.Localize("ObjectInfo.sHP"));
            SetParameter(diWeapon3Radius, Calculator.GetArmamentRadius(shipComponents.ExtraArmamentType.Value).ToString() + " " + UnityUtils.Localize("ObjectInfo.sCells"));
        }

        SetParameter(diShield1, UnityUtils.Localize(Utils.GetLName(shipComponents.PrimaryArmourType)));
        if (shipComponents.SecondaryArmourType.HasValue)
        {
            SetParameter(diShield2, UnityUtils.Localize(Utils.GetLName(shipComponents.SecondaryArmourType.Value)));
        }
        if (shipComponents.ExtraArmourType.HasValue)
        {
            SetParameter(diShield3, UnityUtils.Localize(Utils.GetLName(shipComponents.ExtraArmourType.Value)));
        }

        // Speed in battle and required command points come straight from the type data. Speed in
        // space, mining, cargo, helium use, hit points and rating go through Calculator at the
        // shown level.
        SetParameter(diSpeedInSpace, Calculator.CalcShipSpeed(ship, shipComponents, urs, GetUserBonusesOfType(BonusType.IncreaseShipsSpeed)).NumToShortStr());
        SetParameter(diSpeedInBattle, shipComponents.SpeedInBattle.NumToShortStr());
        SetParameter(diMiningPower, Calculator.CalcShipMiningPower(ship, shipComponents, urs, GetUserBonusesOfType(BonusType.IncreaseResourcesMining)).NumToShortStr() + " " + UnityUtils.Localize("ObjectInfo.UnitHour"));
        SetParameter(diTrume, Calculator.CalcShipWarehouse(ship, shipComponents, urs).NumToShortStr());
        SetParameter(diHeliumConsumption, Calculator.CalcShipMaintenanceCostHelium(ship, shipComponents, urs).NumToShortStr() + " " + UnityUtils.Localize("ObjectInfo.UnitHour"));
        SetParameter(diReqPts, shipComponents.ReqCommandPoints.NumToShortStr());
        SetParameter(diHP, Calculator.CalcShipHitPoints(ship, shipComponents, urs, GetUserBonusesOfType(BonusType.IncreaseShipsHitpoints)).NumToShortStr());
        SetParameter(diRatingPts, Calculator.CalcShipAddedRatingPts(ship, 1, shipComponents, urs, GetUserBonusesOfType(BonusType.IncreaseAddedRatingPts)).NumToShortStr());
    }

    void FillTech(Technology technology, UserResearchedTechnology urs = null)
    {
        // The record from the repository may be null when the technology has not been researched,
        // which makes the base level 0.
        lvlForShow = GetLevelForShow(urs == null ? 0 : Calculator.GetTechTrueLevel(urs));

        lbCaption.text = $"{UnityUtils.Localize(technology.Name)} ({UnityUtils.Localize("Common.Level")}: {lvlForShow})";
        lbDescription.text = UnityUtils.Localize(technology.Name + ".Deep");

        // A research record at the shown level feeds the rating and required-base-level
        // calculations. Research time takes lvlForShow directly.
        var ustr = new UserResearchedTechnology()
        {
            Level = lvlForShow,
            UserId = IUMobileApp.User.Id,
            TechnologyId = technology.Id
        };

        int spaceStationLevel = IUMobileApp.Repo.ModuleRepo.GetUserSpaceStationLevel(IUMobileApp.User.Id);

        SetParameter(diRatingPts, Calculator.CalcAddedRatingPts(technology, ustr, GetUserBonusesOfType(BonusType.IncreaseAddedRatingPts)).NumToShortStr());
        SetParameter(diStudyTime, Calculator.CalcTechResearchTimeSec(technology, lvlForShow, GetUserBonusesOfType(BonusType.DecreaseTechsResearchTime)).GetTimeLeftString());
        // The required station level is computed from the technology at the shown level and the
        // player's actual station level.
        SetParameter(diReqSpaceStationLvl, Calculator.GetRequiredBaseLvl(technology, ustr, spaceStationLevel).NumToShortStr());
        // The bonus row appears only when the technology provides one. Its value is computed from
        // the synthetic research record.
        if (technology.ProvidedBonusId != null)
        {
            var bonus = IUMobileApp.Repo.BonusRepo.GetById(technology.ProvidedBonusId.Value);
            double value = Calculator.CalcTechBonusValue(technology, bonus, ustr);
            SetParameter(diBonus, UnityUtils.GetDescription(bonus, value));
        }
    }

    private List<UserBonus> GetUserBonusesOfType(BonusType bonusType)
    {
        // With the bonus toggle off this returns an empty list, so Calculator gets no bonuses and
        // shows base values.
        return isWithBonuses.isOn ? IUMobileApp.Repo.UserBonusRepo.GetUserUserBonusesByType(IUMobileApp.User.Id, bonusType).ToList() : new List<UserBonus>();
    }

    public List<UserBonus> GetUserUserShipBonusesByWeaponType(int userId, ArmamentType? armamentType, IEnumerable<UserBonus> whereSearch = null, IEnumerable<Bonus> allBonuses = null)
    {
        // Gives an empty list when bonuses are off. Otherwise it returns the current player's ship
        // bonuses for the given armament type as a list.
        return isWithBonuses.isOn ? IUMobileApp.Repo.UserBonusRepo.GetUserUserShipBonusesByWeaponType(IUMobileApp.User.Id, armamentType, whereSearch, allBonuses).ToList() : new List<UserBonus>();
    }

    public List<UserBonus> GetUserUserModuleBonusesByWeaponType(int userId, ArmamentType? armamentType, IEnumerable<UserBonus> whereSearch = null, IEnumerable<Bonus> allBonuses = null)
    {
        // Works like the ship variant, but returns module weapon bonuses for the armament type.
        return isWithBonuses.isOn ? IUMobileApp.Repo.UserBonusRepo.GetUserUserModuleBonusesByWeaponType(IUMobileApp.User.Id, armamentType, whereSearch, allBonuses).ToList() : new List<UserBonus>();
    }

    /// <summary>
    /// Maps the toggles to a level. Current gives currentLvl, next gives currentLvl + 1, and
    /// neither gives 0. Current takes precedence if both are somehow on.
    /// </summary>
    private int GetLevelForShow(int currentLvl)
    {
        if (isCurrentLvl.isOn)
        {
            return currentLvl;
        }
        if (isNextLvl.isOn)
        {
            return currentLvl + 1;
        }

        return 0;
    }

    void OnGoBackBtnClick()
    {
        // Returns to the window that was passed to Show.
        FindObjectOfType<MainCanvas>().OpenWindow(parentWin);
    }
}
