// Stand-in for Unity's AnimationCurve and Keyframe (engine not available here): keys joined linearly, ends held, no keys gives 0.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public struct Keyframe
    {
        public float time;
        public float value;

        public Keyframe(float time, float value) { this.time = time; this.value = value; }
    }

    [Serializable]
    public class AnimationCurve
    {
        [SerializeField] List<Keyframe> keyList = new List<Keyframe>();

        public AnimationCurve() { }

        public AnimationCurve(params Keyframe[] keys) { foreach (Keyframe key in keys) AddKey(key); }

        // Adds a key in time order.
        void AddKey(Keyframe key)
        {
            int i = 0;
            while (i < keyList.Count && keyList[i].time < key.time) i++;
            keyList.Insert(i, key);
        }

        /// <summary>
        /// Unity interpolates between keys along cubic curves shaped by each key's tangents; this
        /// stub joins keys with straight lines and ignores tangents.
        /// </summary>
        public float Evaluate(float time)
        {
            if (keyList.Count == 0) return 0f;
            if (time <= keyList[0].time) return keyList[0].value;
            for (int i = 1; i < keyList.Count; i++)
            {
                Keyframe a = keyList[i - 1], b = keyList[i];
                if (time <= b.time)
                    return b.time > a.time ? a.value + (b.value - a.value) * (time - a.time) / (b.time - a.time) : b.value;
            }
            return keyList[keyList.Count - 1].value;
        }
    }
}
