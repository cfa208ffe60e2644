/*
 * Card widget that keeps a card's id and type next to its UI. Awake wires both buttons, and each
 * click plays the shared open-window sound and then passes this item to the callback its owner
 * assigned, doing nothing more if none is set.
 */
using Entities;
using UnityEngine;
using UnityEngine.UI;

public class CardItem : MonoBehaviour
{
    public int id;

    public CardType cardType;

    public Image img;

    public Text imgTxt;

    public Text typeTxt;

    public Text availableTxt;
  

    public Button useCouponBtn;

    public Text useCouponBtnTxt;

    public System.Action<CardItem> useCouponBtnAction;


    public Button buyCouponBtn;
 
    public Text buyCouponBtnTxt;

    public System.Action<CardItem> buyCouponBtnAction;

    public Text imperialsTxt;

    private AudioSource openWinAudioSource;

    private void Awake() {
        useCouponBtn.onClick.SetListener(OnUseCouponBtnClick);
        buyCouponBtn.onClick.SetListener(OnBuyCouponBtnClick);

        // Needs an active GameObject with this name in the scene when Awake runs, since
        // GameObject.Find ignores inactive objects.
        openWinAudioSource = GameObject.Find(UnityConstants.OpenWinFXAudioSource).GetComponent<AudioSource>();
    }

    private void OnUseCouponBtnClick() {
        openWinAudioSource.Play();
        if (useCouponBtnAction != null)
            useCouponBtnAction(this);
    }

    private void OnBuyCouponBtnClick() {
        openWinAudioSource.Play();
        if (buyCouponBtnAction != null)
            buyCouponBtnAction(this);
    }
}
