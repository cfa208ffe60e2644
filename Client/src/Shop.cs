/*
 * Runs an in-game shop window: it loads shop items from a local repository and fills existing UI
 * rows with each item's price, image and up to four reward cards. Each row's buy button plays a
 * sound, waits briefly, then starts an in-app purchase by the item's service id. A separate
 * coroutine posts a JSON request to get a payment token, cuts the token out of the response text
 * and opens the payment SDK's form, which reports back through OnOk or OnError. Two small
 * behaviours at the end rotate their transforms every frame.
 */
using Entities;
using SharedLib;
using SharedLib.Repositories;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using System.Threading;
using Xsolla;
using System.Net;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{
    public GameObject shopItemsContent;
    public ShopItemItem shopItemItemPrefab;

    public IAPManager iapManager;

    public XsollaSDK xsollaSDK;

    private GameObject parentWin;
    private List<ShopItem> shopItems;
    private DateTime lastBuyImp = DateTime.Now;

    /// <summary>
    /// Stores the window to return to on close, opens this window through the canvas, then reloads
    /// the item list before rebuilding the rows, so each call shows current repository data.
    /// </summary>
    public void Show(GameObject parentWindow)
    {
        parentWin = parentWindow;

        FindObjectOfType<MainCanvas>().OpenWindow(gameObject);
        
        shopItems = IUMobileApp.Repo.ShopItemRepo.GetAll().ToList();

        PrintShopItems();
    }
    void OnBuyIMPBnClick()
    {
        StartCoroutine(BuyCurrency());
    }

    /// <summary>
    /// The global request-in-progress flag is set for the whole coroutine and cleared only after
    /// the payment form has been requested and one more frame has passed.
    /// </summary>
    public IEnumerator BuyCurrency()
    {
        IUMobileApp.IsRequestInProgress = true;

        int projId = 0;

        string url = "https://api.xsolla.com/merchant/merchants/MERCHANT_ID/token";
            
            Debug.Log("#currency: " + IUMobileApp.currency);

            // This is the two-letter ISO code of the current thread's culture, e.g. "en" for an
            // English culture.
            string lang = Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName;

            Debug.Log("#lang: " + lang);

            

            // Values are concatenated straight into the JSON text, and project_id is written
            // without quotes, as a number.
            string jsonRequest = @"
{
    ""user"": 
    { 
        ""id"": 
        {
            ""value"": """ + IUMobileApp.User.Id + @""",
            ""hidden"": true
        },
        ""email"": 
        {
            ""value"": """ + IUMobileApp.User.Email + @"""
        }
    },
    ""settings"": 
    {
            ""project_id"": " + projId + @",
            ""language"": """ + lang + @""",
            ""currency"":""" + IUMobileApp.currency + @"""
    }
}";

            ASCIIEncoding encoding = new ASCIIEncoding();
            byte[] reqData = encoding.GetBytes(jsonRequest);
            string _token = String.Empty;

            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers.Add("Content-Type", "application/json");
            headers.Add("Method", "POST");
            headers.Add("Accept", "application/json");
            headers.Add("Access-Control-Allow-Origin", "*");
            headers.Add("Access-Control-Allow-Headers", "Origin, X-Requested-With, Content-Type, Accept");

                headers.Add("Authorization", "Basic " + System.Convert.ToBase64String(System.Text.ASCIIEncoding.UTF8.GetBytes("MERCHANT_ID:API_KEY")));

            // Supplying body data makes WWW send a POST; the yield suspends the coroutine until
            // the response arrives.
            WWW www = new WWW(url, reqData, headers);
            yield return www;
        

        print(www);

        foreach (var header in www.responseHeaders)
        {
            Debug.Log(header.Key + " : " + header.Value);
        }

        if (www.isDone)
        {
            _token = www.text;
        }
        else
        {
            print("There was an error: " + www.error);
        }

            // Splitting on double quotes puts the first JSON string value at index 3: for
            // {"token":"abc"} the parts are "{", "token", ":", "abc", "}", so temp[3] is "abc".
            string[] temp = _token.Split('"');
        _token = temp[3];

        xsollaSDK.CreatePaymentForm(_token, OnOk, OnError);

        yield return null;

        IUMobileApp.IsRequestInProgress = false;
    }

    void OnOk(XsollaResult status)
    {
        Debug.Log("OkHandler 1 " + status);

        // On a successful payment result, asks the server for the current user record.
        PhotonClient.Instance.SendRequest<User>(RequestCode.GetUser, null);
    }

    void OnError(XsollaError error)
    {
        // A cancel by the user is not logged; every other error source is.
        if (error.errorSource != XsollaError.Source.CANCEL)
            Debug.LogError("ErrorHandler 2 " + error);
    }

    void PrintShopItems()
    {
        // Existing child rows, including inactive ones, are reused rather than instantiated; with
        // 5 rows and 3 items, rows 0–2 are filled and rows 3–4 hidden, and any items beyond the
        // row count are not shown.
        var shopItemsComponents = shopItemsContent.GetComponentsInChildren<ShopItemItem>(true).ToList();

        for (var i = 0; i < shopItemsComponents.Count; i++)
        {
            if (i >= shopItems.Count)
            {
                shopItemsComponents[i].gameObject.SetActive(false);
                continue;
            }

            shopItemsComponents[i].gameObject.SetActive(true);


            var shopItemsComponentItems = shopItemsComponents[i].components.GetComponentsInChildren<ShopItemComponentItem>(true).ToList();

            // Card1 is always looked up, while Card2–Card4 are nullable ids; a null id leaves that
            // slot null, which hides the matching sub-row below, so each row needs at least four
            // component items.
            var c1 = IUMobileApp.Repo.CardRepo.GetById(shopItems[i].Card1Id);
            var c2 = shopItems[i].Card2Id != null ? IUMobileApp.Repo.CardRepo.GetById((int)shopItems[i].Card2Id) : null;
            var c3 = shopItems[i].Card3Id != null ? IUMobileApp.Repo.CardRepo.GetById((int)shopItems[i].Card3Id) : null;
            var c4 = shopItems[i].Card4Id != null ? IUMobileApp.Repo.CardRepo.GetById((int)shopItems[i].Card4Id) : null;
            var cards = new[] { c1, c2, c3, c4 };

            for (int j = 0; j < cards.Count(); j++)
            {
                var card = cards[j];

                if (card != null)
                {
                    shopItemsComponentItems[j].img.sprite = Resources.Load<Sprite>(GetResourceImageNameByCard(card));
                    shopItemsComponentItems[j].nameTxt.text = UnityUtils.Localize(card.Type.GetLName()) ;
                    shopItemsComponentItems[j].valueTxt.text = UnityUtils.NumToShortStr(card.Quantity);
                    shopItemsComponentItems[j].gameObject.SetActive(true);
                }
                else
                {
                    shopItemsComponentItems[j].gameObject.SetActive(false);
                }
            }

            shopItemsComponents[i].id = shopItems[i].Id;
            // The row sprite is loaded from Resources under ShopItemImages by the item's name.
            shopItemsComponents[i].img.sprite = Resources.Load<Sprite>("ShopItemImages/" + shopItems[i].Name);
            shopItemsComponents[i].priceTxt.text = "~ $" + shopItems[i].CostUSD;
            shopItemsComponents[i].buyBtn.GetComponentInChildren<Text>().text = UnityUtils.Localize("Shop.Buy");
            // The row passes itself back on click, and the handler uses the id stored just above.
            shopItemsComponents[i].buyBtnAction = OnBuyBtnClick;
        }
    }

    /// <summary>
    /// Maps a card type to its sprite path under ResourceImages; any unlisted type falls back to
    /// the Alloys image.
    /// </summary>
    private string GetResourceImageNameByCard(Card card)
    {
        switch (card.Type)
        {
            case CardType.Imperials:
                return "ResourceImages/Imperials";
            case CardType.Alloys:
                return "ResourceImages/Alloys";
            case CardType.Electronics:
                return "ResourceImages/Electronics";
            case CardType.Helium:
                return "ResourceImages/Helium";
            case CardType.Silver:
                return "ResourceImages/Silver";
            default:
                return "ResourceImages/Alloys";
        }
    }

    private void OnBuyBtnClick(ShopItemItem shopItemItem)
    {
        // The item is fetched again by the row's stored id, and only its service shop item id goes
        // to the IAP manager.
        ShopItem si = IUMobileApp.Repo.ShopItemRepo.GetById(shopItemItem.id);
        iapManager.BuyProduct(si.ServiceShopItemId);
    }

    public void OnCloseBtnClick()
    {
        // Returns to the window recorded by the last Show call.
        FindObjectOfType<MainCanvas>().OpenWindow(parentWin);
    }
}

