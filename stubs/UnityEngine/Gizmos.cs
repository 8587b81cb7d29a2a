// Stand-in for Unity's Gizmos (engine not available here): editor drawing, which a player never shows.
namespace UnityEngine
{
    public static class Gizmos
    {
        public static Color color = Color.white;

        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
