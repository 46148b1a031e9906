/*
 * Bridges APK updating to the Java class named in GetJavaClass. Init registers
 * ProgressUpdateCallBack to receive progress messages, and UpdateAPK starts a download with a URL
 * and an MD5 string.
 */
using System;
using UnityEngine;

public class SDKUpdateAPK : SDKInterface<SDKUpdateAPK>
{
    public Action OnDownloadProgressChanged;

    public void UpdateAPK(string url, string md5)
    {
        CallAPI("DownloadAPK", url, md5);
    }

    public void Init()
    {
        CallAPI("Init", this.name, "ProgressUpdateCallBack");
    }

    public void ProgressUpdateCallBack(string msg)
    {
        Debug.LogError("ProgressUpdateCallBack : " + msg);
    }

    protected override string GetJavaClass()
    {
        return "com.zalmerio.download.SDKAPKDownLoad";
    }
}
