// Stand-in for Unity's GUIText and GUILayer (engine not available here): screen text that only holds its values.
namespace UnityEngine
{
    public class GUIText : Behaviour
    {
        public string text;
        public int fontSize;
        public Vector2 pixelOffset;
        [SerializeField] Material textMaterial;

        public Material material
        {
            get { return textMaterial ?? (textMaterial = new Material()); }
            set { textMaterial = value; }
        }
    }

    public class GUILayer : Behaviour { }
}
