/*
 * Shows one ship type inside a fleet view as a button plus a quantity slider, and reports user
 * actions through two callbacks the owner assigns. A button click plays a shared sound, waits
 * PauseAfterItemClick, then passes this item to btnAction. Releasing the pointer on an
 * interactable slider plays the sound and passes this item to quantitySliderValChangeAction. Awake
 * needs btn, quantitySlider and quantityTxt assigned and the named audio object present in the
 * scene.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Entities;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Collections;

public class ShipInFleetItem : MonoBehaviour 
{
    public int id;
    public ShipType shipType;

    public Button btn;
    public Image img;
    public Image underConstruction;
    public Text underConstructionQuantityTxt;
    public Text nameTxt;

    public Text quantityTxt;
    public Slider quantitySlider;

    public Text messageTxt;
    public Text sliderMinValTxt;
    public Text sliderMaxValTxt;
    public Action<ShipInFleetItem> btnAction;
    public Action<ShipInFleetItem> quantitySliderValChangeAction;

    AudioSource openWinAudioSource;

    void Awake()
    {
        btn.onClick.SetListener(OnBtnClick);
        openWinAudioSource = GameObject.Find(UnityConstants.OpenWinFXAudioSource).GetComponent<AudioSource>();

        // Hooked to pointer release, so a drag reports once at its end rather than at each
        // intermediate value.
        quantitySlider.gameObject.SetEvent(EventTriggerType.PointerUp, OnSliderValueChanged);
        quantityTxt.text = quantitySlider.value.ToString();
    }

    void Update()
    {
        // Refreshed every frame so values set from code also show, not only values set by
        // dragging.
        quantityTxt.text = quantitySlider.value.ToString();
    }

    private void OnBtnClick()
    {
        openWinAudioSource.Play();
        StartCoroutine(DoActionAfterPause());
    }

    /// <summary>
    /// If this object is disabled or destroyed during the wait, the coroutine stops and btnAction
    /// is not called.
    /// </summary>
    private IEnumerator DoActionAfterPause()
    {
        yield return new WaitForSeconds(UnityConstants.PauseAfterItemClick);
        if(btnAction != null)
            btnAction(this);
    }

    private void OnSliderValueChanged(PointerEventData eventData)
    {
        // A locked slider gives neither sound nor callback.
        if (!quantitySlider.interactable)
            return;

        openWinAudioSource.Play();

        quantityTxt.text = quantitySlider.value.ToString();
        if (quantitySliderValChangeAction != null)
            quantitySliderValChangeAction(this);
    }
}
