/*
 * Lets the player browse craftable items by subcategory, see an item's icon, title and
 * description, and pass the chosen item to the craft window. Start builds one button per craft
 * subcategory. A category click rebuilds the item list, and an item click sets CraftItemToShow and
 * refreshes the info panel. Show is the entry point from other windows: it remembers the caller
 * for the back button and preselects a subcategory and an item. The static sprite, title and
 * description helpers are shared with CraftWindowScript, and the info panel is refilled whenever
 * the checker registered in Awake reports a change.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Entities;
using UnityEngine;
using UnityEngine.UI;
using SharedLib;
using UnityEngine.Events;
using UnityEngine.EventSystems;

public class CraftBookScript : Singleton<CraftBookScript>
{
    [Header("Categories")]
    public GameObject categoriesPlace;
    public Button categoryPrefab;
    public Text categoryTitle;

    [Header("Items")]
    public GameObject itemsPlace;
    public GameObject itemPrefab;

    [Header("Info")]
    public Image curItemImage;
    public Text curItemCaption;
    public Text curItemDesc;
    public Button bnSelect;

    [Header("Other")]
    public Button bnBack;

    public CraftWindowScript craftWindow;

    /// <summary>
    /// Registered in Awake for UserCraftItem and User changes; Update polls it every frame and
    /// refills the info panel when IsUpdated is true.
    /// </summary>
    private ChangeChecker checker = new ChangeChecker();
    
    private Subcategory CurrentSubcategory;
    private GameObject parentWin;

    public CraftItem CraftItemToShow { get; private set; }

    void Awake()
    {
        ChangeNotifier.AddListener(checker, typeof(UserCraftItem), typeof(Entities.User));

        bnBack.onClick.SetListener(OnGoBackBtnClick);
        bnSelect.onClick.SetListener(OnSelect);
    }

    void Start()
    {
        categoriesPlace.DeleteChildrenOnly();

        foreach (var category in IUMobileApp.Repo.SubcategoryRepo.GetByCategoryType(CategoryType.CraftItems).OrderBy(x => x.OrderNum))
        {
            var catButton = categoriesPlace.AddChild(categoryPrefab);
            catButton.GetComponentInChildren<Text>().text = category.Title.Localize();
            catButton.onClick.SetListener(() => this.OnCategoryClick(catButton, category));
        }
    }

    void Update()
    {
        if (checker.IsUpdated)
        {
            FillInfo();
        }
    }

    public void Show(GameObject parentWindow, CraftItem _craftItemToShow = null)
    {
        parentWin = parentWindow;

        // The last viewed subcategory is kept between openings; only the first opening falls back
        // to the lowest OrderNum subcategory, or null if none exist.
        if (CurrentSubcategory == null)
        {
            CurrentSubcategory = IUMobileApp.Repo.SubcategoryRepo.GetByCategoryType(CategoryType.CraftItems).OrderBy(x => x.OrderNum).FirstOrDefault();
        }

        // A requested item overrides that choice, so its own subcategory is the one listed.
        if (_craftItemToShow != null)
        {
            CurrentSubcategory = IUMobileApp.Repo.SubcategoryRepo.GetById(_craftItemToShow.SubcategoryId);
        }

        this.CraftItemToShow = _craftItemToShow;

           GameObject.FindObjectOfType<MainCanvas>().OpenWindow(this.gameObject);
        // A null sender resets every category button to the standard color without highlighting
        // any of them.
        OnCategoryClick(null, CurrentSubcategory);
        OnCraftItemClick(CraftItemToShow);
    }

    private void FillInfo()
    {
        if (CraftItemToShow == null)
        {
            this.curItemImage.sprite = null;
            // A fully transparent tint hides the empty image slot.
            curItemImage.color = new Color(0, 0, 0, 0);
            this.curItemCaption.text = string.Empty;
            this.curItemDesc.text = string.Empty;
            bnSelect.interactable = false;
        }
        else
        {
            curItemImage.color = new Color(1, 1, 1, 1);
            this.curItemImage.sprite = GetCraftItemSprite(CraftItemToShow);
            this.curItemCaption.text = GetCraftItemTitle(CraftItemToShow);
            this.curItemDesc.text = GetCraftItemDesc(CraftItemToShow);

            // Select is enabled only when the item has at least one recipe entry, since the craft
            // window lists those entries as its requirements.
            var receipt = IUMobileApp.Repo.CraftItemReceiptRepo.GetByCraftItem(CraftItemToShow.Id);
            bnSelect.interactable = receipt.Count() > 0;
        }
    }

    void OnCategoryClick(Button sender, Subcategory category)
    {
        CurrentSubcategory = category;

        itemsPlace.DeleteChildrenOnly();
        categoriesPlace.GetComponentsInChildren<Button>().ToList().ForEach(x => x.SetBtnImageColor(UnityConstants.StandardBtnColor));
        if (sender != null) sender.SetBtnImageColor(UnityConstants.ActiveMenuBtnColor);


        // Maps each item of the category to the user's available count; Add throws if the same
        // item appears twice.
        var userCraftItems = new Dictionary<CraftItem, long>();
        foreach (var craftItem in IUMobileApp.Repo.CraftItemRepo.GetByCategory(category))
        {
            userCraftItems.Add(craftItem, IUMobileApp.Repo.UserCraftItemRepo.GetAvailableUserCount(IUMobileApp.User.Id, craftItem));
        }

        // Items the user owns most of come first, e.g. counts 5, 0 and 12 are listed as 12, 5, 0.
        foreach (var userCraftItem in userCraftItems.OrderByDescending(x => x.Value))
        {
            var itemObj = itemsPlace.AddChild(itemPrefab);
            // Relies on the prefab hierarchy: the second Image found holds the icon, the first
            // Text holds the title and the second Text holds the count.
            itemObj.GetComponentsInChildren<Image>()[1].sprite = GetCraftItemSprite(userCraftItem.Key);

            var text = itemObj.GetComponentsInChildren<Text>();
            text[0].text = GetCraftItemTitle(userCraftItem.Key);
            text[1].text = userCraftItem.Value.NumToShortStr();

            itemObj.SetEvent<PointerEventData>(EventTriggerType.PointerClick, (data) => this.OnCraftItemClick(userCraftItem.Key));
        }

        this.categoryTitle.text = category.Title.Localize();

    }

    /// <summary>
    /// Five resource types load from ResourceImages, cards use the card's own image, and every
    /// other type loads from CraftItemType; Card items need CardId to have a value.
    /// </summary>
    public static Sprite GetCraftItemSprite(CraftItem cItem)
    {
        switch (cItem.Type)
        {
            case CraftItemType.DarkMatter:
            case CraftItemType.Alloys:
            case CraftItemType.Helium:
            case CraftItemType.Silver:
            case CraftItemType.Electronics:
                return Resources.Load<Sprite>("ResourceImages/" + cItem.Type);

            case CraftItemType.Card:
                var card = IUMobileApp.Repo.CardRepo.GetById(cItem.CardId.Value);
                return CardSelector.GetImageByCard(card);

            default:
                return Resources.Load<Sprite>("CraftItemType/" + cItem.Type);
        }
    }

    public static string GetCraftItemTitle(CraftItem cItem)
    {
        switch (cItem.Type)
        {
            case CraftItemType.Card:
                var card = IUMobileApp.Repo.CardRepo.GetById(cItem.CardId.Value);
                return CardSelector.GetCardNameWithValue(card);
        }

        // Titles for non-card items come from the localization key CraftItemType.<Type>.
        return ("CraftItemType." + cItem.Type).Localize();
    }

    public static string GetCraftItemDesc(CraftItem cItem)
    {
        switch (cItem.Type)
        {
            case CraftItemType.Card:
                return string.Empty;
        }

        // Cards have no description; other types use the key CraftItemType.<Type>.Desc.
        return ("CraftItemType." + cItem.Type + ".Desc").Localize();
    }

    private void OnCraftItemClick(CraftItem _craftItemToShow)
    {
        this.CraftItemToShow = _craftItemToShow;
        FillInfo();
    }

    private void OnGoBackBtnClick()
    {
           GameObject.FindObjectOfType<MainCanvas>().OpenWindow(parentWin);
    }

    /// <summary>
    /// Reuses the craft window's current backWin, so its back button keeps returning to the same
    /// window.
    /// </summary>
    private void OnSelect()
    {
        craftWindow.Show(craftWindow.backWin, CraftItemToShow);
    }

}
