using UnityEngine;

/// <summary>
/// A native plugin beside the platform SDK (wifi state, APK download, Weme): calls go to the Java class
/// GetJavaClass names, and its answers come back to the object's own methods.
/// </summary>
public abstract class SDKInterface<T> : MonoBehaviour where T : SDKInterface<T>
{
	protected abstract string GetJavaClass();

	protected void CallAPI(string api, params object[] args)
	{
		using (AndroidJavaClass plugin = new AndroidJavaClass(GetJavaClass()))
		{
			plugin.CallStatic(api, args);
		}
	}

	protected R CallAPI<R>(string api, params object[] args)
	{
		using (AndroidJavaClass plugin = new AndroidJavaClass(GetJavaClass()))
		{
			return plugin.CallStatic<R>(api, args);
		}
	}
}
