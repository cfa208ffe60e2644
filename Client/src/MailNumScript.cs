/*
 * Shows the count of the user's unviewed mails, and shows the badge object only when that count is
 * above zero. The count is recomputed only when the checker reports a Mail change.
 */
using Entities;
using SharedLib;
using System;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class MailNumScript : MonoBehaviour
{
    public GameObject NumObject;
    public Text lbNum = null;
    ChangeChecker mailChecker = new ChangeChecker();
    void Awake()
    {
        ChangeNotifier.AddListener(mailChecker, typeof(Mail) );
    }
    // Update is called once per frame
    void Update()
    {
        if (mailChecker.IsUpdated)
        {
            int num = IUMobileApp.Repo.MailRepo.GetUserMails(IUMobileApp.User.Id).Where(x => x.IsViewed == false).Count();

            lbNum.text = num.ToString();


            NumObject.SetActive(num > 0);
        }
    }

}
