/*
 * Extends CacheLoader to fill a UITexture. Downloads use the resource URL from ConfigManager, and
 * the texture can also come from a pooled prefab. Both the PNG and JPG entry points run the same
 * cached download.
 */
using UnityEngine;

[RequireComponent(typeof(UITexture))]
public class TextureLoader : CacheLoader {
	public string FilePath;
	public string FileName;
	private UITexture textureObj;
	
	private void Start() {
		textureObj = GetComponent<UITexture>();
		// Start uses the pooled prefab path, not a download, when both fields are non-empty.
		if (FilePath != string.Empty && FileName != string.Empty) {
			SetTexture(FilePath, FileName);
		}
	}
	
	protected override void LoadComp(WWW rerquest) {
		textureObj.mainTexture = rerquest.texture;
		textureObj.SetDimensions(rerquest.texture.width, rerquest.texture.height);
		// After the new texture replaces the old one, unused assets are unloaded so the replaced
		// texture can be released.
		Resources.UnloadUnusedAssets();
	}
	
	protected override string WWWPath() {
		return ConfigManager.instance.GetResURL();
	}
	
	protected override string GetWWWPath(string filePath, string fileName) {
		return WWWPath() + filePath + fileName;
	}
	
	public void SetTexture(string path, string fileName) {
		Object prefab = Pool.GetPrefab(path + fileName);
		if (textureObj == null) {
			textureObj = GetComponent<UITexture>();
		}
		// The "as" cast yields null if the prefab is not a Texture, which clears the widget's
		// texture.
		textureObj.mainTexture = prefab as Texture;
	}
	
	public void SetPngTexture(string path, string fileName) {
		StartLoad(path, fileName);
	}
	
	public void SetJpgTexture(string path, string fileName) {
		StartLoad(path, fileName);
	}
}
