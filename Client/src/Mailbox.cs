/*
 * Drives a mailbox window. It loads the current user's mails from the repository, newest first,
 * and renders the selected mail's body and a list of clickable mail rows. It also sends server
 * requests to mark mails viewed, delete them, reply to them and answer alliance invitations. The
 * selected mail is kept in one field across enables, so reopening the window shows the same mail
 * unless a delete cleared it. A ChangeChecker registered for Mail changes is polled every frame
 * and triggers a full reload. MailItem rows call back through a delegate, which reselects a mail
 * and redraws the whole window.
 */
using SharedLib;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Entities;

public class Mailbox : MonoBehaviour
{
    public BattleResult battleResult;
    public SendMail sendMail;
    public GameObject mailsContent;
    public MailItem mailItemPrefab;
    public Image senderLogoImg;
    public Text senderTxt;
    public Text topicTxt;
    public InputField contentTxt;
    public GameObject mailboxIsEmpty;
    public GameObject mailboxNotEmpty;
    public Button yesBtn;
    public Button noBtn;
    public Button replyBtn;
    /// <summary>
    /// Currently selected mail; null until OnEnable picks one, and null again after a successful
    /// delete. It is reused across enables and may be an instance from an earlier load, so rows
    /// match it by Id.
    /// </summary>
    private Mail mail;
    private List<Mail> userMails;

    /// <summary>
    /// Registered for Mail changes in Awake and polled in Update to trigger a reload.
    /// </summary>
    ChangeChecker changeCheckerMail = new ChangeChecker();   
   
    void Awake()
    {
        ChangeNotifier.AddListener(changeCheckerMail, typeof(Mail));
    }
    void OnEnable()
    {

        // Reloaded on every enable and sorted newest first; this order is the row order in
        // PrintMails.
        userMails = IUMobileApp.Repo.MailRepo.GetUserMails(IUMobileApp.User.Id).OrderByDescending(x => x.SendDate).ToList();

        // Keeps the previous selection. Only when none exists does the newest mail become
        // selected, which is null if the user has no mail.
        if (mail == null)
        {
            mail = userMails.OrderByDescending(x => x.SendDate).FirstOrDefault();
        }
        PrintMailbox();
    }

    void Update()
    {
        // Reuses OnEnable for the reload, so the selection is kept and the whole window is
        // redrawn.
        if (changeCheckerMail.IsUpdated)
        {
            userMails = IUMobileApp.Repo.MailRepo.GetUserMails(IUMobileApp.User.Id).ToList();
            OnEnable();
        }
        // Reply is enabled only for mails from a space station owner, because OnReplyBtnClick
        // looks up SenderId as a user.
        if(mail != null && mail.SenderType == MailSenderType.SpaceStationOwner)
        {
            replyBtn.interactable = true;
        }
        else
        {
            replyBtn.interactable = false;
        }
    }

    private void PrintMailbox()
    {
        // With no mails, only the empty panel is shown and neither the content nor the list is
        // rendered.
        if (userMails.Count == 0)
        {
            mailboxIsEmpty.gameObject.SetActive(true);
            mailboxNotEmpty.gameObject.SetActive(false);
        }
        else
        {
            mailboxIsEmpty.gameObject.SetActive(false);
            mailboxNotEmpty.gameObject.SetActive(true);
            // Content is rendered before the list because it marks the selected mail viewed. When
            // the selection is the list's own instance, its row then already shows the opened
            // icon.
            PrintMailContent();
            PrintMails();
        }
    }

