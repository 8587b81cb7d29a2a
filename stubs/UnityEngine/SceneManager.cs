// Stand-in for Unity's UnityEngine.SceneManagement (engine not available here): scenes are the names given to
// EngineLoop.Boot, in build order; each load (Application.LoadLevel, carried out by EngineLoop) destroys every root
// object not kept by DontDestroyOnLoad, then raises sceneLoaded, whose handlers build the scene's content (scene files
// don't exist here).
using System;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        public static event Action<Scene, LoadSceneMode> sceneLoaded;

        internal static void RaiseLoaded(Scene scene) => sceneLoaded?.Invoke(scene, LoadSceneMode.Single);
        internal static void ClearSubscribers() => sceneLoaded = null;
    }
}
