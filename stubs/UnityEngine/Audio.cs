// Stand-in for Unity's AudioSource and AudioClip (engine not available here): no sound is output and no clip data ships,
// so a clip has no samples: a source with a clip plays on only while it loops, and with no clip nothing plays. A source
// plays only while enabled on an active object, and stops when its object turns inactive or is destroyed. The player
// prints each clip as it starts, and a looping one as it stops.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public int samples { get; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        [System.NonSerialized] bool started;

        public bool isPlaying { get { return started && clip != null && loop; } }

        // Play position in samples: a clip without samples stays at its start.
        public int timeSamples { get { return 0; } }

        public void Play()
        {
            if (clip == null || !enabled || !gameObject.activeInHierarchy) return;
            started = true;
            Debug.Log("[Audio] " + name + " plays " + clip.name);
        }

        public void Stop()
        {
            if (isPlaying) Debug.Log("[Audio] " + name + " stops " + clip.name);
            started = false;
        }
    }
}
