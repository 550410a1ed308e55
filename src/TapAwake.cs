/*
 * Sets up the TapTap SDK in Awake and starts an async login right away. On success it fetches and
 * logs the profile. On failure it logs a TapException's code and message, treats code 80002 as a
 * cancel, and stops.
 */
using System;
using UnityEngine;
using TapTap.Login;
using TapTap.Common;

public class TapAwake : MonoBehaviour
{
    void Awake()
    {
        Debug.Log(Application.identifier);
        TapLogin.Init("YOUR_TAPTAP_CLIENT_ID");
        beforeLogin();
    }

    /// <summary>
    /// async void, so Awake doesn't wait and the login runs alongside the rest of startup.
    /// </summary>
    async void beforeLogin()
    {
        try
        {
            await TapLogin.Login();
            Debug.Log("TapTap 登录成功");
        }
        catch (Exception e)
        {
            TapException tapError = e as TapException;
            if (tapError != null)
            {
                Debug.Log(string.Format("encounter exception:{0} message:{1}", tapError.code, tapError.message));
                if (tapError.code == 80002)
                {
                    Debug.Log("登录取消");
                }
            }
            // Returning here skips the profile fetch below.
            return;
        }
        // Runs only when login succeeded.
        Profile profile = await TapLogin.FetchProfile();
        Debug.Log("TapTap 登录成功 profile: " + profile.ToJson());
    }

    void Start()
    {
        
    }
        void Update()
    {

    }
}
