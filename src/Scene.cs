using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The scene the game is in, held by the scene's root object; its UI hangs under the Camera object.
/// </summary>
public class Scene : MonoBehaviour
{
	public static Scene Instance;

	public Transform uiLayer;

	void Awake()
	{
		Instance = this;
		uiLayer = GameObject.Find("Camera").transform;
	}

	/// <summary>
	/// Leaves the current scene and enters a new one of type T. Entering the sign-in scene leaves the
	/// town as a scene change does: its objects and UI go too, all but those kept with DontDestroyOnLoad.
	/// </summary>
	public static T Load<T>() where T : Scene
	{
		if (Instance != null)
		{
			List<GameObject> left = new List<GameObject> { Instance.gameObject };
			if (typeof(T) == typeof(AccountLoginScene))
			{
				left.AddRange(UnityEngine.SceneManagement.SceneManager.GetActiveScene().GetRootGameObjects());
				foreach (Transform ui in Instance.uiLayer)
					left.Add(ui.gameObject);
			}
			foreach (GameObject go in left)
				if (go.scene.name != "DontDestroyOnLoad")
					Destroy(go);
		}
		return new GameObject(typeof(T).Name).AddComponent<T>();
	}
}

public class SceneConfig
{
	public enum SceneName
	{
		AccountLogin,
		Login,
		Map
	}
}
