/*
 * Hosts the online, login and wifi reward views and routes UpdateData to the one named by args[0].
 * Each view property searches the children every time it is read.
 */
using UnityEngine;
using Config;

public class RewardsActivityView : UIViewBase, IViewDataUpdate
{

    public OnlineAwardsView onlineAward
    {
        get { return GetComponentInChildren<OnlineAwardsView>(); }
    }
    public LoginAwardView loginAward
    {
        get { return GetComponentInChildren<LoginAwardView>(); }
    }

    public WifiAwardsView wifiAward
    {
        get { return GetComponentInChildren<WifiAwardsView>(); }
    }

    public enum UpdateType
    {
        Online,
        Login,
        Wifi,
    }


    // args 0- updatetype
    public bool UpdateData(params object[] args)
    {
        // args[0] must hold an UpdateType. Any other value is ignored, and the method still
        // returns true.
        if ((UpdateType)args[0] == UpdateType.Online)
        {
            onlineAward.updateState();
        }
        else if ((UpdateType)args[0] == UpdateType.Login)
        {
            loginAward.UpdatePanel();
        }
        else if((UpdateType)args[0] == UpdateType.Wifi)
        {
            wifiAward.UpdatePanel();
        }

        return true;
    }
}