    private void PrintMails()
    {
        if (mail == null)
        {
            return;
        }

        // Rows are rebuilt from scratch on each call, so old rows never linger after a reload or a
        // selection change.
        mailsContent.DeleteChildrenOnly();

        foreach (var item in userMails)
        {
            var mailItem = mailsContent.AddChild(mailItemPrefab);
            mailItem.id = item.Id;

            // Viewed mails get the opened icon in gray; unviewed rows keep the prefab's icon and
            // color.
            if (item.IsViewed)
            {
                mailItem.statusImg.sprite = Resources.Load<Sprite>("CommonImages/EmailOpened");
                mailItem.statusImg.color = Color.gray;
            }

            // Selection is matched by Id, not by reference, and its orange color overrides the
            // gray of a viewed mail.
            if (item.Id == mail.Id)
            {
                mailItem.statusImg.color = UnityConstants.OrangeColor;
            }

            // Appends a zero-padded hour and minute to the short date, e.g. 9:05 becomes " 09:05".
            mailItem.dateTxt.text = item.SendDate.GetDateInPrintableFormat(isShortForm: true) + string.Format(" {0}:{1}", item.SendDate.FromDbTime().Hour.ToString("00"), item.SendDate.FromDbTime().Minute.ToString("00"));

            // Crew and empire topics are localization keys, while alliance topics are shown as
            // written. A sender type outside these four leaves the row's sender and topic as the
            // prefab has them.
            switch (item.SenderType)
            {
                case MailSenderType.SpaceStationCrew:
                    mailItem.senderTxt.text = "Common.SpaceStationCrew".Localize();
                    mailItem.topicTxt.text = item.Topic.Localize();
                    break;
                case MailSenderType.TheEmpire:
                    mailItem.senderTxt.text = "Common.TheEmpire".Localize();
                    mailItem.topicTxt.text = item.Topic.Localize();
                    break;
                case MailSenderType.Alliance:
                    mailItem.senderTxt.text = item.SenderName;
                    mailItem.topicTxt.text = item.Topic;
                    break;
                case MailSenderType.SpaceStationOwner:
                    mailItem.senderTxt.text = item.SenderName;
                    // Alliance notices carry localization keys as topics, join offers get a fixed
                    // localized topic, and anything else from an owner is shown raw.
                    if (item.SubjectType == MailSubjectType.WelcomeToAlliance
                        || item.SubjectType == MailSubjectType.NewMember
                        || item.SubjectType == MailSubjectType.InvitationRejected)
                    {
                        mailItem.topicTxt.text = item.Topic.Localize();
                    }
                    else if(item.Type == MailType.AllianceJoinOffer)
                    {
                        mailItem.topicTxt.text = "Mail.AllianceInvitationTopic".Localize();
                    }
                    else
                    {
                        mailItem.topicTxt.text = item.Topic;
                    }
                    break;
            }

            // Clicking the row's button hands the row back to OnStatusBtnClick, which reselects by
            // the row's id.
            mailItem.statusBtnAction = OnStatusBtnClick;
        }
    }

