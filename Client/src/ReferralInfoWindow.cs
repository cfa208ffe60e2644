/*
 * Defines the row model the guide list is built from, and the referral window. ReferralInfoWindow
 * is opened through Show, which remembers the window to go back to and fills the view; after that,
 * Update refills it whenever User, UserReferrals or UserGuideProgress rows change. Each Fill
 * clears both containers, sets up the email or invite step from the user's email state, locks or
 * opens the affiliate field, lists invited and affiliated users, and shows the 20 most recent
 * referral rewards. Every action is sent to the server as a PhotonClient request with no response
 * handler.
 */
using System;
using System.Linq;
using Entities;
using SharedLib;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One row of the guide list, filled by GuidesWindow.Fill and drawn by its CreateGuideItem.
/// </summary>
public struct GuideItemData
{
    public string spriteUrl;
    public string caption;
    /// <summary>
    /// True when the row carries a completed, unclaimed guide; it decides the button label and
    /// color, the caption click handler and whether the row is moved to the top.
    /// </summary>
    public bool isTakeReward;
    public string buttonText;
    public string numText;
    /// <summary>
    /// Run by the row button: takes the reward on a reward row, otherwise opens the guide info.
    /// </summary>
    public Action buttonAction;
    /// <summary>
    /// Run by a caption click, which is wired only on reward rows.
    /// </summary>
    public Action textAction;

    public GuideItemData(string _spriteUrl, string _caption, bool _isTakeReward, string _buttonText, string _numText, Action _buttonAction, Action _textAction)
    {
        spriteUrl = _spriteUrl;
        caption = _caption;
        isTakeReward = _isTakeReward;
        buttonText = _buttonText;
        numText = _numText;
        buttonAction = _buttonAction;
        textAction = _textAction;
    }
}

public class ReferralInfoWindow : MonoBehaviour
{
    public GameObject refferalItemPrefab;
    public GameObject refferalRewardPrefab;
    public GameObject refferalItemsContainer;
    public GameObject refferalRewardsContainer;
    public InputField inAffiliate;
    public Button bnApplyAffiliate;
    public InputField inReffer;
    public Button bnReffer;
    public Text lbReffer;
    public Button bnBack;
    public SendMail sendMail;
    /// <summary>
    /// Set by Show and reopened by the back button.
    /// </summary>
    private GameObject parentWin;
    private ChangeChecker checker = new ChangeChecker();

    private void Awake()
    {
        ChangeNotifier.AddListener(checker, typeof(User), typeof(UserReferrals), typeof(UserGuideProgress));

        bnBack.onClick.SetListener(() =>
        {
            var mainCanvas = FindObjectOfType<MainCanvas>();
            mainCanvas.OpenWindow(parentWin);
        });
    }

    private void Update()
    {
        if (checker.IsUpdated)
        {
            Fill();
        }
    }

    public void Show(GameObject parentWindow)
    {
        parentWin = parentWindow;
        FindObjectOfType<MainCanvas>().OpenWindow(gameObject);
        // Fill runs right after opening, so the window shows data without waiting for a change
        // notification.
        Fill();
    }

