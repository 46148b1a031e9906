/*
 * Logs in with only an sid and leaves userName unset. The sid becomes loginKey and is also stored,
 * so OnBeforePay can append it as Sid to each payment's parameters.
 */
using System.Collections.Generic;
using UnityEngine;

using ZALMERIOEngine;

public class SdkKuaiwan : SDK
{
    string sid;

    protected override string GetSDKClass()
    {
        return "com.zalmerio.kj.xproject.platform.sdk_kuaiwan.SdkKuaiwan";
    }

    protected override void OnMessage(int code, string data)
    {
        SDKManager.SDKLoginInfo loginInfo = new SDKManager.SDKLoginInfo();
        LoginInfoKuaiWan loginKuaiwan = ParseData<LoginInfoKuaiWan>(data);
        loginInfo.loginKey = loginKuaiwan.sid;
        sid = loginKuaiwan.sid;
        // Logs a fixed text rather than the sid itself.
        UnityEngine.Debug.Log("Login_Sid received");
        LoginComplete(loginInfo);
    }

    protected override Dictionary<string, object> OnBeforePay(Dictionary<string, object> jsonParams)
    {
        jsonParams.Add("Sid", sid);
        foreach (KeyValuePair<string, object> kv in jsonParams)
        {
            // The Sid value is masked as *** in the log, while other values are printed.
            Debug.Log(kv.Key + "=" + (kv.Key == "Sid" ? "***" : kv.Value.ToString()));
        }

        return jsonParams;
    }

    public class LoginInfoKuaiWan
    {
        public string sid;
    }
}
