// Stand-in for Unity's Resources (engine not available here): no asset exists, so a load gives a blank
// placeholder object (DESIGN.md rule 2), the same one for the same path. It lives outside the scene, as a prefab;
// a path under `Audio/` gives a blank AudioClip of that name instead.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path)
        {
            string name = path.Substring(path.LastIndexOf('/') + 1);
            if (!loaded.TryGetValue(path, out Object asset) || !asset)
                loaded[path] = asset = path.StartsWith("Audio/") ? new AudioClip { name = name }
                    : new GameObject(name) { isAsset = true, isPlaceholder = true };
            return asset;
        }

        internal static void Reset() => loaded.Clear();
    }
}
