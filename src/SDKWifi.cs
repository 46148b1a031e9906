/*
 * Tracks network state through a Java class. Init registers CallBack and reads the initial state.
 * Each callback refreshes the cached IsWifi and IsConnected flags before raising OnStateChanged.
 * An iOS test build forces both flags to true.
 */
using UnityEngine;
using System;

public class SDKWifi : SDKInterface<SDKWifi> 
{
    public Action OnStateChanged;

    private bool isWifi;
    public bool IsWifi
    {
        get
        {
            return isWifi;
        }
    }

    private bool isConnected;
    public bool IsConnected
    {
        get
        {
           return isConnected;
        }
    }

    public void Init()
    {
        // Hands the Java class this object's name and the name of the CallBack method below.
        CallAPI("Init", this.name, "CallBack");
        GetState();
    }

    public void CallBack(string msg)
    {
        // The message content is ignored; state is queried again so listeners see fresh flags.
        GetState();
        if (OnStateChanged == null) { return; }
        OnStateChanged();
    }

    public bool IsNetworkConnecting()
    {
        if ((ZALMERIOEngine.ZALMERIOBaseEngine.instance as Engine).getIosType() == IOSType.test)
        {
            return true;
        }

        // Queries Java on every call instead of reading the cached isConnected field.
        return CallAPI<bool>("IsConnected");
    }

    public void GetState()
    {
        isWifi = CallAPI<bool>("IsWifi");
        isConnected = CallAPI<bool>("IsConnected");

        //test Ios  all true
        if ((ZALMERIOEngine.ZALMERIOBaseEngine.instance as Engine).getIosType() == IOSType.test)
        {
            isWifi = true;
            isConnected = true;
        }
    }

    protected override string GetJavaClass()
    {
        return "com.zalmerio.wifi.SDKWifi";
    }
}