    private void PrintMailContent()
    {
        if (mail == null)
        {
            return;
        }
        // Resets the red color that an invitation error may have left on the content text.
        contentTxt.textComponent.color = Color.black;
        // A parsing error in any branch is caught and logged below, leaving the panels partly
        // filled. The mail is still marked viewed afterwards.
        try
        {
            switch (mail.SenderType)
            {
                case MailSenderType.SpaceStationCrew:
                    yesBtn.gameObject.SetActive(false);
                    noBtn.gameObject.SetActive(false);
                    senderLogoImg.sprite = Resources.Load<Sprite>("LogoImages/SpaceStationOwner");
                    senderTxt.text = "Common.SpaceStationCrew".Localize();
                    topicTxt.text = mail.Topic.Localize();
                    contentTxt.text = mail.Content.Localize();
                    break;
                case MailSenderType.TheEmpire:
                    yesBtn.gameObject.SetActive(false);
                    noBtn.gameObject.SetActive(false);
                    senderLogoImg.sprite = Resources.Load<Sprite>("LogoImages/TheEmpire");
                    senderTxt.text = "Common.TheEmpire".Localize();
                    topicTxt.text = mail.Topic.Localize();

                    // Battle content is '='-separated: attacker, defender, winner (empty for a
                    // draw), attacker losses as name/count pairs ended by "-", defender losses
                    // likewise, then dark matter, silver, alloys, electronics, helium, card id and
                    // rating points.
                    if (mail.SubjectType == MailSubjectType.BattleResult)
                    {
                        var content = mail.Content.Split('=');
                        var index = 0;

                        topicTxt.text += " '" + content[index++] + "' " + "BattleResult.vs".Localize() + " '" + content[index++] + "'";

                        var winner = content[index++];

                        if (string.IsNullOrEmpty(winner))
                        {
                            winner = "BattleResult.Draw".Localize();
                        }
                        contentTxt.text = "BattleResult.Winner".Localize() + " " + winner + ". ";

                        contentTxt.text += "BattleResult.AttackerLoss".Localize() + " ";
                        // Example "A=B=A=Fighter=3=-=-=10=0=0=0=0=0=5": attacker losses read
                        // Fighter/3 and stop at the "-" at index 5, so index moves to 6. The
                        // defender list there is just "-", leaving index at 7 for the loot values,
                        // and rating points are read at 13.
                        if (!content[index].Equals("-"))
                        {
                            // Each pass consumes one name and one count. A list without its "-"
                            // terminator runs past the end of the array and lands in the catch.
                            for (; !content[index].Equals("-"); )
                            {
                                contentTxt.text += ", ";
                                contentTxt.text += content[index++].Localize() + " - " + content[index++];
                            }
                            contentTxt.text += ". ";
                            index++;
                        }
                        else
                        {
                            index++;
                            contentTxt.text += "Common.NoLower".Localize() + ". ";
                        }

                        contentTxt.text += "BattleResult.DefendLoss".Localize() + " ";
                        if (!content[index].Equals("-"))
                        {
                            for (; !content[index].Equals("-"); )
                            {
                                contentTxt.text += ", ";
                                contentTxt.text += content[index++].Localize() + " - " + content[index++];
                            }
                            contentTxt.text += ". ";
                            index++;
                        }
                        else
                        {
                            index++;
                            contentTxt.text += "Common.NoLower".Localize() + ". ";
                        }

                        // index now points past both loss lists, and the remaining fields are
                        // fixed offsets from it.
                        var darkMatter = Convert.ToInt32(content[index]);
                        var silver = Convert.ToInt32(content[index + 1]);
                        var alloys = Convert.ToInt32(content[index + 2]);
                        var electronics = Convert.ToInt32(content[index + 3]);
                        var helium = Convert.ToInt32(content[index + 4]);
                        var cardId = Convert.ToInt32(content[index + 5]);

                        contentTxt.text += "BattleResult.YouLoot".Localize();

                        // Zero amounts are omitted, and a card id of 0 means no card was looted.
                        if (darkMatter != 0)
                            contentTxt.text += "Common.DarkMatter".Localize() + " - " + darkMatter;
                        if (silver != 0)
                            contentTxt.text += ", " + "Common.Silver".Localize() + " - " + silver;
                        if (alloys != 0)
                            contentTxt.text += ", " + "Common.Alloys".Localize() + " - " + alloys;
                        if (electronics != 0)
                            contentTxt.text += ", " + "Common.Electronics".Localize() + " - " + electronics;
                        if (helium != 0)
                            contentTxt.text += ", " + "Common.Helium".Localize() + " - " + helium;
                        if (cardId != 0)
                        {
                            var card = IUMobileApp.Repo.CardRepo.GetById(cardId);

                            contentTxt.text += ", " + "Common.Card".Localize() + " - " + CardSelector.GetCardNameWithValue(card);
                        }

                        var addedRatingPts = Convert.ToInt32(content[index + 6]);
                        contentTxt.text += ". " + "BattleResult.AddedRatingPts".Localize() + " - " + addedRatingPts;
                    }
                    else if(mail.SubjectType == MailSubjectType.BuyImperials)
                    {
                        contentTxt.text = "Mail.BuyImperialsReportContent".Localize() + " " + mail.Content;
                    }
                    else if(mail.SubjectType == MailSubjectType.AllianceOverallRatingsCompetitionResult || mail.SubjectType == MailSubjectType.CommanderOverallRatingsCompetitionResult)
                    {
                        // Content is ratings, then credits, then zero or more card ids; e.g.
                        // "120=5000=7=9" shows 120 ratings, 5000 credits and cards 7 and 9.
                        var mailParts = mail.Content.Split('=');
                        var ratings = Convert.ToInt32(mailParts[0]);
                        var creditsToNominate = Convert.ToInt32(mailParts[1]);

                        if(mail.SubjectType == MailSubjectType.AllianceOverallRatingsCompetitionResult)
                            contentTxt.text = "Mail.AllianceOverallRatingsCompetitionResultContent".Localize() + ratings;
                        else
                            contentTxt.text = "Mail.CommanderOverallRatingsCompetitionResultContent".Localize() + ratings;

                        // Credits are shortened with NumToShortStr before display.
                        contentTxt.text += "\n" + "Mail.RatingRewardImp".Localize() + UnityUtils.NumToShortStr(creditsToNominate);

                        if (mailParts.Length > 2)
                        {
                            for (int i = 2; i < mailParts.Length; i++)
                            {
                                var cardId = Convert.ToInt32(mailParts[i]);
                                var card = IUMobileApp.Repo.CardRepo.GetById(cardId);
                                contentTxt.text += "\n" + "Mail.RatingRewardCard".Localize() + CardSelector.GetCardNameWithValue(card);
                            }
                        }
                    }
                    else if (mail.SubjectType == MailSubjectType.PackagePurchase)
                    {
                        // Content holds the package id; int.Parse throws on anything else, and the
                        // catch logs it.
                        var package = IUMobileApp.Repo.PackageRepo.GetById(int.Parse(mail.Content));
                        contentTxt.text = "Mail.ThePackage".Localize() + " \"" + package.Name + "\" " + "Mail.SucceselyPurchased".Localize();
                    }
                    else
                    {
                        contentTxt.text = mail.Content.Localize();
                    }

             
                    break;
                case MailSenderType.Alliance:
                    yesBtn.gameObject.SetActive(false);
                    noBtn.gameObject.SetActive(false);
                    senderLogoImg.sprite = Resources.Load<Sprite>("LogoImages/Alliance");
                    // The alliance sender's name is wrapped in single quotes after the localized
                    // label.
                    senderTxt.text = "Common.Alliance".Localize() + "'" + mail.SenderName + "'";
                    topicTxt.text = mail.Topic;
                    contentTxt.text = mail.Content;
                    break;
                case MailSenderType.SpaceStationOwner:
                    senderLogoImg.sprite = Resources.Load<Sprite>("LogoImages/SpaceStationOwner");
                    senderTxt.text = mail.SenderName;
                    if (mail.SubjectType == MailSubjectType.WelcomeToAlliance
                        || mail.SubjectType == MailSubjectType.NewMember
                        || mail.SubjectType == MailSubjectType.InvitationRejected)
                    {
                        yesBtn.gameObject.SetActive(false);
                        noBtn.gameObject.SetActive(false);
                        topicTxt.text = mail.Topic.Localize();
                        // Welcome mails name the user's current alliance. If the user has no
                        // alliance, a fixed localized placeholder is used instead.
                        if (IUMobileApp.User.AllianceId != null && mail.SubjectType != MailSubjectType.NewMember && mail.SubjectType != MailSubjectType.InvitationRejected)
                        {
                            var alliance = IUMobileApp.Repo.AllianceRepo.GetById((int)IUMobileApp.User.AllianceId);
                            contentTxt.text = mail.Content.Localize() + " " + alliance.Name;
                        } 
                        else if (mail.SubjectType == MailSubjectType.NewMember)
                        {
                            contentTxt.text = "Alliances.NewMemberContent".Localize() + " " + mail.Content;
                        }
                        else if (mail.SubjectType == MailSubjectType.InvitationRejected)
                        {
                            contentTxt.text = "Alliance.InvitationRejectedContent".Localize() + " " + mail.Content;
                        }
                        else
                        {
                            contentTxt.text = mail.Content.Localize() + " " + "Common.AllianceNameLostInTime".Localize();
                        }
                    }
                    else if (mail.Type == MailType.AllianceJoinOffer)
                    {
                        yesBtn.gameObject.SetActive(true);
                        noBtn.gameObject.SetActive(true);
                        topicTxt.text = "Mail.AllianceInvitationTopic".Localize();
                        contentTxt.text = "Mail.AllianceInvitationContent1".Localize() + " " + mail.Content + ". " + "Mail.AllianceInvitationContent2".Localize();
                    }
                    else
                    {
                        yesBtn.gameObject.SetActive(false);
                        noBtn.gameObject.SetActive(false);
                        topicTxt.text = mail.Topic;
                        contentTxt.text = mail.Content;
                    }
                    break;
            }
        }
        catch (Exception e)
        {
            Debug.LogError(e);
        }

        // Only mark mail as viewed when mail content brought.
        if (!mail.IsViewed)
        {
            // The flag is set locally first so later redraws do not resend the request. No
            // callback is passed, so the server's reply is ignored.
            mail.IsViewed = true;
            PhotonClient.Instance.SendRequest<int>(RequestCode.MarkMailAsViewed, null, mail.Id);
        }
    }

