/*
 * Same deferred pattern as the atlas loader, for one texture keyed by assetID, which serves as
 * both loader and asset name. The widget is resized to the texture's pixel size.
 */
using UnityEngine;

[RequireComponent(typeof(UITexture))]
[RequireComponent(typeof(AssetCacheLoader))]
public class TextureAssetLoader : MonoBehaviour {
	private UITexture textureObj;
	public string assetID;
	
	public void SetTexture(Texture tex) {
		// Assigns a texture directly without going through AniResManager or resizing the widget.
		textureObj = GetComponent<UITexture>();
		textureObj.mainTexture = tex;
	}
	
	protected void LoadDataComplete() {
		if (this == null) {
			return;
		}
		textureObj = GetComponent<UITexture>();
		if (textureObj == null) {
			return;
		}
		Texture tex = AniResManager.instance.GetTexture(assetID, assetID, null);
		if (tex != null) {
			textureObj.mainTexture = tex;
			// Resizing matches the widget to the texture, so a 256x128 texture gives a 256x128
			// widget.
			textureObj.SetDimensions(textureObj.mainTexture.width, textureObj.mainTexture.height);
		}
	}
	
	private void OnDisable() {
		AniResManager.instance.RemoveLoadCompCallBack(assetID, LoadDataComplete);
	}
	
	private void OnDestroy() {
		AniResManager.instance.RemoveLoadCompCallBack(assetID, LoadDataComplete);
	}
	
	public void SetAsset(string assetName) {
		assetID = assetName;
		Texture tex = AniResManager.instance.GetTexture(assetName, assetName, LoadDataComplete);
		if (tex != null) {
			LoadDataComplete();
		}
	}
}
