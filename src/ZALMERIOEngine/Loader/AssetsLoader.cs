using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using ZALMERIOEngine.Managers;
using ZALMERIOEngine.Managers.Helper;

namespace ZALMERIOEngine.Loader
{
	/// <summary>
	/// Fetches the file of a version entry from the resource URL, or from the copy kept on disk
	/// named with the version, ticked by the engine until it arrives. A fetch that fails leaves no
	/// data, so the art taken from it is a blank placeholder. A bundle stays loaded, and a second
	/// Load of it answers from memory, until Unload.
	/// </summary>
	public class AssetsLoader : ITickObject
	{
		private static Dictionary<string, AssetsLoader> bundles = new Dictionary<string, AssetsLoader>();

		public VersionVO versionVO;

		private WWW request;
		private string cachePath;
		private bool fromCache;
		private byte[] data;
		private Dictionary<string, UnityEngine.Object> assets = new Dictionary<string, UnityEngine.Object>();
		private bool done;
		private Action<AssetsLoader> onComplete;
		private Action<AssetsLoader> onError;

		/// <summary>
		/// onComplete runs once the file has arrived or failed; onError, when given, hears of a
		/// failure first.
		/// </summary>
		public static AssetsLoader Load(VersionVO versionVO, Action<AssetsLoader> onComplete, Action<AssetsLoader> onError)
		{
			AssetsLoader loader;
			if (versionVO.isAssetsBundle && bundles.TryGetValue(versionVO.id, out loader))
			{
				loader.onComplete += onComplete;
				if (loader.done)
					ZALMERIOBaseEngine.AddTickObject(loader);
				return loader;
			}
			loader = new AssetsLoader();
			loader.versionVO = versionVO;
			loader.onComplete = onComplete;
			loader.onError = onError;
			loader.cachePath = GameConfig.CACHE_ASSETS_PATH + VersionManager.instance.version + "_" + versionVO.path.Replace('/', '_');
			loader.fromCache = File.Exists(loader.cachePath);
			loader.request = new WWW(loader.fromCache ? "file://" + loader.cachePath : ConfigManager.instance.GetResURL() + versionVO.path);
			if (versionVO.isAssetsBundle)
				bundles[versionVO.id] = loader;
			ZALMERIOBaseEngine.AddTickObject(loader);
			return loader;
		}

		/// <summary>
		/// Forgets the bundle, so its next Load fetches it again; all forgets every bundle.
		/// </summary>
		public static void Unload(string id, bool all)
		{
			if (all)
				bundles.Clear();
			else
				bundles.Remove(id);
		}

		public bool isDone
		{
			get { return done; }
		}

		public void Tick()
		{
			if (!done)
			{
				if (!request.isDone)
					return;
				done = true;
				if (string.IsNullOrEmpty(request.error))
				{
					data = request.bytes;
					if (!fromCache)
						File.WriteAllBytes(cachePath, data);
				}
				else
				{
					JZLog.LogError("AssetsLoader " + versionVO.id + ": " + request.error);
					if (onError != null)
						onError(this);
				}
				request.Dispose();
			}
			ZALMERIOBaseEngine.RemoveTickObject(this);
			Action<AssetsLoader> callback = onComplete;
			onComplete = null;
			if (callback != null)
				callback(this);
		}

		/// <summary>
		/// The art named name of the file: a texture made from its PNG or JPG bytes, else what
		/// Resources gives for that name (a blank placeholder for art it does not hold).
		/// </summary>
		public UnityEngine.Object GetAsset(string name, Type type)
		{
			string key = name + "|" + type.FullName;
			UnityEngine.Object asset;
			if (assets.TryGetValue(key, out asset))
				return asset;
			if (data != null && type.IsAssignableFrom(typeof(Texture2D)))
			{
				Texture2D texture = new Texture2D(2, 2);
				if (texture.LoadImage(data))
				{
					texture.name = name;
					asset = texture;
				}
			}
			if (asset == null)
				asset = Resources.Load(name, type);
			assets[key] = asset;
			return asset;
		}
	}
}
