/*
 * Downloads a file with WWW and keeps a versioned copy on disk. Later calls read that copy instead
 * of downloading. Subclasses supply the remote base URL and handle the finished request in
 * LoadComp.
 */
using System.Collections;
using System.IO;
using UnityEngine;
using ZALMERIOEngine.Managers;

public class CacheLoader : MonoBehaviour {
	private string textureUrl;
	
	public void StartLoad(string filePath, string fileName) {
		string localPath = GetLocalPath(fileName);
		if (File.Exists(localPath)) {
			textureUrl = "file:///" + localPath;
			// An empty local path marks a cache hit, so the bytes are not written back.
			StartCoroutine(_LoadVersionFile(string.Empty));
		} else {
			textureUrl = GetWWWPath(filePath, fileName);
			StartCoroutine(_LoadVersionFile(localPath));
		}
	}
	
	private IEnumerator _LoadVersionFile(string localpath = "") {
		WWW request = new WWW(textureUrl);
		yield return request;
		try {
			// A request that fails or reports an error neither saves nor calls LoadComp; the
			// request is disposed in either case.
			if (request.isDone && string.IsNullOrEmpty(request.error)) {
				if (localpath != string.Empty) {
					SaveToLocal(request.bytes, localpath);
				}
				LoadComp(request);
			}
		} catch (UnityException e) {
			JZLog.Log(e);
		} finally {
			request.Dispose();
		}
	}
	
	protected virtual void SaveToLocal(byte[] fileData, string localpath) {
		File.WriteAllBytes(localpath, fileData);
	}
	
	protected virtual void LoadComp(WWW rerquest) {
	}
	
	protected virtual string WWWPath() {
		return string.Empty;
	}
	
	protected virtual string GetLocalPath(string fileName) {
		// The path includes the current version, so files cached under an older version no longer
		// match and are downloaded again.
		return GameConfig.CACHE_ASSETS_PATH + VersionManager.instance.version + "_" + fileName;
	}
	
	protected virtual string GetWWWPath(string filePath, string fileName) {
		return WWWPath() + filePath + fileName;
	}
}
