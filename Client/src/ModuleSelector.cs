/*
 * Lists every module type the user could build, showing how many of each the user owns and marking
 * unbuildable ones in red. Show caches all module component definitions and the user's modules,
 * then fills the ModuleItem tiles already placed under moduleTypesContent by index, so Show must
 * run before PrintModuleTypes. Clicking a tile opens the object info window for that type's
 * components, and closing returns to the window that opened the selector.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Entities;
using SharedLib;

public class ModuleSelector : MonoBehaviour
{
    public Text titleTxt;

    public GameObject moduleTypesContent;

    private GameObject parentWin;
    private List<ModuleComponents> modulesComponents;
    private List<Module> userModules;

    public void Show(GameObject parentWindow)
    {
        parentWin = parentWindow;
        modulesComponents = IUMobileApp.Repo.ModuleComponentsRepo.GetAll().ToList();
        userModules = IUMobileApp.Repo.ModuleRepo.GetUserModules(IUMobileApp.User.Id).ToList();

        InitUI();
        PrintModuleTypes();
        FindObjectOfType<MainCanvas>().OpenWindow(gameObject, false);
    }

    private void InitUI()
    {
        titleTxt.text = UnityUtils.Localize("Common.SelectModuleType");
    }

    void PrintModuleTypes()
    {
        var researchedTechnologies = IUMobileApp.Repo.UserResearchedTechnologyRepo.GetUserResearchedTechnologies(IUMobileApp.User.Id).ToList();
        // Passing true includes inactive tiles, which is needed because tiles hidden on an earlier
        // call are reused here.
        var moduleItems = moduleTypesContent.GetComponentsInChildren<ModuleItem>(true).ToList();

        for (int i = 0; i < moduleItems.Count; i++)
        {
            // Tiles beyond the number of component definitions are hidden; if there are more
            // definitions than tiles, the extra types get no tile.
            if(i >= modulesComponents.Count)
            {
                moduleItems[i].gameObject.SetActive(false);
                continue;
            }

            var moduleComponents = modulesComponents[i];

            var moduleQuantity = userModules.FindAll(x => x.Type == moduleComponents.Type).Count;

            moduleItems[i].gameObject.SetActive(true);

            moduleItems[i].moduleType = moduleComponents.Type;
            moduleItems[i].img.sprite = Resources.Load<Sprite>("ModuleImages/" + Utils.GetLName(moduleComponents.Type));
            
            // A zero count shows "-" instead of a number.
            moduleItems[i].quantityTxt.text = moduleQuantity.Equals(0) ? "-" : UnityUtils.NumToShortStr(moduleQuantity);
            moduleItems[i].nameTxt.text = UnityUtils.Localize(Utils.GetLName(moduleComponents.Type));

            moduleItems[i].btnAction = OnModuleItemClick;

            moduleItems[i].levelImg.gameObject.SetActive(false);
            moduleItems[i].quantityImg.gameObject.SetActive(true);
            moduleItems[i].underConstructionImg.gameObject.SetActive(false);

            Verification verification = new Verification(IUMobileApp.Repo);

            // A red name means Verification rejects building this type for the user, given
            // researched technologies and current modules; the tile stays clickable either way.
            if (!verification.CanBuyOrConstructModule(IUMobileApp.User, moduleComponents, researchedTechnologies, userModules))
            {
                moduleItems[i].nameTxt.color = Color.red;
            }
            else
            {
                moduleItems[i].nameTxt.color = Color.white;
            }
        }
    }

    public void OnModuleItemClick(ModuleItem moduleItem)
    {
        // The components are looked up again by type from the repository rather than taken from
        // the cached list.
        var moduleComponents = IUMobileApp.Repo.ModuleComponentsRepo.GetByType(moduleItem.moduleType);
        FindObjectOfType<MainCanvas>().objectInfo.Show(gameObject, moduleComponents);
    }

    public void OnCloseBtnClick()
    {
        FindObjectOfType<MainCanvas>().OpenWindow(parentWin, false);
    }
}
