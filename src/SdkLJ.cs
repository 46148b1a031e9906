/*
 * Logs in by mapping four SDK fields and sends role data to a separate Java activity.
 * SubmitRoleData serializes the role to JSON and passes it through submitExtendData and
 * callSdkApi, which call a static method on SDK_JAVA_CLASS rather than on the class from
 * GetSDKClass. Exit goes to the bridge through CallAPI.
 */
using UnityEngine;

using ZALMERIOEngine;

public class SdkLJ : SDK
{
    private const string SDK_JAVA_CLASS = "com.ljapps.p1324.LJActivity";
    protected override string GetSDKClass()
    {
        return "com.zalmerio.kj.xproject.platform.sdk_lj.SdkLJ";
    }

    protected override void OnMessage(int code, string data)
    {
        LoginInfoLJ loginLj = ParseData<LoginInfoLJ>(data);
        SDKManager.SDKLoginInfo info = new SDKManager.SDKLoginInfo();
        info.userName = loginLj.UserID;
        // passWord carries ChannelLabel, and agentID below carries ChannelID.
        info.passWord = loginLj.ChannelLabel;
        info.loginKey = loginLj.Token;
        info.agentID = loginLj.ChannelID;
        LoginComplete(info);
    }

    public override void Exit()
    {
        CallAPI("Exit");
    }

    public override void SubmitRoleData(SDKManager.RoleData roleData)
    {
        string jsonStr_RoleData = JsonFx.Json.JsonWriter.Serialize(roleData);

        JZLog.Log("SubmitRoleData:" + jsonStr_RoleData);
        submitExtendData("loginGameRole", jsonStr_RoleData);
    }

    public static void submitExtendData(string dataType, string dataStr)
    {
        callSdkApi("submitExtendData", dataType, dataStr);
    }

    private static void callSdkApi(string apiName, params object[] args)
    {
        JZLog.LogError("Unity3D " + apiName + " calling...");
        // The AndroidJavaClass handle is disposed after the one static call; the data type and the
        // JSON travel as two arguments.
        using (AndroidJavaClass sdkPlugin = new AndroidJavaClass(SDK_JAVA_CLASS))
        {
            sdkPlugin.CallStatic(apiName, args);
        }
    }

    public class LoginInfoLJ
    {
        public string UserID;
        public string ChannelLabel;
        public string Token;
        public string ChannelID;
    }
}
