/*
 * A row showing one alliance requirement with an action button. A click plays the window-open
 * sound and, after the configured pause, passes this row to actionBtnAction; if no handler is set,
 * the click does nothing, not even play the sound.
 */
using System;
using System.Collections;
using Entities;
using UnityEngine;
using UnityEngine.UI;

public class AllianceRequirementItem : MonoBehaviour
{
    public Text requirementTxt;
    public Button actionBtn;
    public Text actionBtnTxt;
    public Action<AllianceRequirementItem> actionBtnAction;

    public Image checkedImg;

    private AudioSource openWinAudioSource;

    private void Awake()
    {
        actionBtn.onClick.SetListener(OnActionBtnClick);
        openWinAudioSource = GameObject.Find(UnityConstants.OpenWinFXAudioSource).GetComponent<AudioSource>();
    }

    private void OnActionBtnClick()
    {
        if (actionBtnAction != null)
        {
            openWinAudioSource.Play();
            StartCoroutine(PauseAndAction());
        }
    }

    IEnumerator PauseAndAction()
    {
        yield return new WaitForSeconds(UnityConstants.PauseAfterItemClick);
        actionBtnAction(this);
    }
}
