// Stand-in for Unity's Material, Shader, Texture and Sprite (engine not available here): assets that only hold their values.
namespace UnityEngine
{
    public class Material : Object
    {
        public Color color = Color.white;
        public Texture mainTexture;
        public int renderQueue = 2000; // Unity's Geometry queue

        internal Material() { }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTexture = source.mainTexture;
            renderQueue = source.renderQueue;
        }
    }

    public class Shader : Object
    {
        // Highest shader level of detail in use.
        public static int globalMaximumLOD = int.MaxValue;
    }

    public class Texture : Object { }

    public class Sprite : Object { }
}
