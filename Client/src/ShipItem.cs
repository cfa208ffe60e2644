/*
 * Shows one ship type as an optional button with image, name and quantity labels. A click plays a
 * shared sound, waits PauseAfterItemClick, then passes this item to btnAction.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using Entities;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using System.Collections;

public class ShipItem : MonoBehaviour 
{
    public int id;
    public ShipType shipType;

    public Button btn;
    public Image img;
    public Text quantityTxt;
    public Text nameTxt;
    public Image underConstruction;

    public Action<ShipItem> btnAction;

    AudioSource openWinAudioSource;

    void Awake()
    {
        // Without an assigned button the item only displays, and btnAction is never triggered.
        if (btn != null)
            btn.onClick.SetListener(OnBtnClick);

        openWinAudioSource = GameObject.Find(UnityConstants.OpenWinFXAudioSource).GetComponent<AudioSource>();
    }

    private void OnBtnClick()
    {
        openWinAudioSource.Play();
        StartCoroutine(DoActionAfterPause());
    }

    /// <summary>
    /// The delay lets the click sound start before the owner reacts to the click.
    /// </summary>
    private IEnumerator DoActionAfterPause()
    {
        yield return new WaitForSeconds(UnityConstants.PauseAfterItemClick);
        if(btnAction != null)
            btnAction(this);
    }
}
