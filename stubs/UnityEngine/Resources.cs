// Stand-in for Unity's Resources (engine not available here): no asset exists, so a load gives a blank
// placeholder object (DESIGN.md rule 2), the same one for the same path. It lives outside the scene, as a prefab;
// `Resources.Load(name) as AudioClip` is null.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Resources
    {
        static readonly Dictionary<string, GameObject> loaded = new Dictionary<string, GameObject>();

        public static Object Load(string path)
        {
            if (!loaded.TryGetValue(path, out GameObject asset) || !asset)
                loaded[path] = asset = new GameObject(path.Substring(path.LastIndexOf('/') + 1)) { isAsset = true, isPlaceholder = true };
            return asset;
        }

        internal static void Reset() => loaded.Clear();
    }
}
