// Stand-in for Unity's ParticleSystem (engine not available here): no particles are made; a system plays for its duration from when it is made, as on awake.
using System;

namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        const float Duration = 5f;
        [NonSerialized] float startTime = Time.time;

        public void Clear(bool withChildren) { }

        // Alive while it still plays, as it leaves no particles behind.
        public bool IsAlive() { return Time.time < startTime + Duration; }
    }
}
