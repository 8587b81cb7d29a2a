// Stand-in for Unity's Application (engine not available here): the data folder, the loaded level and its
// loading (carried out by EngineLoop), and Quit, which asks the player to stop.
namespace UnityEngine
{
    public static class Application
    {
        public static string persistentDataPath { get; internal set; }
        public static int loadedLevel { get; internal set; } = -1;
        public static string loadedLevelName { get; internal set; } = "";

        public static void LoadLevel(int index) => EngineLoop.RequestLoad(index);
        public static void LoadLevel(string name) => LoadLevelAsync(name);
        public static AsyncOperation LoadLevelAsync(string levelName) => EngineLoop.RequestLoad(EngineLoop.SceneIndex(levelName));

        // Scripts hear OnApplicationQuit, then the player stops (EngineLoop.QuitRequested).
        public static void Quit()
        {
            foreach (GameObject g in GameObject.sceneObjects.ToArray())
                if (g.activeInHierarchy) g.SendMessage("OnApplicationQuit", SendMessageOptions.DontRequireReceiver);
            EngineLoop.QuitRequested = true;
        }
    }
}