public class ShopItemComponentItem : MonoBehaviour
{
    public Image img;
    public Text nameTxt;
    public Text valueTxt;
}

public class ShopItemItem : MonoBehaviour
{
    public int id;
    public Image img;
    public GameObject components;
    public Text priceTxt;
    public Button buyBtn;
    public Text buyBtnTxt;
    public Action<ShopItemItem> buyBtnAction;

    AudioSource openWinAudioSource;

    /// <summary>
    /// Binds the button once and finds the shared audio source by name; buyBtnTxt is then set to
    /// the first Text found under this object.
    /// </summary>
    void Awake()
    {
        buyBtn.onClick.SetListener(OnBuyBtnClick);

        openWinAudioSource = GameObject.Find(UnityConstants.OpenWinFXAudioSource).GetComponent<AudioSource>();
        buyBtnTxt = gameObject.GetComponentInChildren<Text>();
    }

    void OnBuyBtnClick()
    {
        openWinAudioSource.Play();

        StartCoroutine(DoActionAfterPause());
    }

    IEnumerator DoActionAfterPause()
    {
        // After the pause the callback runs only if one is assigned, so a click before
        // PrintShopItems sets it does nothing.
        yield return new WaitForSeconds(UnityConstants.PauseAfterItemClick);

        if (buyBtnAction != null)
        {
            buyBtnAction.Invoke(this);
        }
    }
}

public class PlanetRotation : MonoBehaviour {
    public Vector3 RotationVector;
    /// <summary>
    /// Rotates by RotationVector degrees each frame, so the speed depends on the frame rate.
    /// </summary>
    void Update () {
        transform.Rotate(RotationVector);
    }
}

public class ShieldAnimation : MonoBehaviour
{
    public MeshRenderer shiledRenderer;
    
    void Update()
    {
        // Multiplying by deltaTime gives 10 degrees per second around the Y axis, whatever the
        // frame rate.
        transform.Rotate(0, 10 * Time.deltaTime, 0);
    }
}
