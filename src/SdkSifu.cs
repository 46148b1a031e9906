/*
 * Handles code 2 as a login and code 99 as an account switch through the SwitchAccount event;
 * other codes are dropped. Role data is serialized to JSON and sent to the bridge as
 * loginGameRole, and Exit forwards to the bridge.
 */
using UnityEngine;

using ZALMERIOEngine;

public class SdkSifu : SDK
{
    protected override string GetSDKClass()
    {
        return "com.zalmerio.kj.xproject.platform.sdk_sifu.SdkSifu";
    }

    protected override void OnMessage(int code, string data)
    {
        int LOGIN_SUCCESS = 2;
        int REGIST_SUCCESS = 99;

        if (code == LOGIN_SUCCESS)
        {
            LoginInfoSifu loginSifu = ParseData<LoginInfoSifu>(data);
            SDKManager.SDKLoginInfo info = new SDKManager.SDKLoginInfo();
            // The same userId fills both loginKey and userName, because LoginInfoSifu carries no
            // separate token.
            info.loginKey = loginSifu.userId;
            info.userName = loginSifu.userId;
            LoginComplete(info);
        }
        else if (code == REGIST_SUCCESS)
        {
            changeAccount();
        }
    }

    public override void Exit()
    {
        CallAPI("Exit");
    }

    public override void SubmitRoleData(SDKManager.RoleData roleData)
    {
        string jsonStr_RoleData = JsonFx.Json.JsonWriter.Serialize(roleData);
        JZLog.Log("SubmitRoleData:" + jsonStr_RoleData);
        SendToSDK("loginGameRole", jsonStr_RoleData);
    }

    public void changeAccount()
    {
        StateMachine.Instance.Event("SwitchAccount");
    }

    public class LoginInfoSifu
    {
        public string userId;
    }
}