    private void Fill()
    {
        // Both lists are rebuilt from scratch on every Fill.
        refferalItemsContainer.DeleteChildrenOnly();
        refferalRewardsContainer.DeleteChildrenOnly();

        // Three states share one label, input field and button: no email yet, an email waiting for
        // its code, and an approved email, which switches them to inviting a referral.
        if (!IUMobileApp.User.IsEmailApproved)
        {
            //если юзер не указал почту
            if (string.IsNullOrEmpty(IUMobileApp.User.RestoreCode))
            {
                lbReffer.text = "Guide.WriteEmail".Localize();
                inReffer.text = IUMobileApp.User.Email;
                bnReffer.GetComponentInChildren<Text>().text = "Guide.Apply".Localize();
                bnReffer.onClick.SetListener(() =>
                {
                    // SetEmail carries the email first and the code second; each step sends an
                    // empty string for the field it does not use.
                    PhotonClient.Instance.SendRequest<bool>(RequestCode.SetEmail, null, inReffer.text, string.Empty);
                });
            }
            else
            {
                lbReffer.text = "Guide.EnterCode".Localize();
                // The field starts with the email, but the typed code is sent as the second
                // argument, with the email slot left empty.
                inReffer.text = IUMobileApp.User.Email;
                bnReffer.GetComponentInChildren<Text>().text = "Guide.Done".Localize();
                bnReffer.onClick.SetListener(() =>
                {
                    PhotonClient.Instance.SendRequest<bool>(RequestCode.SetEmail, null, string.Empty, inReffer.text);
                });
            }
        }
        else
        {
            lbReffer.text = "Guide.RefferNew".Localize();
            inReffer.text = string.Empty;
            bnReffer.GetComponentInChildren<Text>().text = "Guide.Reffer".Localize();
            bnReffer.onClick.SetListener(() =>
            {
                PhotonClient.Instance.SendRequest<bool>(RequestCode.SendInviteToReferral, null, inReffer.text);
            });
        }
        
        // With an affiliate set, the field is locked and shows that user's email and name, or a
        // deleted notice if the user is not in the repo; otherwise the field is cleared and the
        // button sends its text as the affiliate.
        if (IUMobileApp.User.AffiliateUserId.HasValue)
        {
            var aUser = IUMobileApp.Repo.UserRepo.GetById(IUMobileApp.User.AffiliateUserId.Value);
            inAffiliate.interactable = false;
            if (aUser != null)
            {
                inAffiliate.text = aUser.Email + " (" + aUser.Name + ")";
            }
            else
            {
                inAffiliate.text = "Guide.Deleted".Localize();
            }

            bnApplyAffiliate.interactable = false;
        }
        else
        {
            inAffiliate.interactable = true;
            inAffiliate.text = string.Empty;
            bnApplyAffiliate.interactable = true;
            bnApplyAffiliate.onClick.SetListener(() =>
            {
                PhotonClient.Instance.SendRequest<bool>(RequestCode.SetAffiliate, null, inAffiliate.text);
            });
        }
        
            var userReferrals = IUMobileApp.Repo.UserReferralsRepo.GetByUserId(IUMobileApp.User.Id);
            var rewards = IUMobileApp.Repo.UserGuideProgressRepo.GetRewardsFromRefferals(IUMobileApp.User.Id).ToList();

            // One counter numbers both lists, so affiliated users continue the numbering after the
            // invited ones.
            var num = 0;
            foreach (var userRef in userReferrals)
            {
                // Matched by email: null means the invite was sent but no account has that email,
                // so the row has no name and a disabled button.
                var refUser = IUMobileApp.Repo.UserRepo.GetByEmail(userRef.Email);
                num++;

                var g = refferalItemsContainer.AddChild(refferalItemPrefab);

                // The item prefab needs at least five Texts: number, email, status, write label
                // and name.
                var texts = g.GetComponentsInChildren<Text>();
                texts[0].text = num.ToString();
                texts[1].text = userRef.Email;

                var button = g.GetComponentInChildren<Button>();

                if (refUser == null)
                {
                    texts[2].text = "Guide.Reffered".Localize();
                    texts[3].text = string.Empty;
                    texts[4].text = string.Empty;
                    button.interactable = false;
                }
                else
                {
                    texts[2].text = "Guide.Registered".Localize();
                    texts[3].text = "Guide.Write".Localize();
                    button.interactable = true;
                    button.onClick.SetListener(() =>
                    {
                        sendMail.Show(gameObject, null, null, refUser);
                    });
                    texts[4].text = refUser.Name;
                }
                
            }

            // Users whose affiliate is this user; one who already appears among the invites by
            // email is skipped so nobody is listed twice.
            var youUsers = IUMobileApp.Repo.UserRepo.GetUsersWhereYouAffiliate(IUMobileApp.User.Id);
            foreach (var youUser in youUsers)
            {
                var userYou = userReferrals.FirstOrDefault(x => x.Email == youUser.Email);
                if (userYou == null)
                {
                    num++;
                    var g = refferalItemsContainer.AddChild(refferalItemPrefab);
                    var texts = g.GetComponentsInChildren<Text>();
                    var button = g.GetComponentInChildren<Button>();

                    texts[0].text = num.ToString();
                    texts[1].text = youUser.Email;
                    texts[2].text = "Guide.Registered".Localize();
                    texts[3].text = "Guide.Write".Localize();
                    texts[4].text = youUser.Name;

                    button.interactable = true;
                    button.onClick.SetListener(() =>
                    {
                        sendMail.Show(gameObject, null, null, youUser);
                    });
                }
            }
            //Rewards
            var sortedRewards = rewards.OrderByDescending(x => x.TakeRewardTime);
            // Newest first by TakeRewardTime, capped at 20 rows.
            var takenRewards = sortedRewards.Take(20);
            foreach (var item in takenRewards)
            {
                var g = refferalRewardsContainer.AddChild(refferalRewardPrefab);
                // A rewarded user no longer in the repo is shown as deleted.
                var user = IUMobileApp.Repo.UserRepo.GetById(item.UserId);

                var texts = g.GetComponentsInChildren<Text>();
                texts[0].text = (user != null ? user.Name : "Guide.Deleted".Localize()) + "\n" + SharedTime.FromDbTime(item.TakeRewardTime);
                // Each amount is the affiliate's share: the reward times
                // AffiliateGuideCompleteRewardPercentage over 100, with the double 100d keeping
                // the fraction; at 10 percent, 500 alloys show as 50.
                texts[1].text = (item.RewardAlloys * (SharedConstants.AffiliateGuideCompleteRewardPercentage / 100d)).NumToShortStr();
                texts[2].text = (item.RewardDarkMatter * (SharedConstants.AffiliateGuideCompleteRewardPercentage / 100d)).NumToShortStr();
                texts[3].text = (item.RewardElectronics * (SharedConstants.AffiliateGuideCompleteRewardPercentage / 100d)).NumToShortStr();
                texts[4].text = (item.RewardHelium * (SharedConstants.AffiliateGuideCompleteRewardPercentage / 100d)).NumToShortStr();
                texts[5].text = (item.RewardSilver * (SharedConstants.AffiliateGuideCompleteRewardPercentage / 100d)).NumToShortStr();
                texts[6].text = (item.RewardImperials * (SharedConstants.AffiliateGuideCompleteRewardPercentage / 100d)).NumToShortStr();
                // The reward prefab needs at least eight Texts; the eighth is left blank.
                texts[7].text = string.Empty;
            }
    }

}
