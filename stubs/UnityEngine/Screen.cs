// Stand-in for Unity's Screen and SystemInfo (engine not available here): a plain 1280x720 device with 2 GB of memory.
namespace UnityEngine
{
    public static class Screen
    {
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
        public static float dpi { get { return 160f; } }
    }

    public static class SystemInfo
    {
        // in megabytes
        public static int systemMemorySize { get { return 2048; } }
        public static int graphicsMemorySize { get { return 512; } }
    }
}
