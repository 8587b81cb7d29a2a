// Stand-in for Unity's Renderer and LineRenderer (engine not available here): hold their materials; nothing is drawn.
namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] Material shared;
        [System.NonSerialized] bool ownsMaterial; // a copy shares the material until it asks for its own

        // The material the asset shares; a blank one when none was given.
        public Material sharedMaterial
        {
            get { return shared ?? (shared = new Material()); }
            set { shared = value; ownsMaterial = false; }
        }

        // This renderer's own copy of the shared material, made on first use.
        public Material material
        {
            get
            {
                if (!ownsMaterial) { shared = new Material(sharedMaterial); ownsMaterial = true; }
                return shared;
            }
            set { sharedMaterial = value; ownsMaterial = true; }
        }
    }

    public class LineRenderer : Renderer { }
}
