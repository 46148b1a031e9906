/*
 * Loads named asset bundles through the version config, one at a time for all instances. A shared
 * flag and queue hold later requests until the running load finishes.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZALMERIOEngine.Loader;
using ZALMERIOEngine.Managers;

public class AssetCacheLoader : MonoBehaviour {
	private static bool isLoading;
	private static Queue<AssetCacheLoader> loadAssetReqList = new Queue<AssetCacheLoader>();
	public AssetsLoader loader;
	protected string assetName;
	public Action LoadCompCallBack;
	
	public string AssetName {
		get {
			return assetName;
		}
		set {
			assetName = value;
			// The version-config key is the asset path prefix, an underscore, then the name; an
			// unknown key only logs, and the request is not queued.
			string key = GameConfig.ASSET_PATH_PREFIX + "_" + value;
			if (VersionManager.instance.versionConfig.ContainsKey(key)) {
				if (!isLoading) {
					isLoading = true;
					ZALMERIOEngine.Managers.Helper.VersionVO versionVO = VersionManager.instance.versionConfig[key];
					versionVO.isAssetsBundle = true;
					loader = AssetsLoader.Load(versionVO, (AssetsLoader ld) => {
						if (LoadCompCallBack != null) {
							LoadCompCallBack();
						}
						// The flag is cleared before the next queued loader starts, so its
						// StartLoad takes the load branch instead of queueing itself again.
						isLoading = false;
						if (loadAssetReqList.Count > 0) {
							loadAssetReqList.Dequeue().StartLoad();
						}
					}, null);
				} else {
					loadAssetReqList.Enqueue(this);
				}
			} else {
				JZLog.LogError("CacheLoader  not found Asset with name!!!! : " + key);
			}
		}
	}
	
	public void StartLoad() {
		// Reassigning the name re-runs the setter, which is how a queued request gets loaded.
		AssetName = assetName;
	}
	
	public void Clean(bool IsClearAll = false) {
		if (loader != null) {
			AssetsLoader.Unload(loader.versionVO.id, IsClearAll);
		}
		loader = null;
	}
}
