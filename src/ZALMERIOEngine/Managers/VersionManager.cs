using System.Collections.Generic;
using System.IO;
using System.Text.Json;
using UnityEngine;
using ZALMERIOEngine.Loader;
using ZALMERIOEngine.Managers.Helper;

namespace ZALMERIOEngine.Managers
{
	/// <summary>
	/// The version list of the downloadable art, shipped as Resources/version.json: the art's
	/// version, which names the files kept on disk, and its entries by id.
	/// </summary>
	public class VersionManager : ManagerTemplate<VersionManager>
	{
		private class VersionList
		{
			public string version;
			public List<VersionVO> assets;
		}

		public string version;
		public Dictionary<string, VersionVO> versionConfig = new Dictionary<string, VersionVO>();

		protected override void OnInit()
		{
			string file = Path.Combine(Application.dataPath, "Resources", "version.json");
			VersionList list = JsonSerializer.Deserialize<VersionList>(File.ReadAllText(file), new JsonSerializerOptions { IncludeFields = true });
			version = list.version;
			foreach (VersionVO vo in list.assets)
			{
				versionConfig[vo.id] = vo;
			}
			Directory.CreateDirectory(GameConfig.CACHE_ASSETS_PATH);
		}

		/// <summary>
		/// The art loaded by the list's entries is forgotten with it.
		/// </summary>
		protected override void OnDispose()
		{
			AssetsLoader.Unload(null, true);
		}
	}
}
