/*
 * A list row for one alliance member. The info button plays the window-open sound and, after the
 * configured pause, hands this row to infoBtnAction if one is set. The kick button asks for
 * confirmation in the OK dialog over the alliances window; on confirmation it sends a
 * LeaveAlliance request carrying this row's id, with no response callback.
 */
using Entities;
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using SharedLib;

public class AllianceMemberItem : MonoBehaviour
{
    public int id;
    public Button infoBtn;
    public Text memberNameTxt;
    public Text overallRatingTxt;
    public Button kickBtn;
    public Button helpBtn;


    public Action<AllianceMemberItem> infoBtnAction;

    private AudioSource openWinAudioSource;

    private void Awake()
    {
        infoBtn.onClick.SetListener(OnInfoBtnClick);
        openWinAudioSource = GameObject.Find(UnityConstants.OpenWinFXAudioSource).GetComponent<AudioSource>();

        kickBtn.onClick.SetListener(OnKickClick);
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

    void OnKickClick()
    {
        MainCanvas mainCanvas = FindObjectOfType<MainCanvas>();
        mainCanvas.okNotificationDialog.Show(mainCanvas.alliances, UnityUtils.Localize("UserInfo.KickNotif"), () =>
        {
            PhotonClient.Instance.SendRequest<int>(RequestCode.LeaveAlliance, null, id);
        });
    }
}