    private void OnStatusBtnClick(MailItem mailItem)
    {
        // Find returns null if the id is no longer in the list; then neither the content nor the
        // rows are redrawn.
        mail = userMails.Find(x => x.Id == mailItem.id);
        PrintMailbox();
    }

    public void OnYesBtnClick()
    {
        // A null AllianceId is sent as 0, and the bool argument carries accept (true) or reject
        // (false).
        PhotonClient.Instance.SendRequest<bool>(RequestCode.ResponseToAllianceInvitation, ResponseToAllianceInvitationCallback, mail.AllianceId != null ? (int)mail.AllianceId : 0, true);
    }

    public void OnNoBtnClick()
    {
        PhotonClient.Instance.SendRequest<bool>(RequestCode.ResponseToAllianceInvitation, ResponseToAllianceInvitationCallback, mail.AllianceId != null ? (int)mail.AllianceId : 0, false);
    }

    /// <summary>
    /// Only a dispatched request has an effect, and then the windows close whether or not the join
    /// succeeded.
    /// </summary>
    private void ResponseToAllianceInvitationCallback(bool isDispatched, string msg, bool isInvitationSuccessful)
    {
        if (isDispatched)
        {
            if (!isInvitationSuccessful)
            {
                contentTxt.textComponent.color = Color.red;
                contentTxt.text = "Alliances.NoPlacesInAllianceTopic".Localize();

                // On a full alliance the error stays in the content text.
                StartCoroutine(ShowInvitationError());
            }
            FindObjectOfType<MainCanvas>().CloseWindows();
        }
    }

