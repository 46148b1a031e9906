using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's art: goods and function icons from their atlases, and art downloaded by version
/// entry (an AssetCacheLoader per entry, kept under the AniResManager object). Art asked for before
/// its entry has arrived is null; the callbacks given for it by name run when it arrives.
/// </summary>
public class AniResManager : ManagerTemplate<AniResManager>
{
	private const string ITEM_ICON_ATLAS = "UI/Atlas/ItemIcon";
	private const string FUNCTION_ICON_ATLAS = "UI/Atlas/FunctionIcon";

	private GameObject root;
	private Dictionary<string, AssetCacheLoader> loaders = new Dictionary<string, AssetCacheLoader>();
	private Dictionary<string, List<string>> waiting = new Dictionary<string, List<string>>();
	private Dictionary<string, List<Action>> callbacks = new Dictionary<string, List<Action>>();

	protected override void OnInit()
	{
		root = new GameObject("AniResManager");
		UnityEngine.Object.DontDestroyOnLoad(root);
	}

	protected override void OnDispose()
	{
		UnityEngine.Object.Destroy(root);
	}

	/// <summary>
	/// Shows a goods icon of the goods atlas on sprite.
	/// </summary>
	public void SetItemIcon(UISprite sprite, string iconName)
	{
		sprite.atlas = Resources.Load<UIAtlas>(ITEM_ICON_ATLAS);
		sprite.spriteName = iconName;
	}

	/// <summary>
	/// Shows a function icon of the function atlas on sprite.
	/// </summary>
	public void SetFunctionIcon(UISprite sprite, string iconName)
	{
		sprite.atlas = Resources.Load<UIAtlas>(FUNCTION_ICON_ATLAS);
		sprite.spriteName = iconName;
	}

	/// <summary>
	/// The atlas atlasName of the version entry loaderName, or null until the entry has arrived; the
	/// callback, when given, runs then.
	/// </summary>
	public UIAtlas GetSpriteAtlasAsset(string loaderName, string atlasName, Action callback)
	{
		return GetAsset(loaderName, atlasName, typeof(UIAtlas), callback) as UIAtlas;
	}

	/// <summary>
	/// The texture assetName of the version entry loaderName, or null until the entry has arrived;
	/// the callback, when given, runs then.
	/// </summary>
	public Texture GetTexture(string loaderName, string assetName, Action callback)
	{
		return GetAsset(loaderName, assetName, typeof(Texture), callback) as Texture;
	}

	/// <summary>
	/// Drops a callback given for the art name; an equal delegate (same method and object) drops it.
	/// </summary>
	public void RemoveLoadCompCallBack(string name, Action callback)
	{
		List<Action> list;
		if (callbacks.TryGetValue(name, out list))
			list.Remove(callback);
	}

	private UnityEngine.Object GetAsset(string loaderName, string assetName, Type type, Action callback)
	{
		AssetCacheLoader cacheLoader;
		if (loaders.TryGetValue(loaderName, out cacheLoader) && cacheLoader.loader != null && cacheLoader.loader.isDone)
			return cacheLoader.loader.GetAsset(assetName, type);
		if (callback != null)
		{
			List<Action> list;
			if (!callbacks.TryGetValue(assetName, out list))
			{
				list = new List<Action>();
				callbacks[assetName] = list;
			}
			list.Add(callback);
		}
		if (!waiting.ContainsKey(loaderName))
			waiting[loaderName] = new List<string>();
		if (!waiting[loaderName].Contains(assetName))
			waiting[loaderName].Add(assetName);
		if (cacheLoader == null)
		{
			GameObject go = new GameObject(loaderName);
			go.transform.parent = root.transform;
			cacheLoader = go.AddComponent<AssetCacheLoader>();
			cacheLoader.LoadCompCallBack = () => OnLoaded(loaderName);
			loaders[loaderName] = cacheLoader;
			cacheLoader.AssetName = loaderName;
		}
		return null;
	}

	/// <summary>
	/// Runs the callbacks of the art that waited on the entry.
	/// </summary>
	private void OnLoaded(string loaderName)
	{
		List<string> names;
		if (!waiting.TryGetValue(loaderName, out names))
			return;
		waiting.Remove(loaderName);
		foreach (string name in names)
		{
			List<Action> list;
			if (!callbacks.TryGetValue(name, out list))
				continue;
			callbacks.Remove(name);
			foreach (Action callback in list)
				callback();
		}
	}
}
