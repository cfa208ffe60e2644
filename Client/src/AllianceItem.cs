/*
 * A list entry for one alliance. Clicking its info button plays the shared window-open sound,
 * waits the configured pause, then passes this item to infoBtnAction if a handler is set. The
 * audio source is found by name in Awake, so that object must exist when the item wakes.
 */
using System;
using System.Collections;
using UnityEngine;
using Entities;
using UnityEngine.UI;
using SharedLib;

public class AllianceItem : MonoBehaviour
{
    public int id;
    public Button infoBtn;
    public Text allianceNameTxt;
    public Text typeTxt;
    public Image languageImg;
    public Text overallRatingTxt;

    public Action<AllianceItem> infoBtnAction;

    private AudioSource openWinAudioSource;

    private void Awake()
    {
        infoBtn.onClick.SetListener(OnInfoBtnClick);
        openWinAudioSource = GameObject.Find(UnityConstants.OpenWinFXAudioSource).GetComponent<AudioSource>();
    }

    private void OnInfoBtnClick()
    {
        openWinAudioSource.Play();
        StartCoroutine(DoActionAfterPause());
    }

    IEnumerator DoActionAfterPause()
    {
        yield return new WaitForSeconds(UnityConstants.PauseAfterItemClick);
        if (infoBtnAction != null)
        {
            infoBtnAction(this);
        }
    }
}
