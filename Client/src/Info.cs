/*
 * Opens the user info panel for the signed-in user whenever enabled.
 */
using UnityEngine;

public class Info : MonoBehaviour {

    public UserInfo userInfo;

    void OnEnable() {
        userInfo.Show(null, IUMobileApp.User.Id, false);
    }

}
