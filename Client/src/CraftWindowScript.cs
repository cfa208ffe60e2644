/*
 * Shows one craft item's recipe, lets the player pick a batch multiplier, sends the craft request,
 * and displays the crafting queue and progress. Show sets the item and the back target, then calls
 * Fill. Fill rebuilds the queue slots, the requirement list and the craft button state from
 * repository data. The plus and minus buttons, and any change the checker reports, call Fill
 * again. Fill also stores the viewed user craft record in userCraftItem, which the ProgressTimer
 * coroutine reads every second to draw the progress bar. Items are picked through CraftBookScript,
 * which calls back into Show.
 */
using Entities;
using SharedLib;
using System.Collections;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using System;
using Random = UnityEngine.Random;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class CraftWindowScript : MonoBehaviour
{
    public Sprite emptyCraftItemSprite;

    [Header("Main")]
    public Button bnSelectCraftItem;
    public Text lbName;
    public InputField inCount;
    public Button bnPlus;
    public Button bnMinus;
    public Button bnCraft;
    public GameObject craftQueuePlace;
    public Button bnCraftQueueItemPrefab;
    public Button bnBoostCraft;

    [Header("Req")]
    public GameObject reqContainer;
    public GameObject reqItemPrefab;

    [Header("Other")]
    public Button bnBack;
    public RectTransform progressBar;
    public Text constructionTimeLeftTxt;

    public CraftBookScript craftBookWindow;
    /// <summary>
    /// The window the back button returns to; CraftBookScript also reuses it when it opens this
    /// window.
    /// </summary>
    public GameObject backWin { get; set; }

    /// <summary>
    /// Set by Fill for the shown item and read by ProgressTimer; it is not cleared when no item is
    /// shown, so ProgressTimer also checks CraftItemToShow.
    /// </summary>
    private UserCraftItem userCraftItem;
    
    private ChangeChecker checker = new ChangeChecker();

    public CraftItem CraftItemToShow { get; private set; }

    /// <summary>
    /// The number of recipe iterations to craft; it scales the output, the requirements and the
    /// time, and never drops below 1.
    /// </summary>
    private int multiplier = 1;

    void Update()
    {
        if (checker.IsUpdated)
        {
            Fill();
        }
    }

    void Awake()
    {
        ChangeNotifier.AddListener(checker, typeof(UserCraftItem), typeof(Entities.User));

        this.bnSelectCraftItem.onClick.SetListener(OnOpenCraftBookClick);
        this.bnBack.onClick.SetListener(OnGoBackBtnClick);
        this.bnPlus.onClick.SetListener(() => { multiplier += 1; Fill(); });
        this.bnMinus.onClick.SetListener(() =>
        {
            // Pressing minus at 1 reaches 0, which is put back to 1.
            multiplier -= 1;
            if (multiplier == 0) multiplier = 1;
            Fill();
        });
        this.bnCraft.onClick.SetListener(OnCraftClick);
    }

    private void OnEnable()
    {
        // Stopping first keeps a single ProgressTimer running each time the window is enabled.
        this.StopAllCoroutines();
        this.StartCoroutine(ProgressTimer());
    }

    public void Show(GameObject parentWindow, CraftItem _craftItemToShow = null)
    {
        // Each opening starts from one iteration; Fill overrides this for an item that is already
        // under construction.
        multiplier = 1;
        this.backWin = parentWindow;
        this.CraftItemToShow = _craftItemToShow;
           GameObject.FindObjectOfType<MainCanvas>().OpenWindow(this.gameObject);
        this.Fill();
    }

    private void Fill()
    {
        craftQueuePlace.DeleteChildrenOnly();

        var currentCraftings = IUMobileApp.Repo.UserCraftItemRepo.GetCurrentCrafting(IUMobileApp.User.Id).ToList();
        var verification = new Verification(IUMobileApp.Repo);
        var busyQueueCount = verification.BusyCraftQueue(IUMobileApp.Repo, IUMobileApp.User.Id, currentCraftings);
        var maxQueue = verification.MaxCraftQueue(IUMobileApp.Repo.ModuleRepo.GetUserModulesOfType(IUMobileApp.User.Id, ModuleType.ScienceLab).FirstOrDefault());
        // One slot is built per queue place allowed by the user's first ScienceLab module. The
        // first busyQueueCount slots are filled in the order of currentCraftings, and the rest are
        // disabled and empty.
        for (int queueNum = 0; queueNum < maxQueue; queueNum++)
        {
            Button btn = craftQueuePlace.AddChild(bnCraftQueueItemPrefab);
            Image img = btn.GetComponentsInChildren<Image>()[1];
            if (queueNum < busyQueueCount)
            {
                var item = IUMobileApp.Repo.CraftItemRepo.GetById(currentCraftings[queueNum].CraftItemId);

                btn.interactable = true;
                img.gameObject.SetActive(true);
                img.sprite = CraftBookScript.GetCraftItemSprite(item);

                // A filled slot reopens this window on its item with a null back target.
                btn.onClick.SetListener(() => this.Show(null, item));
            }
            else
            {
                btn.interactable = false;
                img.gameObject.SetActive(false);
            }
        }

        reqContainer.DeleteChildrenOnly();
        var itemImage = bnSelectCraftItem.GetComponentsInChildren<Image>()[1];
        // Cleared on every fill and set below only while the shown item is under construction, for
        // use by the booster flow.
        IUMobileApp.CurrentUserCraftId = 0;
        this.bnBoostCraft.gameObject.SetActive(false);
        if (CraftItemToShow == null)
        {
            itemImage.sprite = this.emptyCraftItemSprite;
            lbName.text = string.Empty;
            inCount.text = "0";
            this.bnCraft.interactable = false;

            var scienceLab = IUMobileApp.Repo.ModuleRepo.GetUserModulesOfType(IUMobileApp.User.Id, ModuleType.ScienceLab).FirstOrDefault();
            // Without a ScienceLab module the button explains why crafting is impossible.
            if (scienceLab == null)
                this.bnCraft.GetComponentsInChildren<Text>()[1].text = "Craft.NoModule".Localize().AddColorToText(UnityConstants.RedIconColor);
            else
                this.bnCraft.GetComponentsInChildren<Text>()[1].text = UnityUtils.GetTimeLeftString(0);
        }
        else
        {
            userCraftItem = IUMobileApp.Repo.UserCraftItemRepo.GetByUserIdAndCraftItem(IUMobileApp.User.Id, CraftItemToShow.Id);

            if (userCraftItem != null && userCraftItem.UnderConstructionQuantity > 0)
            {
                // An item being built locks the multiplier to its batch, e.g. 30 under
                // construction with 10 per iteration gives 3. This overrides the plus and minus
                // buttons, since both call Fill.
                multiplier = (int)(userCraftItem.UnderConstructionQuantity / CraftItemToShow.ResultIterationCount);
                IUMobileApp.CurrentUserCraftId = userCraftItem.Id;

                this.bnBoostCraft.gameObject.SetActive(true);
                this.bnBoostCraft.onClick.SetListener(() =>
                {
                    // Opens the card selector for booster cards, tagged as a crafting boost.
                    IUMobileApp.CurrentCardType = CardType.Booster;
                    GameObject.FindObjectOfType<MainCanvas>().cardSelector.Show(this.gameObject, BoosterCallerType.Crafting, false, false);
                });
            }

            // Shows the total output, e.g. 10 per iteration × 3 = 30.
            inCount.text = (CraftItemToShow.ResultIterationCount * multiplier).ToString();

            itemImage.sprite = CraftBookScript.GetCraftItemSprite(CraftItemToShow);
            lbName.text = CraftBookScript.GetCraftItemTitle(CraftItemToShow);

            foreach (var receipt in IUMobileApp.Repo.CraftItemReceiptRepo.GetByCraftItem(CraftItemToShow.Id))
            {
                var reqCraftItem = IUMobileApp.Repo.CraftItemRepo.GetById(receipt.ReqCraftItemId);
                var reqNewItem = reqContainer.AddChild(reqItemPrefab);
                reqNewItem.GetComponentsInChildren<Image>()[1].sprite = CraftBookScript.GetCraftItemSprite(reqCraftItem);

                var reqText = reqNewItem.GetComponentsInChildren<Text>();
                reqText[0].text = CraftBookScript.GetCraftItemTitle(reqCraftItem);

                // The requirement scales with the multiplier, e.g. 4 per iteration × 3 = 12. The
                // text turns red when the available count is lower and shows the required count,
                // then the owned count in brackets, like 12 (5).
                var reqCount = receipt.Quantity * multiplier;
                var userCount = IUMobileApp.Repo.UserCraftItemRepo.GetAvailableUserCount(IUMobileApp.User.Id, reqCraftItem);
                if (userCount < reqCount)
                {
                    reqText[1].color = UnityConstants.RedIconColor;
                }
                else
                {
                    reqText[1].color = UnityConstants.GreenIconColor;
                }

                reqText[1].text = string.Format("{1} ({0})", userCount.NumToShortStr(), reqCount.NumToShortStr());

                reqNewItem.SetEvent<PointerEventData>(EventTriggerType.PointerClick, (data) => OnReqItemClick(reqCraftItem));
            }

            this.bnCraft.GetComponentsInChildren<Text>()[1].text = UnityUtils.GetTimeLeftString(CraftItemToShow.CraftTimeSec * multiplier);

            string msg = string.Empty;
            // Verification decides the button state; when it refuses, its message key replaces the
            // time text, localized and colored red.
            var canCraft = new Verification(IUMobileApp.Repo).CanCraft(IUMobileApp.Repo, IUMobileApp.User, CraftItemToShow, multiplier, out msg);
            bnCraft.interactable = canCraft;

            if (canCraft)
            {
                this.bnCraft.GetComponentsInChildren<Text>()[1].text = UnityUtils.GetTimeLeftString(CraftItemToShow.CraftTimeSec * multiplier);
            }
            else
            {
                this.bnCraft.GetComponentsInChildren<Text>()[1].text = msg.Localize().AddColorToText(UnityConstants.RedIconColor);
            }
        }
    }

    private void OnReqItemClick(CraftItem craftItem)
    {
        craftBookWindow.Show(this.gameObject, craftItem);
    }

    private void OnOpenCraftBookClick()
    {
        craftBookWindow.Show(this.gameObject, CraftItemToShow);
    }

    private void OnGoBackBtnClick()
    {
           GameObject.FindObjectOfType<MainCanvas>().OpenWindow(backWin);
    }

    private void OnCraftClick()
    {
        // Sends the item id and multiplier with a Craft request; the window is not refilled here,
        // and refreshes come through the checker in Update.
        PhotonClient.Instance.SendRequest<bool>(RequestCode.Craft, null, CraftItemToShow.Id, multiplier);
    }

    /// <summary>
    /// Runs once a second while the window is enabled. The bar shows only while the stored craft
    /// record ends in the future; its start comes from CraftStartDateServerTime and the remaining
    /// time is the end minus SharedTime.Now.
    /// </summary>
    IEnumerator ProgressTimer()
    {
        while (true)
        {
            if (CraftItemToShow != null && userCraftItem != null && userCraftItem.ConstructionEndDate > SharedTime.Now)
            {
                this.progressBar.gameObject.SetActive(true);
                var start = CraftStartDateServerTime(userCraftItem);
                var progress = Calculator.CalcElapsedTimePercentage(start, userCraftItem.ConstructionEndDate);

                UnityUtils.SetProgressBarPercentage(progress, progressBar.GetComponent<RectTransform>(), progressBar.GetComponentInChildren<LayoutElement>());

                var timespan = userCraftItem.ConstructionEndDate - SharedTime.Now;
                this.constructionTimeLeftTxt.text = UnityUtils.GetTimeLeftString(timespan);
            }
            else
            {
                this.progressBar.gameObject.SetActive(false);
            }

            yield return new WaitForSeconds(1.0f);
        }
    }

    /// <summary>
    /// Derives the start by subtracting the batch duration from the end, e.g. CraftTimeSec 60 with
    /// 30 under construction and 10 per iteration gives 60 × 3 = 180 seconds before
    /// ConstructionEndDate.
    /// </summary>
    public static System.DateTime CraftStartDateServerTime(UserCraftItem currentCrafting)
    {
        var craftItem = IUMobileApp.Repo.CraftItemRepo.GetById(currentCrafting.CraftItemId);

        return currentCrafting.ConstructionEndDate.AddSeconds(-(craftItem.CraftTimeSec * (currentCrafting.UnderConstructionQuantity / craftItem.ResultIterationCount)));
    }
}
