/*
 * Fills a guide window for one task (upgrading a module, building a module or studying a
 * technology) with an image, title, description and the resources earned for doing it. Show reads
 * the matching record from IUMobileApp.Repo and works out each reward as RewardPercentageForTask
 * percent of the task's resource cost. It passes the result to SetReward, which also writes a
 * second row scaled by AffiliateGuideCompleteRewardPercentage. The back and invite buttons are
 * wired once in Awake, while the do-task button is rewired on every Show to open objectInfo for
 * the current target.
 */
using Entities;
using SharedLib;
using System;
using UnityEngine;
using UnityEngine.UI;

public class GuideInfoWindow : MonoBehaviour
{
    public ReferralInfoWindow refInfoWindow;
    public Text lbTitle;
    public Text lbDesk;
    public Image image;
    public Text imageNum;
    public Button bnInvite;
    public Button bnBack;
    public Button bnDoTask;    
    public ObjectInfoScript objectInfo;

    [Header("reward")]
    public Text darkYou;
    public Text silverYou;
    public Text alloysYou;
    public Text electrYou;
    public Text heliumYou;
    public Text imperialsYou;
    public Text darkAffiliate;
    public Text silverAffiliate;
    public Text alloysAffiliate;
    public Text electrAffiliate;
    public Text heliumAffiliate;
    public Text imperialsAffiliate;

    /// <summary>
    /// Window passed to the last Show call; the back button reopens it, so it holds nothing useful
    /// until Show has run.
    /// </summary>
    private GameObject parentWin;

    private void Awake()
    {        
        // Back and invite do not depend on the task shown, so they are wired once here, unlike
        // bnDoTask, which Show rebinds on each call.
        bnBack.onClick.SetListener(OnCloseBtnClick);
        bnInvite.onClick.SetListener(OnInviteBtnClick);
    }

    /// <summary>
    /// Only the id matching guideType is read: moduleId for UpgradeModule, modType for BuildModule, techId for
    /// StudyTechnology. A null in the one that is read throws InvalidOperationException from .Value.
    /// parentWindow is reopened when the back button is pressed.
    /// </summary>
    public void Show(GameObject parentWindow, GuideType guideType, ModuleType? modType, int? techId, int? moduleId)
    {
        parentWin = parentWindow;
        FindObjectOfType<MainCanvas>().OpenWindow(gameObject, false);

        switch (guideType)
        {   
            case GuideType.UpgradeModule:
                var module = IUMobileApp.Repo.ModuleRepo.GetById(moduleId.Value);
                var moduleComponents = IUMobileApp.Repo.ModuleComponentsRepo.GetByType(module.Type);
                // The guide targets the next level, so a module at level 3 shows 4 in both the
                // badge and the title.
                var level = module.Level + 1;

                // The sprite is looked up under Resources/ModuleImages by the type's GetLName key,
                // and the same key, localized, names the module in the title.
                image.sprite = Resources.Load<Sprite>("ModuleImages/" + moduleComponents.Type.GetLName());
                imageNum.text = level.ToString();

                var description = moduleComponents.Type.GetDescription();
                lbDesk.text = description.Localize();

                lbTitle.text = "Guide.Upgrade".Localize() + " \"" + moduleComponents.Type.GetLName().Localize() + "\" " + "Guide.toLevel".Localize() + level.ToString();

                // Costs come from Calculator for the module's current state, so the reward follows
                // the size of the upgrade being suggested.
                var darkMatter = Calculator.CalcModuleReqDarkMatter(module, moduleComponents);
                var alloys = Calculator.CalcModuleReqAlloys(module, moduleComponents);
                var electronics = Calculator.CalcModuleReqElectronics(module, moduleComponents);
                var helium = Calculator.CalcModuleReqHelium(module, moduleComponents);
                var silver = Calculator.CalcModuleReqSilver(module, moduleComponents);

                // Each reward is RewardPercentageForTask percent of the cost: with a percentage of
                // 10 and a dark matter cost of 500, the reward is 0.1 * 500 = 50. Imperials is
                // never set here, so its labels show the GameResources default.
                SetReward(new GameResources() { DarkMatter = SharedConstants.RewardPercentageForTask / 100d * darkMatter,
                    Alloys = SharedConstants.RewardPercentageForTask / 100d * alloys,
                    Electronics = SharedConstants.RewardPercentageForTask / 100d * electronics,
                    Helium = SharedConstants.RewardPercentageForTask / 100d * helium,
                    Silver = SharedConstants.RewardPercentageForTask / 100d * silver });
                // The lambda captures this call's module, so a later press opens the module from
                // the most recent Show.
                bnDoTask.onClick.SetListener(() => objectInfo.Show(gameObject, module, null, false));

                break;

            case GuideType.BuildModule:

                // Building always starts at level 1, so the cost is the flat Req values of the
                // components record, with no Calculator step.
                var componentsModul = IUMobileApp.Repo.ModuleComponentsRepo.GetByType(modType.Value);

                image.sprite = Resources.Load<Sprite>("ModuleImages/" + componentsModul.Type.GetLName());
                imageNum.text = "1";

                var descriptionComp = componentsModul.Type.GetDescription();
                lbDesk.text = descriptionComp.Localize();

                lbTitle.text = "Guide.Build".Localize() + " \"" + componentsModul.Type.GetLName().Localize();

                var darkMatterComp = componentsModul.ReqDarkMatter;
                var alloysComp = componentsModul.ReqAlloys;
                var electronicsComp = componentsModul.ReqElectronics;
                var heliumComp = componentsModul.ReqHelium;
                var silverComp = componentsModul.ReqSilver;

                SetReward(new GameResources()
                {
                    DarkMatter = SharedConstants.RewardPercentageForTask / 100d * darkMatterComp,
                    Alloys = SharedConstants.RewardPercentageForTask / 100d * alloysComp,
                    Electronics = SharedConstants.RewardPercentageForTask / 100d * electronicsComp,
                    Helium = SharedConstants.RewardPercentageForTask / 100d * heliumComp,
                    Silver = SharedConstants.RewardPercentageForTask / 100d * silverComp
                });
                bnDoTask.onClick.SetListener(() => objectInfo.Show(gameObject, componentsModul, null, false));

                break;

            case GuideType.StudyTechnology:

                var tech = IUMobileApp.Repo.TechnologyRepo.GetById(techId.Value);
                // A null result means the user has not researched this technology yet; it is still
                // passed to the Calculator calls below.
                var UserResearchTech = IUMobileApp.Repo.UserResearchedTechnologyRepo.GetByUserAndTechId(IUMobileApp.User.Id, tech.Id);

                image.sprite = Resources.Load<Sprite>("TechImages/" + tech.Name);
                var levelTech = 0;
                // Technologies get no description here, so the text is cleared to drop one left
                // from an earlier Show.
                lbDesk.text = string.Empty;
                if (UserResearchTech == null)
                {
                    lbTitle.text = "Guide.OpenTech".Localize() + " \"" + tech.Name.Localize() + "\"";
                    imageNum.text = string.Empty;
                }
                else
                {
                    // A technology researched to level 2 gives a target of 3 in the title and
                    // badge; an unresearched one shows no number.
                    levelTech = UserResearchTech.Level + 1;
                    lbTitle.text = "Guide.StudyTech".Localize() + " \"" + tech.Name.Localize() + "\" " + "Guide.toLevel".Localize() + levelTech.ToString();
                    imageNum.text = levelTech.ToString();
                }
                var darkMatterTech = Calculator.CalcTechResearchReqDarkMatter(tech, UserResearchTech);
                var alloysTech = Calculator.CalcTechResearchReqAlloys(tech, UserResearchTech);
                var electronicsTech = Calculator.CalcTechResearchReqElectronics(tech, UserResearchTech);
                var heliumTech = Calculator.CalcTechResearchReqHelium(tech, UserResearchTech);
                var silverTech = Calculator.CalcTechResearchReqSilver(tech, UserResearchTech);

                SetReward(new GameResources()
                {
                    DarkMatter = SharedConstants.RewardPercentageForTask / 100d * darkMatterTech,
                    Alloys = SharedConstants.RewardPercentageForTask / 100d * alloysTech,
                    Electronics = SharedConstants.RewardPercentageForTask / 100d * electronicsTech,
                    Helium = SharedConstants.RewardPercentageForTask / 100d * heliumTech,
                    Silver = SharedConstants.RewardPercentageForTask / 100d * silverTech
                });

                bnDoTask.onClick.SetListener(() => objectInfo.Show(gameObject, tech, null, false));

                break;

            default:
                // Any other guide type is rejected after the window has already been opened and
                // before any label or listener is changed.
                throw new ArgumentOutOfRangeException("guideType", guideType.ToString());
        }
    }

