namespace ZALMERIOEngine.Managers.Helper
{
	/// <summary>
	/// One entry of the version list: id is its key ("&lt;platform&gt;_&lt;asset name&gt;"), path the file
	/// under the resource URL; isAssetsBundle marks a bundle of art that stays loaded until unloaded.
	/// </summary>
	public class VersionVO
	{
		public string id;
		public string path;
		public bool isAssetsBundle;
	}
}
