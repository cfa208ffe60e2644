/*
 * A clickable component row: pressing its buy button plays the window-open sound, waits
 * UnityConstants.PauseAfterItemClick seconds, then hands this item to buyAction, which the owner
 * of the row assigns.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using Entities;
using System;
using SharedLib;

public class ComponentItem : MonoBehaviour {
    public int id;
    public ComponentType componentType;
    public Image componentImg;
    public Text requiredTxt;
    public Text warehouseTxt;
    public Button buyBtn;
    public Action<ComponentItem> buyAction;
    public Image checkedImg;
    private AudioSource openWinAudioSource;

    void Awake()
    {
        buyBtn.onClick.SetListener(OnBuyBtnClick);
        openWinAudioSource = GameObject.Find(UnityConstants.OpenWinFXAudioSource).GetComponent<AudioSource>();
    }

    void OnBuyBtnClick()
    {
        // With no buyAction assigned, a click does nothing at all, not even the sound.
        if (buyAction != null)
        {
            openWinAudioSource.Play();
            StartCoroutine(PauseAndAction());
        }
    }

    IEnumerator PauseAndAction()
    {
        yield return new WaitForSeconds(UnityConstants.PauseAfterItemClick);
        buyAction(this);
    }
}
