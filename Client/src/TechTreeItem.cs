/*
 * One cell of the tech tree: Init fills its picture, name, level and research-in-progress badge
 * and stores a click action with its arguments; a click plays the window-open sound, waits
 * UnityConstants.PauseAfterItemClick seconds, then invokes the action with those arguments. Its
 * connector objects give TechTree the world positions where lines join.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections;

public class TechTreeItem : MonoBehaviour, ITechTreeItem {
    public Button btn;
    public Image img;
    public Text nameTxt;
    public Text levelTxt;
    public GameObject researchInProgress;
    public Text researchInProgressTxt;
    public GameObject topConnector;
    public GameObject bottomConnector;
    private AudioSource openWinAudioSource;
    private Delegate btnAction;
    private object[] btnActionArgs;

    public int TechId { get; set; }
    public int NodeLevel { get; set; }
	
    public Vector3 TopConnectorPos
    {
        get
        {
            return topConnector.transform.position;
        }
    }

    public Vector3 BottomConnectorPos
    {
        get
        {
            return bottomConnector.transform.position;
        }
    }

    void Awake()
    {
        btn.onClick.SetListener(OnButtonClick);
        openWinAudioSource = GameObject.Find(UnityConstants.OpenWinFXAudioSource).GetComponent<AudioSource>();
    }

    public void Init(Sprite sprite, string name, int level, bool isResearching, string researchInProgressStr, Delegate btnAction, params object[] btnActionArgs)
    {
        img.sprite = sprite;
        nameTxt.text = name;
        // -1 means not researched and is shown as a dash.
        if (level == -1)
        {
            levelTxt.text = "-";
        }
        else
        {
            levelTxt.text = UnityUtils.NumToShortStr(level);
        }
        if (isResearching)
        {
            researchInProgress.gameObject.SetActive(true);
            researchInProgressTxt.text = researchInProgressStr;
        }
        else
        {
            researchInProgress.gameObject.SetActive(false);
        }
        this.btnAction = btnAction;
        this.btnActionArgs = btnActionArgs;
    }

    void OnButtonClick()
    {
        // The sound plays even when no action has been set.
        openWinAudioSource.Play();
        StartCoroutine(DoActionAfterPause());
    }

    IEnumerator DoActionAfterPause()
    {
        yield return new WaitForSeconds(UnityConstants.PauseAfterItemClick);
        if (btnAction != null)
        {
            // DynamicInvoke needs the stored arguments to match the delegate's parameters;
            // TechTree passes a GameObject and a Technology for an Action<GameObject, Technology>.
            btnAction.DynamicInvoke(btnActionArgs);
        }
    }
}
