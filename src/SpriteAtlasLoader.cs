/*
 * Shows a sprite from an atlas that may still be loading. SetAsset records the names and colour
 * and asks AniResManager for the atlas, registering LoadDataComplete as the callback. If the atlas
 * is already available, it is applied at once. Disable and destroy remove the callback.
 */
using UnityEngine;

[RequireComponent(typeof(UISprite))]
[RequireComponent(typeof(AssetCacheLoader))]
public class SpriteAtlasLoader : MonoBehaviour {
	private UISprite spriteComponent;
	private string loaderName;
	public string atlasName = string.Empty;
	public string spriteName = string.Empty;
	public Color spriteColor = Color.white;
	
	protected void LoadDataComplete() {
		// Unity reports a destroyed component as null, so a callback that arrives after
		// destruction stops here.
		if (this == null) {
			return;
		}
		spriteComponent = GetComponent<UISprite>();
		if (spriteComponent == null) {
			return;
		}
		// The atlas is fetched again with no callback, so the completed load does not register
		// another one.
		UIAtlas atlas = AniResManager.instance.GetSpriteAtlasAsset(loaderName, atlasName, null);
		if (atlas != null) {
			spriteComponent.atlas = atlas;
			spriteComponent.spriteName = spriteName;
			spriteComponent.color = spriteColor;
		}
	}
	
	public void SetColor(Color c) {
		// The colour is kept so a later LoadDataComplete applies it. Before the first load the
		// sprite reference is unset, so only the stored value changes.
		spriteColor = c;
		if (spriteComponent != null) {
			spriteComponent.color = c;
		}
	}
	
	private void OnDisable() {
		AniResManager.instance.RemoveLoadCompCallBack(atlasName, LoadDataComplete);
	}
	
	private void OnDestroy() {
		AniResManager.instance.RemoveLoadCompCallBack(atlasName, LoadDataComplete);
	}
	
	public void SetAsset(string lName, string aName, string sName) {
		SetAsset(lName, aName, sName, Color.white);
	}
	
	public void SetAsset(string lName, string aName, string sName, Color sColor) {
		loaderName = lName;
		atlasName = aName;
		spriteName = sName;
		SetColor(sColor);
		UIAtlas atlas = AniResManager.instance.GetSpriteAtlasAsset(loaderName, atlasName, LoadDataComplete);
		if (atlas != null) {
			LoadDataComplete();
		}
	}
}
