/*
 * Renders one ranking row. When its position button is clicked, the row plays a shared open-window
 * sound, waits a fixed pause, and then passes itself to the owner's posBtnAction callback, if one
 * is set.
 */
using System;

using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class HonoursItem : MonoBehaviour {
    public int id;
    public bool isAlliance;
    public Button posBtn;
    public Text posBtnTxt;
    public Text nameTxt;
    public Text currentRatingTxt;
    public Text moduleRatingTxt;
    public Text techRatingTxt;
    public Text shipsRatingTxt;
    public Text PVERatingTxt;
    public Text PVPRatingTxt;

    public Action<HonoursItem> posBtnAction;
    private AudioSource openWinAudioSource;

    void Awake() {
        posBtn.onClick.SetListener(OnPosBtnClick);
        // Replaces the assigned position text with the first Text found on this object or its
        // children.
        posBtnTxt = GetComponentInChildren<Text>();
        openWinAudioSource = GameObject.Find(UnityConstants.OpenWinFXAudioSource).GetComponent<AudioSource>();
    }

    void OnPosBtnClick() {
        openWinAudioSource.Play();
        StartCoroutine(DoActionAfterPause());
    }

    IEnumerator DoActionAfterPause() {
        yield return new WaitForSeconds(UnityConstants.PauseAfterItemClick);
        posBtnAction?.Invoke(this);
    }
}
