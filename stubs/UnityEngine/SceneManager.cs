// Stand-in for Unity's UnityEngine.SceneManagement (engine not available here): scenes are the names given to
// EngineLoop.Boot, in build order; loading one destroys every root object not kept by DontDestroyOnLoad, then
// raises sceneLoaded, whose handlers build the scene's content (scene files don't exist here).
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single, Additive }

    public struct Scene
    {
        public string name { get; internal set; }
        public int buildIndex { get; internal set; }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        public static void LoadScene(string sceneName) => EngineLoop.RequestLoad(EngineLoop.SceneIndex(sceneName));
        public static void LoadScene(int sceneBuildIndex) => EngineLoop.RequestLoad(sceneBuildIndex);

        internal static void RaiseLoaded(Scene scene) => sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
        internal static void ClearSubscribers() => sceneLoaded = null;
    }
}
