// Stand-in for Unity's Rect (engine not available here): a rectangle by position and size.
using System;

namespace UnityEngine
{
    [Serializable]
    public struct Rect
    {
        public float x;
        public float y;
        public float width;
        public float height;

        public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }

        public float yMin { get { return y; } }
        public float yMax { get { return y + height; } }
    }
}