    IEnumerator ShowInvitationError()
    {
        // Waits five seconds and then ends.
        yield return new WaitForSeconds(5);
    }

    public void OnDeleteMailBtnClick()
    {
        // The selection is cleared only in the callback, once the request has been dispatched.
        PhotonClient.Instance.SendRequest<int>(RequestCode.DeleteMail, OnDeleteMailCallback, mail.Id);
    }

    public void OnReplyBtnClick()
    {
        // SenderId must have a value, since casting a null nullable int throws. The reply body
        // quotes the original content after "Re: ", and the mailbox's own GameObject is passed to
        // Show.
        Entities.User user = IUMobileApp.Repo.UserRepo.GetById((int)mail.SenderId);
        sendMail.Show(gameObject, "SendMail.Title".Localize() + " " + user.Name, "Re: " + mail.Content, user);
    }

    private void OnDeleteMailCallback(bool isDispatched, string msg, int researchTimeSec)
    {
        // Clearing the selection makes the next OnEnable pick the newest mail; the third argument
        // is unused here.
        if (isDispatched)
        {
            mail = null;
        }
    }
}

/// <summary>
/// One row in the mail list. Its id is set by PrintMails, and statusBtnAction routes clicks back to
/// the mailbox.
/// </summary>
public class MailItem : MonoBehaviour
{
    public int id;
    public Button statusBtn;
    public Image statusImg;
    public Text dateTxt;
    public Text senderTxt;
    public Text topicTxt;
    public Action<MailItem> statusBtnAction;
    AudioSource openWinAudioSource;

    void Awake()
    {
        // An object named by UnityConstants.OpenWinFXAudioSource must exist when a row wakes up;
        // otherwise GetComponent is called on null.
        statusBtn.onClick.SetListener(OnBtnClick);
        openWinAudioSource = GameObject.Find(UnityConstants.OpenWinFXAudioSource).GetComponent<AudioSource>();
    }

    private void OnBtnClick()
    {
        // Rows without a handler stay silent and do nothing on click.
        if (statusBtnAction != null)
        {
            openWinAudioSource.Play();
            statusBtnAction(this);
        }
    }
}
