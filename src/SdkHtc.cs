/*
 * Logs in through the bridge and keeps the userId and session from that login in fields.
 * OnBeforePay appends both to every payment's parameters, so a payment relies on an earlier
 * OnMessage having set them.
 */
using System.Collections.Generic;
using UnityEngine;

using ZALMERIOEngine;

public class SdkHtc : SDK
{
    string userId;
    string session;

    protected override string GetSDKClass()
    {
        return "com.zalmerio.kj.xproject.platform.sdk_htc.SdkHtc";
    }

    protected override void OnMessage(int code, string data)
    {
        SDKManager.SDKLoginInfo loginInfo = new SDKManager.SDKLoginInfo();
        LoginInfoHtc loginHtc = ParseData<LoginInfoHtc>(data);
        loginInfo.userName = loginHtc.userId;
        loginInfo.loginKey = loginHtc.session;
        userId = loginHtc.userId;
        session = loginHtc.session;
        LoginComplete(loginInfo);
    }

    protected override Dictionary<string, object> OnBeforePay(Dictionary<string, object> jsonParams)
    {
        jsonParams.Add("userId", userId);
        jsonParams.Add("session", session);

        foreach (KeyValuePair<string, object> kv in jsonParams)
        {
            // Every pair is logged, but the session value is replaced by *** so it never reaches
            // the log.
            Debug.Log(kv.Key + "=" + (kv.Key == "session" ? "***" : kv.Value.ToString()));
        }

        return jsonParams;
    }

    public class LoginInfoHtc
    {
        public string userId;
        public string session;

    }
}
