/*
 * Handles three message codes from the bridge. Code 1 is a plain login, code 2 is a login that
 * first resets the state machine, and code 3 resets it without logging in. For codes 2 and 3 the
 * reset depends on the current state: from SdkState, AccountState or GameState the machine returns
 * to SdkState at once; otherwise it goes to PreGameState and schedules a Relogin event one second
 * later. Other codes are ignored.
 */
using UnityEngine;

using ZALMERIOEngine;
using PureMVC.Interfaces;
using PureMVC.Patterns;
using System;

public class SdkBaidu : SDK
{

    protected override string GetSDKClass()
    {
        return "com.zalmerio.kj.xproject.platform.sdk_baidu.SdkBaidu";
    }

    protected override void OnMessage(int code, string data)
    {
        switch (code)
        {
            case 1:
                {
                    SDKManager.SDKLoginInfo loginInfo = new SDKManager.SDKLoginInfo();
                    LoginInfoBaidu loginBaidu = ParseData<LoginInfoBaidu>(data);
                    loginInfo.userName = loginBaidu.UserName;
                    loginInfo.loginKey = loginBaidu.AccessToken;
                    LoginComplete(loginInfo);
                }
                break;
            case 2:
                {
                    SDKManager.SDKLoginInfo loginInfo = new SDKManager.SDKLoginInfo();
                    LoginInfoBaidu loginBaidu = ParseData<LoginInfoBaidu>(data);
                    loginInfo.userName = loginBaidu.UserName;
                    loginInfo.loginKey = loginBaidu.AccessToken;

                    // In these states the login can finish right away, once SdkState is re-entered
                    // and SDK_INIT_EX is fired.
                    if (StateMachine.Instance.IsCurrentState<SdkState>()
                        || StateMachine.Instance.IsCurrentState<AccountState>()
                        || StateMachine.Instance.IsCurrentState<GameState>())
                    {
                        StateMachine.Instance.Init<SdkState>(null, null);
                        StateMachine.Instance.Event("SDK_INIT_EX", true);
                        LoginComplete(loginInfo);
                    }
                    else
                    {
                        StateMachine.Instance.Init<PreGameState>();

                        // Passed to DelayEvent with Relogin and 1 second. The closure captures
                        // loginInfo so the delayed step can finish the same login: it starts a
                        // hidden loading screen with an empty description, fires SDK_INIT_EX, then
                        // calls LoginComplete.
                        Action act = delegate ()
                        {
                            LoadingData loadingData = new LoadingData();
                            loadingData.isHidden = true;
                            loadingData.isShowDesc = true;
                            loadingData.desc = string.Empty;
                            Facade.Instance.SendNotification("LOADING_START_LOAD", loadingData);
                            StateMachine.Instance.Event("SDK_INIT_EX", true);
                            LoginComplete(loginInfo);
                        };
                        StateMachine.Instance.DelayEvent(1f, "Relogin", act);
                    }

                }
                break;
            case 3:
                {
                    if (StateMachine.Instance.IsCurrentState<SdkState>()
                        || StateMachine.Instance.IsCurrentState<AccountState>()
                        || StateMachine.Instance.IsCurrentState<GameState>())
                    {
                        StateMachine.Instance.Init<SdkState>();
                    }
                    else
                    {
                        StateMachine.Instance.Init<PreGameState>();
                        // Performs the same reset as code 2 but passes no action, so no
                        // LoginComplete follows.
                        StateMachine.Instance.DelayEvent(1f, "Relogin");
                    }
                }
                break;
        }

    }

    public class LoginInfoBaidu
    {
        public string UserName;
        public string AccessToken;
    }
}
