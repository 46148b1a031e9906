/*
 * Reacts to two message codes from the bridge: 2 completes a login and 99 fires SwitchAccount on
 * the state machine; other codes are dropped. SubmitRoleData serializes the role data to JSON and
 * sends it under loginGameRole, and Exit forwards to the bridge.
 */
using UnityEngine;

using ZALMERIOEngine;

public class SdkHuawei : SDK
{
    protected override string GetSDKClass()
    {
        return "com.zalmerio.kj.xproject.platform.sdk_huawei.SdkHuawei";
    }

    protected override void OnMessage(int code, string data)
    {
        int LOGIN_SUCCESS = 2;
        int REGIST_SUCCESS = 99;

        if (code == LOGIN_SUCCESS)
        {
            LoginInfoHuaWei loginHuawei = ParseData<LoginInfoHuaWei>(data);
            SDKManager.SDKLoginInfo info = new SDKManager.SDKLoginInfo();
            // userName stays unset; only the token is passed on, as loginKey.
            info.loginKey = loginHuawei.Token;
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

    public class LoginInfoHuaWei
    {
        //华为sdk提供的登录接口传输的数据格式
        public string Token;
    }
}
