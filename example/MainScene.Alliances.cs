using Entities;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The alliance windows as the scene holds them: the requirement rows' buttons, the form that founds an
/// alliance (its language buttons, the dropdown of the four alliance types, close) and the window that sends
/// resources to a member (the slider's two value labels, the progress bar).
/// </summary>
public partial class MainScene
{
    partial void FinishAlliances(Alliances window)
    {
        // The rows in their order: research, embassy (to join); research, congress (to found).
        var rows = window.allianceRequirements.GetComponentsInChildren<AllianceRequirementItem>(true);
        rows[0].actionBtn.onClick.AddListener(window.OnResearchAlliancesTechBtnClick);
        rows[1].actionBtn.onClick.AddListener(window.OnBuildEmbassyModuleBtnClick);
        rows[2].actionBtn.onClick.AddListener(window.OnResearchAlliancesTechBtnClick);
        rows[3].actionBtn.onClick.AddListener(window.OnBuildCongressModuleBtnClick);

        // The list of alliances to join, the own alliance's members, and the rows of the alliance type's bonuses;
        // the vote buttons stay outside the poll panel (InitUI labels them while it is off).
        Place(window.alliancesTable, window.alliancesTitleTxt, window.alliancesHeaderTxt, window.typeHeaderTxt, window.languageHeaderTxt,
            window.allianceOverallRatingHeaderTxt, window.alliancesContent.transform);
        Place(window.allianceMembers, window.membersTitleTxt, window.commanderHeaderTxt, window.commanderOverallRatingHeaderTxt,
            window.commanderKickTxt, window.membersContent.transform);
        Place(window.poll, window.applicantCommanderNameBtn);
        Key(window.pollHeaderTxt, "Alliances.Poll");
        Row<BonusItem>(window.bonusesRows, "Bonus1");
        Row<BonusItem>(window.bonusesRows, "Bonus2");

        var create = window.createAlliance;
        create.createAllianceBtn.onClick.AddListener(create.OnCreateAllianceBtnClick);
        create.englishLangBtn.onClick.AddListener(create.OnEnglishLangBtnClick);
        create.deutschLangBtn.onClick.AddListener(create.OnDeutschLangBtnClick);
        create.russianLangBtn.onClick.AddListener(create.OnRussianLangBtnClick);
        foreach (AllianceType type in System.Enum.GetValues(typeof(AllianceType)))
        {
            create.typeDropdown.options.Add(new Dropdown.OptionData(type.ToString()));
        }
        create.typeDropdown.onValueChanged.AddListener(value => create.OnTypeDropdownValueChanged());
        NewButton(create.gameObject, "closeBtn", create.OnCloseBtnClick);
        create.gameObject.SetActive(false);

        var help = canvas.allianceHelpWindow;
        Child(help.slider.gameObject, "MinTxt").AddComponent<Text>();
        Child(help.slider.gameObject, "MaxTxt").AddComponent<Text>();
        help.goBar.AddComponent<LayoutElement>();
        help.gameObject.SetActive(false);
    }
}
