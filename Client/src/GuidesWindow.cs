/*
 * Builds the guide list, a set of suggested next steps in three categories (upgrade a module,
 * research a technology, build a module), from the current user's data in IUMobileApp.Repo. Fill
 * walks all module components and technologies and keeps those the user can act on now, or those
 * with a completed guide whose reward is still unclaimed, and turns each into a GuideItemData.
 * When asked, it also puts a category header and a row prefab for each item into container. One
 * list of used progress ids is shared across the whole pass, so each unclaimed reward is attached
 * to one row only. Reward rows get a take-reward button that sends a server request, other rows
 * open guideInfoWindow, and the list is rebuilt on enable and whenever the ChangeChecker reports a
 * change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entities;
using SharedLib;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GuidesWindow : MonoBehaviour
{
    public GameObject container;
    public GameObject categoryPrefab;
    public GameObject guidePrefab;
    public Button bnBack;
    public GuideInfoWindow guideInfoWindow;
    /// <summary>
    /// Registered with ChangeNotifier in Awake; Update reads IsUpdated each frame to decide whether
    /// to rebuild.
    /// </summary>
    private ChangeChecker checker = new ChangeChecker();

    private void Awake()
    {
        // The window is rebuilt when a row of one of these entity types changes.
        ChangeNotifier.AddListener(checker,
            typeof (UserGuideProgress),
            typeof (Module),
            typeof (ModuleComponents),
            typeof (UserResearchedTechnology),
            typeof (User));

        bnBack.onClick.SetListener(OnBackClick);
    }

    private void OnEnable()
    {
        // Rebuilds each time the window is shown, so it opens with current data.
        Fill();
    }

    private void Update()
    {
        // Fill deletes and recreates all items, so it runs only after a change: a press and its
        // release then reach the same button.
        if (checker.IsUpdated)
        {
            Fill();
        }
    }

    /// <summary>
    /// Returns the items of all three categories. With isAddVisualItems false it only computes them
    /// and leaves container untouched. A row reaches the list either because it carries an
    /// unclaimed reward or because it passes that category's availability checks.
    /// </summary>
    public IEnumerable<GuideItemData> Fill(bool isAddVisualItems = true)
    {
        var result = new List<GuideItemData>();
        var userLevel = IUMobileApp.Repo.ModuleRepo.GetUserSpaceStationLevel(IUMobileApp.User.Id);
        var allUserGuideProgress =
            IUMobileApp.Repo.UserGuideProgressRepo.GetByUserId(IUMobileApp.User.Id).Where(x => x.IsCompleted && !x.IsRewardTaked);
        var alreadyShowedRewards = new List<int>();

        // Groups the user's modules by module type; indexing the lookup with a type the user has
        // no module of yields an empty sequence, so the loops below need no key check.
        var userModuleTypeById = IUMobileApp.Repo.ModuleRepo.GetUserModules(IUMobileApp.User.Id).ToLookup(x => x.Type);
        var verification = new Verification(IUMobileApp.Repo);

        if (isAddVisualItems)
        {
            // Clears old headers and rows before rebuilding; without this every Fill would append
            // another copy of the list.
            container.DeleteChildrenOnly();
        }

        if (isAddVisualItems)
        {
            container.AddChild(categoryPrefab).GetComponentInChildren<Text>().text = "Guide.mUp".Localize();
        }
        foreach (var moduleComponent in IUMobileApp.Repo.ModuleComponentsRepo.GetAll())
        {
            // Connection chambers are left out of both the upgrade and the build categories.
            if (Calculator.IsConnectionChamber(moduleComponent.Type))
            {
                continue;
            }
            var userModules = userModuleTypeById[moduleComponent.Type];

            foreach (var userModule in userModules)
            {
                // A module still under construction gets no upgrade row, not even for a pending
                // reward, because this check runs before the reward lookup.
                if (userModule.IsUnderConstruction) continue;

                // Default target level is the next one, e.g. a module at level 3 is captioned "to
                // level 4"; a found reward replaces it with the guide's CurrentValue.
                var nextLevel = userModule.Level + 1;
                // Queried again for each module: once a module claims a progress entry its id
                // joins alreadyShowedRewards, so a second module of the same type can only pick up
                // a different unclaimed entry.
                var guideProgress = GetGuideCompletedAndNotTakedByType(GuideType.UpgradeModule, alreadyShowedRewards).
                    FirstOrDefault(
                        x =>
                            x.ModuleComponentType.HasValue &&
                            x.ModuleComponentType.Value == moduleComponent.Type);

                var isHasGuide = guideProgress != null;

                if (!isHasGuide)
                {
                    var technology = IUMobileApp.Repo.TechnologyRepo.GetById(moduleComponent.ReqTechnologyId);
                    var researchedReqTech = IUMobileApp.Repo.UserResearchedTechnologyRepo
                        .GetByUserAndTechId(IUMobileApp.User.Id, technology.Id);

                    //если ещё не изучена необходимая технология
                    if (researchedReqTech == null)
                    {
                        continue;
                    }
                    //если технология изучается и она уже по уровню "настигла" модуль
                    //то, вообщем, когда техна исследуется, то всё равно её можно будет модернизировать, просто нужно будет подождать, пока исследуется,
                    //а подожать можно и взяв ускорители с полей боя
                    //значит НЕ нужно показывать
                    if (researchedReqTech.IsResearching && Calculator.GetTechTrueLevel(researchedReqTech) == Calculator.GetModuleTrueLevel(userModule))
                    {
                        continue;
                    }
                    //если изученная технология по уровню не выше уровня модуля
                    if (Calculator.GetTechTrueLevel(researchedReqTech) <= Calculator.GetModuleTrueLevel(userModule))
                    {
                        continue;
                    }
                }
                else
                {
                    nextLevel = (int)guideProgress.CurrentValue;
                    // Marks this progress entry as used so later modules and categories in this
                    // pass skip it.
                    alreadyShowedRewards.Add(guideProgress.Id);
                }

                // Sprite path and caption both come from the type's GetLName value; the button
                // action takes the reward when guideProgress is set, while the caption action
                // always opens the info window with this module's id.
                var data = new GuideItemData("ModuleImages/" + moduleComponent.Type.GetLName(),
                    "Guide.Upgrade".Localize() + " \"" + moduleComponent.Type.GetLName().Localize() + "\" " + "Guide.toLevel".Localize() + nextLevel.ToString(),
                    isHasGuide,
                    GetGuidButtonText(isHasGuide),
                    nextLevel.ToString(),
                    GetGuidButtonAction(guideProgress, GuideType.UpgradeModule, moduleComponent.Type, null, userModule.Id),
                    GetGuidTextnAction(guideProgress, GuideType.UpgradeModule, moduleComponent.Type, null, userModule.Id));

                result.Add(data);

                if (isAddVisualItems)
                {
                    CreateGuideItem(data);
                }

            }
        }

        if (isAddVisualItems)
        {
            container.AddChild(categoryPrefab).GetComponentInChildren<Text>().text = "Guide.mStudyTech".Localize();
        }

        var userResearchedTechnologies =
            IUMobileApp.Repo.UserResearchedTechnologyRepo.GetUserResearchedTechnologies(IUMobileApp.User.Id).ToList();
        // Keyed by technology id; FirstOrDefault below gives null for a technology the user has
        // never started.
        var researchedTechLookup = userResearchedTechnologies.ToLookup(x => x.TechnologyId);
        
        foreach (var tech in IUMobileApp.Repo.TechnologyRepo.GetAll().ToList())
        {
            var researchedTech = researchedTechLookup[tech.Id].FirstOrDefault();
            
            var guideProgress = GetGuideCompletedAndNotTakedByType(GuideType.StudyTechnology, alreadyShowedRewards).
                    FirstOrDefault(
                        x =>
                            x.TechnologyId.HasValue && 
                            x.TechnologyId.Value == tech.Id);

            // Level shown is 0 for an unstarted technology, otherwise the researched level plus
            // one, e.g. level 2 gives 3.
            long level = 0;
            if (researchedTech != null)
            {
                level = researchedTech.Level + 1;
            }

            var isHasGuide = guideProgress != null;

            if (!isHasGuide)
            {
                // Without a reward, a technology is listed only if the user's station level allows
                // it, its prerequisite (when there is one) is researched far enough, it is not
                // being researched right now, and it is not the started technology with id 9.
                if (!Calculator.IsHasRequiredBaseLvl(tech, researchedTech, userLevel))
                {
                    continue;
                }
                if (tech.ReqTechnologyId != null && 
                    !verification.IsUserResearchedReqTechnologyToLevel(IUMobileApp.User, tech, userResearchedTechnologies))
                {
                    continue;
                }
                if (researchedTech != null && researchedTech.IsResearching)
                {
                    continue;
                }
                if (researchedTech != null && tech.Id == 9)
                {
                    continue;
                }
            }
            else
            {
                if (researchedTech != null)
                {
                    // The guide's CurrentValue replaces the level only for a started technology;
                    // an unstarted one keeps 0.
                    level = guideProgress.CurrentValue;
                }
                alreadyShowedRewards.Add(guideProgress.Id);
            }

            var caption = string.Empty;

            // An unstarted technology is captioned as opening it, with no level; a started one
            // names the target level.
            if (researchedTech == null)
            {
                caption = "Guide.OpenTech".Localize() + " \"" + tech.Name.Localize() + "\"";
            }
            else
            {
                caption = "Guide.StudyTech".Localize() + " \"" + tech.Name.Localize() + "\" " + "Guide.toLevel".Localize() + level.ToString();
            }

            var data = new GuideItemData("TechImages/" + tech.Name,
                    caption,
                    isHasGuide,
                    GetGuidButtonText(isHasGuide),
                    level.ToString(),
                    GetGuidButtonAction(guideProgress, GuideType.StudyTechnology, null, tech.Id, null),
                    GetGuidTextnAction(guideProgress, GuideType.StudyTechnology, null, tech.Id, null));

            result.Add(data);
            if (isAddVisualItems)
            {
                CreateGuideItem(data);
            }
        }

        if (isAddVisualItems)
        {
            container.AddChild(categoryPrefab).GetComponentInChildren<Text>().text = "Guide.mBuild".Localize();
        }
        foreach (var moduleComponent in IUMobileApp.Repo.ModuleComponentsRepo.GetAll())
        {
            if (Calculator.IsConnectionChamber(moduleComponent.Type))
            {
                continue;
            }

            // For building, a reward row bypasses every availability check below.
            var guideProgress = GetGuideCompletedAndNotTakedByType(GuideType.BuildModule, alreadyShowedRewards).
                    FirstOrDefault(
                        x =>
                            x.ModuleComponentType.HasValue &&
                            x.ModuleComponentType.Value == moduleComponent.Type);

            var isHasGuide = guideProgress != null;

            if (!isHasGuide)
            {
                var userModules = userModuleTypeById[moduleComponent.Type];
                var userModulesCount = userModules.Count();

                // While any module of this type is under construction, no build row is offered for
                // it.
                if (userModules.Any(x => x.IsUnderConstruction))
                {
                    continue;
                }

                // Skips types already at the cap for the user's station level, e.g. 2 owned
                // against a cap of 2.
                if (userModulesCount >= Calculator.GetModulesMaxCounts(userLevel, moduleComponent))
                {
                    continue;
                }

                var technology = IUMobileApp.Repo.TechnologyRepo.GetById(moduleComponent.ReqTechnologyId);
                var researchedReqTech = IUMobileApp.Repo.UserResearchedTechnologyRepo
                    .GetByUserAndTechId(IUMobileApp.User.Id, technology.Id);

                //если ещё не изучена необходимая технология
                if (researchedReqTech == null)
                {
                    continue;
                }

                // A prerequisite still being researched hides the build row, unlike the upgrade
                // case, which still shows a row during research when the tech is above the module.
                if (researchedReqTech.IsResearching)
                {
                    continue;
                }
            }
            else
            {
                alreadyShowedRewards.Add(guideProgress.Id);
            }


            var data = new GuideItemData("ModuleImages/" + moduleComponent.Type.GetLName(),
                "Guide.Build".Localize() + " \"" + moduleComponent.Type.GetLName().Localize() + "\"",
                isHasGuide,
                GetGuidButtonText(isHasGuide),
                "1",
                GetGuidButtonAction(guideProgress, GuideType.BuildModule, moduleComponent.Type, null, null),
                GetGuidTextnAction(guideProgress, GuideType.BuildModule, moduleComponent.Type, null, null));

            result.Add(data);

            if (isAddVisualItems)
            {
                CreateGuideItem(data);
            }
        }

        // Reward rows move to the front; OrderByDescending is a stable sort, so rows keep their
        // category order within each group. The returned sequence is lazy but reads the finished
        // list.
        return result.OrderByDescending(x => x.isTakeReward);
    }

    /// <summary>
    /// Completed, unclaimed progress entries of one guide type, minus the ids already attached to a
    /// row. The filter is lazy, so it sees the list as it stands when the caller runs
    /// FirstOrDefault.
    /// </summary>
    private IEnumerable<UserGuideProgress> GetGuideCompletedAndNotTakedByType(GuideType guideType, List<int> alreadyShowedRewards)
    {
        return IUMobileApp.Repo.UserGuideProgressRepo.GetByUserIdAndType(IUMobileApp.User.Id, guideType).
                    Where(y => !alreadyShowedRewards.Contains(y.Id)).Where(x => !x.IsRewardTaked && x.IsCompleted);
    }

    private string GetGuidButtonText(bool isTakeReward)
    {
        if (isTakeReward)
        {
            return "Guide.TakeReward".Localize();
        }
        else
        {
            return "Guide.Info".Localize();
        }
    }

    /// <summary>
    /// Reward rows claim the reward on click; other rows open the info window for the given module
    /// type, technology or module.
    /// </summary>
    private Action GetGuidButtonAction(UserGuideProgress reward, GuideType guideType, ModuleType? modType, int? techId, int? moduleId)
    {
        if (reward != null)
        {
            return () => TakeReward(reward.Id);
        }

        return () => ShowGuideInfo(guideType, modType, techId, moduleId);
    }

    /// <summary>
    /// Always opens the info window, even on a reward row, where the caption is then the way to
    /// reach the info that the button no longer offers.
    /// </summary>
    private Action GetGuidTextnAction(UserGuideProgress reward, GuideType guideType, ModuleType? modType, int? techId, int? moduleId)
    {
        return () => ShowGuideInfo(guideType, modType, techId, moduleId);
    }

    private void CreateGuideItem(GuideItemData data)
    {
        // Expects the row prefab to hold at least two Images, the second being the icon, and at
        // least three Texts in the order number, caption, button label.
        var guide = container.AddChild(guidePrefab);

        guide.GetComponentsInChildren<Image>()[1].sprite = Resources.Load<Sprite>(data.spriteUrl);

        var texts = guide.GetComponentsInChildren<Text>();
        texts[0].text = data.numText;
        texts[1].text = data.caption;
        texts[2].text = data.buttonText;

        var bn = guide.GetComponentInChildren<Button>();

        bn.onClick.SetListener(() => data.buttonAction());

        // On reward rows the button takes the reward, so the caption gets a click handler that
        // opens the info. Such rows are tinted orange and moved to the top of container, above
        // even the first category header, with each new one landing before the earlier ones.
        if (data.isTakeReward)
        {
            texts[1].gameObject.SetEvent<PointerEventData>(EventTriggerType.PointerClick,
                (callbackData) => data.textAction());

            bn.SetBtnImageColor(UnityConstants.OrangeColor);

            guide.transform.SetAsFirstSibling();
        }
        else
        {
            bn.SetBtnImageColor(UnityConstants.StandardBtnColor);
        }
    }

    private void TakeReward(int userProgressId)
    {
        // Sends the progress id with no response handler; nothing is redrawn in this method.
        PhotonClient.Instance.SendRequest<bool>(RequestCode.TakeGuideReward, null, userProgressId);
    }

    private void ShowGuideInfo(GuideType guideType, ModuleType? modType, int? techId, int? moduleId)
    {
        // Passes this window's object along with the guide target.
        guideInfoWindow.Show(gameObject, guideType, modType, techId, moduleId);
    }

    private void OnBackClick()
    {
        // Returns to the space station window through the MainCanvas found in the scene.
        var mainCanvas = FindObjectOfType<MainCanvas>();
        mainCanvas.OpenWindow(mainCanvas.spaceStationModalWindow);
    }
}
