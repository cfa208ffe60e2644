/*
 * Compose-mail window. Show stores the title, parent window and recipients, optionally prefills
 * the body, then opens itself through MainCanvas, and that activation runs OnEnable to build the
 * labels. Sending issues one SendMail request per recipient, and a successful callback returns to
 * the parent window.
 */
using Entities;
using SharedLib;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class SendMail : MonoBehaviour
{
    public Image requestErrorImg;
    public Text titleTxt;
    public Text topicHeaderTxt;
    public InputField topicInp;
    public Text contentHeaderTxt;
    public InputField contentInp;
    public Button sendBtn;
    private Text sendBtnTxt;
    public Button cancelBtn;
    private Text cancelBtnTxt;

    private GameObject parentWindow;
    private User[] receiverUsers;
    private string title;

    private void Awake()
    {
        sendBtnTxt = sendBtn.GetComponentInChildren<Text>();
        cancelBtnTxt = cancelBtn.GetComponentInChildren<Text>();
    }

    /// <summary>
    /// The fields must be stored before OpenWindow, because activation runs OnEnable and InitUI,
    /// which read title and receiverUsers.
    /// </summary>
    public void Show(GameObject parentWindow, string title, string re, params User[] receiverUsers)
    {
        this.title = title;
        this.parentWindow = parentWindow;
        this.receiverUsers = receiverUsers;
        if (re != null)
        {
            contentInp.text = re;
            titleTxt.text = "Re:";
        }
        FindObjectOfType<MainCanvas>().OpenWindow(gameObject);
    }

    void OnEnable()
    {
        requestErrorImg.gameObject.SetActive(false);
        InitUI();
    }

    private void InitUI()
    {
        // With no title, the text is SendMail.Title followed by the recipient names joined with
        // commas; for example, recipients A and B give the localized title then "A, B".
        if (string.IsNullOrEmpty(title))
        {
            titleTxt.text = "SendMail.Title".Localize() + " " + string.Join(", ", receiverUsers.Select(x => x.Name).ToArray());
        }
        else
        {
            titleTxt.text = title;
        }
        topicHeaderTxt.text = "SendMail.Topic".Localize();
        contentHeaderTxt.text = "SendMail.Content".Localize();
        sendBtnTxt.text = "SendMail.Send".Localize();
        cancelBtnTxt.text = "SendMail.Cancel".Localize();
    }

    /// <summary>
    /// Sends one request per recipient, so with several recipients the first dispatched callback
    /// already returns to the parent window.
    /// </summary>
    public void OnSendBtnClick()
    {
        foreach (User u in receiverUsers)
        {
            PhotonClient.Instance.SendRequest<int>(RequestCode.SendMail,
                        SendMailCallback, u.Id, topicInp.text, contentInp.text, MailType.Info, 0);
        }
    }

    /// <summary>
    /// On failure the window stays open; msg and the integer result are not used.
    /// </summary>
    private void SendMailCallback(bool isDispatched, string msg, int dummy)
    {
        if (isDispatched)
        {
            OnCancelBtnClick();
        }
    }

    /// <summary>
    /// A null parentWindow takes OpenWindow's null branch, closing everything and showing the space
    /// station view.
    /// </summary>
    public void OnCancelBtnClick()
    {
        FindObjectOfType<MainCanvas>().OpenWindow(parentWindow);
    }
}
