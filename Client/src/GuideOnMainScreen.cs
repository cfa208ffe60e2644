/*
 * Shows one suggested guide on the main screen, taken from the items GuidesWindow.Fill(false)
 * returns, with its count, caption, image and action button. Items whose reward can be collected
 * take priority and turn the button orange. The display is rebuilt on Awake, on each enable, and
 * in Update when the checker reports a change to UserGuideProgress. Clicking the caption opens the
 * full guides window.
 */
using SharedLib;
using Entities;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class GuideOnMainScreen : MonoBehaviour
{
    public CanvasGroup canvasGroup;

    public Text lbCount;

    public Text lbCaption;

    public Image img;

    public Button bnButton;

    public GuidesWindow guidesWindow;

    /// <summary>
    /// Registered for UserGuideProgress changes in Awake, so Update refills only after progress
    /// changes.
    /// </summary>
    private ChangeChecker checker = new ChangeChecker();

    private void Awake()
    {
        ChangeNotifier.AddListener(checker, typeof(UserGuideProgress));
        Fill();

        lbCaption.gameObject.SetEvent<PointerEventData>(EventTriggerType.PointerClick, data =>
        {
            FindObjectOfType<MainCanvas>().OpenWindow(guidesWindow.gameObject, false);
        });
    }

    private void Update()
    {
        if (checker.IsUpdated)
        {
            Fill();
        }
    }

    private void OnEnable()
    {
        Fill();
    }

    private void Fill()
    {
        var items = guidesWindow.Fill(false).ToList();
        var itemsReward = items.FindAll(x => x.isTakeReward);
        if (items.Count > 0)
        {
            // This pick is replaced when a reward item exists, so reward items always win. The
            // choice is random on each refill, so the shown guide can change.
            var firstItem = items.SelectRandomItem();
            if (itemsReward.Count > 0)
            {
                firstItem = itemsReward.SelectRandomItem();
                bnButton.SetBtnImageColor(UnityConstants.OrangeColor);
            }
            else
            {
                bnButton.SetBtnImageColor(UnityConstants.StandardBtnColor);
            }

            lbCount.text = firstItem.numText;
            lbCaption.text = firstItem.caption;
            bnButton.GetComponentInChildren<Text>().text = firstItem.buttonText;
            bnButton.onClick.SetListener(() => { firstItem.buttonAction(); });

            img.gameObject.SetActive(true);
            img.sprite = Resources.Load<Sprite>(firstItem.spriteUrl);

            bnButton.gameObject.SetActive(true);
        }
        else
        {
            lbCount.text = string.Empty;
            lbCaption.text = "Guide.Empty".Localize();

            img.gameObject.SetActive(false);
            bnButton.gameObject.SetActive(false);
        }
    }

    private void SetWindowActive(bool IsActive)
    {
        // Alpha becomes 1 or 0 from the bool, and input follows it so that a hidden panel takes no
        // clicks.
        canvasGroup.alpha = System.Convert.ToInt32(IsActive);
        canvasGroup.interactable = IsActive;
        canvasGroup.blocksRaycasts = IsActive;
    }
}
