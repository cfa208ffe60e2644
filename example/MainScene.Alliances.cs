using Entities;
using UnityEngine;
using UnityEngine.SceneManagement;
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
        // The rows in their order: research, embassy (to join); research, congress (to found). The rows' own
        // listener (set in their Awake) does nothing without an action, so the scene file holds these.
        var rows = window.allianceRequirements.GetComponentsInChildren<AllianceRequirementItem>(true);
        rows[0].actionBtn.onClick.AddPersistentListener(window.OnResearchAlliancesTechBtnClick);
        rows[1].actionBtn.onClick.AddPersistentListener(window.OnBuildEmbassyModuleBtnClick);
        rows[2].actionBtn.onClick.AddPersistentListener(window.OnResearchAlliancesTechBtnClick);
        rows[3].actionBtn.onClick.AddPersistentListener(window.OnBuildCongressModuleBtnClick);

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

/// <summary>
/// The chat, guide, tutorial, settings and help parts of the scene: the chat's invitation panel and copy tool, the
/// guide panel on the main screen with the guide list and a guide's details, the tutorial's hints under
/// TutorialManager (each with its text, saved under its own name), the settings' labels, the help window's one
/// category, the mute button in the header.
/// </summary>
public partial class MainScene
{
    partial void FinishChat()
    {
        // An invitation shows in its panel with the buttons to accept or decline it.
        var invites = chatClient.m_InviteManager;
        Place(invites.invitePanel, invites.inviteTxt, invites.bnAccept, invites.bnDecline);
        Key(invites.bnAccept.GetComponentInChildren<Text>(true), "Chat.Accept");
        Key(invites.bnDecline.GetComponentInChildren<Text>(true), "Chat.Decline");
        invites.invitePanel.SetActive(false);

        // Each chat window's copy tool, off until a click on a message opens it: its panel (the first child) with
        // the copy button, whose listener the prefab holds (so each window's copy calls its own tool).
        var copyTool = Child(chatClient.m_ChatPanel.chatPrefabs.ChatWindow.gameObject, "copyTool");
        copyTool.SetActive(false);
        var tool = copyTool.AddComponent<UICopyTool1>();
        var content = Child(copyTool, "content");
        content.AddComponent<RectTransform>();
        var copyBtn = NewButton(content, "copyBtn", () => { });
        copyBtn.onClick.AddPersistentListener(tool.OnCopyButton);
        Key(copyBtn.GetComponentInChildren<Text>(true), "Chat.Copy");
    }

    partial void FinishGuides()
    {
        var info = Window<GuideInfoWindow>(NewWindow("GuideInfo"), "GuideInfo");
        var guides = Window<GuidesWindow>(NewWindow("Guides"), "Guides");
        guides.guideInfoWindow = info;
        info.refInfoWindow.gameObject.SetActive(false);
        // A guide row: its picture (the second Image), its number, caption and button label, in this order, and the button.
        guides.guidePrefab.AddComponent<Image>();
        Child(guides.guidePrefab, "img").AddComponent<Image>();
        Child(guides.guidePrefab, "numTxt").AddComponent<Text>();
        Child(guides.guidePrefab, "captionTxt").AddComponent<Text>();
        NewButton(guides.guidePrefab, "bn", () => { });
        Child(guides.categoryPrefab, "Text").AddComponent<Text>();

        var panel = Child(canvas.gameObject, "GuideOnMainScreen");
        panel.SetActive(false);
        var onMain = panel.AddComponent<GuideOnMainScreen>();
        onMain.guidesWindow = guides;
        SceneManager.Fill(onMain);
        panel.SetActive(true);

        // The hints in their order per view; the ones without a window to wait for close on a tap on them.
        var manager = Object.FindObjectOfType<TutorialManager>();
        Hint<TResources>(manager, TutorialScene.SpaceStation, 1, true);
        Hint<TModules>(manager, TutorialScene.SpaceStation, 2, false);
        Hint<TTechs>(manager, TutorialScene.SpaceStation, 3, false);
        Hint<TShips>(manager, TutorialScene.SpaceStation, 4, false);
        Hint<TChat>(manager, TutorialScene.SpaceStation, 5, false);
        Hint<TSettings>(manager, TutorialScene.SpaceStation, 6, false);
        Hint<TMap>(manager, TutorialScene.SpaceStation, 7, false);
        Hint<TYou>(manager, TutorialScene.Map, 1, true);
        Hint<TEnemy>(manager, TutorialScene.Map, 2, true);
        Hint<TMapLegend>(manager, TutorialScene.Map, 3, true);
    }

    static T Hint<T>(TutorialManager manager, TutorialScene scene, float priority, bool closeOnTap) where T : TutorialBaseItem
    {
        var name = typeof(T).Name.Substring(1);
        var go = Child(manager.gameObject, typeof(T).Name);
        go.SetActive(false);
        var hint = go.AddComponent<T>();
        hint.Scene = scene;
        hint.Priority = priority;
        hint.IdToSave = name;
        Key(Child(go, "Text").AddComponent<Text>(), "Tutorial." + name);
        if (closeOnTap)
        {
            hint.clickAreaToClose = (RectTransform)Child(go, "closeArea").transform;
        }
        return hint;
    }

    partial void FinishSettings(Settings window)
    {
        Key(window.bnWriteQuestion.GetComponentInChildren<Text>(true), "Settings.AskQuestion");
        foreach (var toggle in window.pagesContainer.GetComponentsInChildren<Toggle>(true))
        {
            Key(toggle.GetComponentInChildren<Text>(true), "Settings." + toggle.name);
        }
        foreach (var slider in window.pagesContainer.GetComponentsInChildren<Slider>(true))
        {
            Key(slider.transform.parent.Find("Label").GetComponent<Text>(), "Settings." + slider.name);
        }
        // Help about the settings opens by itself the first time they open.
        window.gameObject.AddComponent<ShowHelp>().helpCategory = HelpCategory.Help;

        var help = canvas.help;
        var scroll = Child(help.gameObject, "helpButtonsScroll").AddComponent<ScrollRect>();
        help.helpButtonsContent.transform.SetParent(scroll.transform, false);
        var page = Child(help.currentContent, "HelpPage");
        Key(page.AddComponent<Text>(), "Help.Help");
        var category = NewButton(help.helpButtonsContent, "HelpBtn", () => { }).gameObject.AddComponent<HelpCategoryBtn>();
        category.Category = HelpCategory.Help;
        category.helpContentItemToShow = page;
        Key(category.GetComponentInChildren<Text>(true), "HelpCategory.Help");
        help.showNextTimeTgl.onValueChanged.AddListener(help.OnIsShowNextTimeValueChanged);
        Key(help.showNextTimeTgl.GetComponentInChildren<Text>(true), "Help.ShowNextTime");
        Key(help.bnReferalProgram.GetComponentInChildren<Text>(true), "Guide.ReferralProgram");
        help.askQuestionBtn.onClick.AddListener(help.OnAskQuestionBtnClick);
        Key(help.askQuestionBtn.GetComponentInChildren<Text>(true), "Settings.AskQuestion");
        Key(help.backBtn.GetComponentInChildren<Text>(true), "Help.Back");
        help.gameObject.SetActive(false);

        // The referral window help opens is a window of its own, closed at the start.
        help.refInfoWin.gameObject.SetActive(false);

        var mute = NewButton(canvas.header, "muteBtn", () => { });
        mute.gameObject.AddComponent<MuteButton>();
        Key(mute.GetComponentInChildren<Text>(true), "Settings.Mute");
    }
}