    /// <summary>
    /// Writes the player's reward and, beside it, the affiliate's share, each shortened by
    /// NumToShortStr.
    /// </summary>
    private void SetReward(GameResources reward)
    {
        alloysYou.text = UnityUtils.NumToShortStr(reward.Alloys);
        darkYou.text = UnityUtils.NumToShortStr(reward.DarkMatter);
        electrYou.text = UnityUtils.NumToShortStr(reward.Electronics);
        heliumYou.text = UnityUtils.NumToShortStr(reward.Helium);
        silverYou.text = UnityUtils.NumToShortStr(reward.Silver);
        imperialsYou.text = UnityUtils.NumToShortStr(reward.Imperials);

        // The affiliate gets AffiliateGuideCompleteRewardPercentage percent of the player's
        // reward: with 20 and a player reward of 50 alloys, the value is 50 * 0.2 = 10.
        alloysAffiliate.text = UnityUtils.NumToShortStr(reward.Alloys * (SharedConstants.AffiliateGuideCompleteRewardPercentage / 100d));
        darkAffiliate.text = UnityUtils.NumToShortStr(reward.DarkMatter * (SharedConstants.AffiliateGuideCompleteRewardPercentage / 100d));
        electrAffiliate.text = UnityUtils.NumToShortStr(reward.Electronics * (SharedConstants.AffiliateGuideCompleteRewardPercentage / 100d));
        heliumAffiliate.text = UnityUtils.NumToShortStr(reward.Helium * (SharedConstants.AffiliateGuideCompleteRewardPercentage / 100d));
        silverAffiliate.text = UnityUtils.NumToShortStr(reward.Silver * (SharedConstants.AffiliateGuideCompleteRewardPercentage / 100d));
        imperialsAffiliate.text = UnityUtils.NumToShortStr(reward.Imperials * (SharedConstants.AffiliateGuideCompleteRewardPercentage / 100d));
    }

    private void OnCloseBtnClick()
    {
        FindObjectOfType<MainCanvas>().OpenWindow(parentWin, false);
    }

    private void OnInviteBtnClick()
    {
        refInfoWindow.Show(gameObject);
    }
}
