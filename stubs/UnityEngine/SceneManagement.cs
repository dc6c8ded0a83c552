/*
 * Stand-in for the Unity engine (UnityEngine.SceneManagement). There are no scenes here: loading
 * keeps the name of the scene asked for, and the active scene's roots are all root objects.
 */
using System.Linq;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode
    {
        Single,
        Additive
    }

    public struct Scene
    {
        public string name { get; internal set; }

        public GameObject[] GetRootGameObjects()
        {
            return GameObject.s_Roots.ToArray();
        }
    }

    public static class SceneManager
    {
        static string s_Name = string.Empty;

        public static Scene GetActiveScene()
        {
            return new Scene { name = s_Name };
        }

        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            s_Name = sceneName;
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            s_Name = sceneName;
            return new AsyncOperation();
        }
    }
}
