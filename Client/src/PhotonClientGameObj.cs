/*
 * Unity driver for PhotonClient. It connects on Start, pumps DispatchRequests every frame, and
 * runs a coroutine that queues a Ping every 4 seconds.
 */
using Entities;
using ExitGames.Client.Photon;
using SharedLib;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PhotonClientGameObj : MonoBehaviour {

    // Use this for initialization
    void Start () {
        PhotonClient.Instance.Connect();
        StartCoroutine(PingPhotonServer());
    }

    // Update is called once per frame
    void Update() {
        PhotonClient.Instance.DispatchRequests();
    }

    IEnumerator PingPhotonServer()
    {
		while (true)
        {
            // IUMobileApp.User is set by the Login reply, so pings begin only after login.
            if (PhotonClient.Instance.IsConnectedToServer && IUMobileApp.User != null)
            {
                PhotonClient.Instance.SendRequest<bool>(RequestCode.Ping, null);
            }

            yield return new WaitForSeconds(4);
        }
    }
}
