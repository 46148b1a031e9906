// Stand-in for Unity's SceneManager: the one scene that is loaded, and its root objects. An object
// marked with DontDestroyOnLoad tells it by its scene's name, "DontDestroyOnLoad".
namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name;

        public Scene(string name)
        {
            this.name = name;
        }

        public GameObject[] GetRootGameObjects()
        {
            return GameObject.roots.ToArray();
        }
    }

    public static class SceneManager
    {
        public static Scene GetActiveScene()
        {
            return new Scene("Game");
        }
    }
}
