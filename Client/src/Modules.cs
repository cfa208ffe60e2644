/*
 * Shows the space station screen: a summary of the user's modules and a list of them. Each time
 * the object is enabled, or when a Module change is reported, it reloads the user's modules and
 * component definitions, fills counts, connection totals and summed weapon, mining, armour and
 * hit-point figures, and rebuilds the list from moduleItemPrefab. The construct button opens
 * ModuleSelector with this window as parent, and tapping a module opens its info window.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Entities;
using SharedLib;

public class Modules : MonoBehaviour
{
    public ModuleSelector moduleSelector;

    public GameObject modulesContent;
    public ModuleItem moduleItemPrefab;
    public Map mapScript;

    public Text spaceStationTxt;
    public Text modulesHeaderTxt;
    public Text connectionsHeaderTxt;
    public Text freeHeaderTxt;
    public Text modulesValTxt;
    public Text connectionsValTxt;
    public Text freeValTxt;
    public Text hitPtsValTxt;
    public Text weaponValTxt;
    public Text miningValTxt;
    public Text armourValTxt;
    public Button constructNewModuleBtn;
    public Button showOnMapBtn;
    
    private IEnumerable<Module> userModules;
    private IEnumerable<ModuleComponents> modulesComponents;

    /// <summary>
    /// Registered for Module changes in Awake; Update polls IsUpdated every frame and reruns the
    /// full reload in OnEnable when it is set.
    /// </summary>
    ChangeChecker changeCheckerModule = new ChangeChecker();

    void Awake()
    {
        ChangeNotifier.AddListener(changeCheckerModule, typeof(Module));
    }

    void OnEnable()
    {
        // ToList snapshots the user's modules, so later repository changes appear only after the
        // next reload.
        userModules = IUMobileApp.Repo.ModuleRepo.GetAll().Where(x => x.UserId == IUMobileApp.User.Id).ToList();
        modulesComponents = IUMobileApp.Repo.ModuleComponentsRepo.GetAll();

        InitUI();

        PrintInfo();
        PrintUserModules();
    }

    private void Update()
    {
        if (changeCheckerModule.IsUpdated)
        {
            OnEnable();
        }
    }

    void InitUI()
    {
        constructNewModuleBtn.GetComponentInChildren<Text>().text = UnityUtils.Localize("Modules.ConstructNewModule");
        showOnMapBtn.GetComponentInChildren<Text>(true).text = UnityUtils.Localize("UserInfo.ShowOnMap");
        // The show-on-map button is hidden again on every reload.
        showOnMapBtn.gameObject.SetActive(false);

        spaceStationTxt.text = UnityUtils.Localize("Modules.Caption");
        modulesHeaderTxt.text = UnityUtils.Localize("Modules.Modules");
        connectionsHeaderTxt.text = UnityUtils.Localize("Modules.Connections");
        freeHeaderTxt.text = UnityUtils.Localize("Modules.Free");
    }

    void PrintInfo()
    {
        modulesValTxt.text = UnityUtils.NumToShortStr(userModules.Count());

        // Total capacity: each module adds its type's Connections value from the component
        // definitions.
        int connections = userModules.Sum(m => modulesComponents.FirstOrDefault(mc => mc.Type == m.Type).Connections);

        // Every module except the SpaceStation uses one connection, so 1 SpaceStation with 4 connections
        // plus 3 other modules leaves 1 free.
        int usedConnections = userModules.Where(x => x.Type != ModuleType.SpaceStation).Count();

        // Example: if the definitions give 6 connections in total and the user has 6 non-station
        // modules, 0 remain, so the value turns red and the construct button is disabled below.
        int freeConnections = connections - usedConnections;
        // With a threshold of 0, a free count of zero or below counts as out of connections.
        const int lowConnectionsCount = 0;

        if (freeConnections <= lowConnectionsCount)
        {
            connectionsValTxt.color = Color.red;
        }
        else
        {
            connectionsValTxt.color = Color.white;
        }

        connectionsValTxt.text = UnityUtils.NumToShortStr(connections);
        freeValTxt.text = UnityUtils.NumToShortStr(freeConnections);

        // These four types count as weapons; their production power is summed with the weapon
        // damage bonuses.
        var weaponModules = userModules.Where(x =>
            x.Type == ModuleType.LaserArmament
            || x.Type == ModuleType.MissilesLauncher
            || x.Type == ModuleType.BlasterArmament
            || x.Type == ModuleType.GunArmament
        );

        var userUserBonusesOfType = IUMobileApp.Repo.UserBonusRepo.GetUserUserBonusesByType(IUMobileApp.User.Id, BonusType.IncreaseWeaponsDamage).ToList();
        weaponValTxt.text = UnityUtils.NumToShortStr(weaponModules.Sum(m => Calculator.CalcModuleProductionPower(m, 
            modulesComponents.FirstOrDefault(mc => mc.Type == m.Type),
            userUserBonusesOfType
        )));

        // These four types count as mining; their power is summed with the resource mining bonuses
        // fetched below.
        var miningModules = userModules.Where(x =>
            x.Type == ModuleType.SilverMinerDrone
            || x.Type == ModuleType.AlloyWorks
            || x.Type == ModuleType.ElectronicsFactory
            || x.Type == ModuleType.HeliumExtractor
        );

        userUserBonusesOfType = IUMobileApp.Repo.UserBonusRepo.GetUserUserBonusesByType(IUMobileApp.User.Id, BonusType.IncreaseResourcesMining).ToList();
        miningValTxt.text = UnityUtils.NumToShortStr(miningModules.Sum(m => Calculator.CalcModuleProductionPower(m,
            modulesComponents.FirstOrDefault(mc => mc.Type == m.Type),
            userUserBonusesOfType
        )));

        var armourModules = userModules.Where(x =>
            x.Type == ModuleType.EnergyShield
            || x.Type == ModuleType.ThermalShield
            || x.Type == ModuleType.HeavyArmour
            || x.Type == ModuleType.AntiMissileSystem
        );

        // Armour totals are computed with the IncreaseWeaponsDamage bonuses, the same kind fetched for
        // weapons.
        userUserBonusesOfType = IUMobileApp.Repo.UserBonusRepo.GetUserUserBonusesByType(IUMobileApp.User.Id, BonusType.IncreaseWeaponsDamage).ToList();
        armourValTxt.text = UnityUtils.NumToShortStr(armourModules.Sum(m => Calculator.CalcModuleProductionPower(m, 
            modulesComponents.FirstOrDefault(mc => mc.Type == m.Type),
            userUserBonusesOfType
        )));

        userUserBonusesOfType = IUMobileApp.Repo.UserBonusRepo.GetUserUserBonusesByType(IUMobileApp.User.Id, BonusType.IncreaseModulesHitpoints).ToList();
        // Hit points are summed over every module, not only one category.
        hitPtsValTxt.text = UnityUtils.NumToShortStr(userModules.Sum(m => Calculator.CalcModuleHitPoints(m, 
            modulesComponents.FirstOrDefault(mc => mc.Type == m.Type),
            userUserBonusesOfType
        )));

        // Any single module under construction blocks starting another.
        var isUnderConstruction = userModules.FirstOrDefault(x => x.IsUnderConstruction) == null ? false : true;

        if (isUnderConstruction || freeConnections <= lowConnectionsCount)
        {
            constructNewModuleBtn.interactable = false;
        }
        else
        {
            constructNewModuleBtn.interactable = true;
        }
    }

    void PrintUserModules()
    {
        // Old tiles are removed first so that a rebuild does not duplicate entries.
        modulesContent.DeleteChildrenOnly();

        // Sorting by the ModuleType value groups modules of the same type together.
        foreach (var module in userModules.OrderBy(x => x.Type))
        {
            var moduleItem = modulesContent.AddChild(moduleItemPrefab);
            moduleItem.id = module.Id;
            moduleItem.moduleType = module.Type;
            moduleItem.img.sprite = Resources.Load<Sprite>("ModuleImages/" + Utils.GetLName(module.Type));
            moduleItem.quantityImg.gameObject.SetActive(false);
            moduleItem.levelImg.gameObject.SetActive(true);
            moduleItem.levelTxt.text = UnityUtils.NumToShortStr(Calculator.GetModuleTrueLevel(module));
            moduleItem.nameTxt.text = UnityUtils.Localize(Utils.GetLName(module.Type));
            moduleItem.btnAction = OnModuleItemClick;
            
            if (module.IsUnderConstruction)
            {
                moduleItem.underConstructionImg.gameObject.SetActive(true);
            }
            else
            {
                moduleItem.underConstructionImg.gameObject.SetActive(false);
            }
        }
    }

    public void OnConstructNewModuleBtnClick()
    {
        moduleSelector.Show(gameObject);
    }
    
    public void OnShowOnMapButtonClick()
    {
        mapScript.Show(gameObject, IUMobileApp.User);
    }

    void OnModuleItemClick(ModuleItem moduleItem)
    {
        // The module is fetched fresh by id, so the info window gets current data rather than the
        // snapshot.
        var module = IUMobileApp.Repo.ModuleRepo.GetById(moduleItem.id);
        FindObjectOfType<MainCanvas>().objectInfo.Show(gameObject, module);
    }
}
