/*
 * A clickable module tile: a click plays the shared window sound, waits
 * UnityConstants.PauseAfterItemClick seconds, then passes the tile to whatever handler its owner
 * set in btnAction.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using Entities;
using UnityEngine.Events;

public class ModuleItem : MonoBehaviour
{
    public int id;

    public ModuleType moduleType;
    public Button btn;
    public Image img;
    public Image quantityImg;
    public Text quantityTxt;
    public Image levelImg;
    public Text levelTxt;
    public Image underConstructionImg;
    public Text nameTxt;

    /// <summary>
    /// The owning list assigns this; if it is null when the pause ends, a click only plays the
    /// sound.
    /// </summary>
    public Action<ModuleItem> btnAction;
    
    private AudioSource openWinAudioSource;

    private void Awake()
    {
        btn.onClick.SetListener(OnBtnClick);

        openWinAudioSource = GameObject.Find(UnityConstants.OpenWinFXAudioSource).GetComponent<AudioSource>();
    }

    void OnBtnClick()
    {
        openWinAudioSource.Play();
        // Each click starts its own wait, so repeated clicks call the handler once per click.
        StartCoroutine(DoActionAfterPause());
    }

    IEnumerator DoActionAfterPause()
    {
        yield return new WaitForSeconds(UnityConstants.PauseAfterItemClick);

        if (btnAction != null)
        {
            btnAction(this);
        }
    }
}
