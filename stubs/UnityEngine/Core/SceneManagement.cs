// Stand-in for the Unity engine (UnityEngine.SceneManagement): scenes are code the host registers
// by name (the build settings).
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
    }

    public static class SceneManager
    {
        // Swaps at the next frame.
        public static void LoadScene(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (EngineHost.HasScene(sceneName)) { EngineHost.QueueLoad(sceneName); }
        }

        public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode = LoadSceneMode.Single)
        {
            if (!EngineHost.HasScene(sceneName)) { return null; }
            var op = new AsyncOperation { sceneName = sceneName };
            EngineHost.QueueLoad(op);
            return op;
        }

        public static Scene GetActiveScene()
        {
            return new Scene { name = EngineHost.activeScene };
        }
    }
}
