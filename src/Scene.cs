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
	/// Leaves the current scene and enters a new one of type T.
	/// </summary>
	public static T Load<T>() where T : Scene
	{
		if (Instance != null)
			Destroy(Instance.gameObject);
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
