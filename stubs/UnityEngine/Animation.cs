// Stand-in for Unity's Animation and AnimationState (engine not available here): states by clip name hold their settings; no clip data exists, so nothing is animated.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Serializable]
    public class AnimationState
    {
        public string name;
        public bool enabled;
        public float weight;
        public float normalizedTime;
    }

    public class Animation : Behaviour
    {
        List<AnimationState> states = new List<AnimationState>();

        // The state of the named clip (made on first use, as the clips are missing assets).
        public AnimationState this[string name]
        {
            get
            {
                AnimationState state = states.Find(s => s.name == name);
                if (state == null) states.Add(state = new AnimationState { name = name });
                return state;
            }
        }

        // Plays the named clip from its start and stops the others.
        public bool Play(string name)
        {
            foreach (AnimationState s in states) s.enabled = false;
            AnimationState state = this[name];
            state.enabled = true;
            state.weight = 1f;
            state.normalizedTime = 0f;
            return true;
        }

        // Applies the enabled states' current poses: there is no pose data to apply.
        public void Sample() { }
    }
}
