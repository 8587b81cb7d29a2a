// Stand-in for Unity's AudioSource and AudioClip (engine not available here): no sound is output; a source plays its clip for the clip's length in real time, and with no clip nothing plays.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public int samples { get; private set; }
        int frequency;

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, samples = lengthSamples, frequency = frequency };
        }

        // Samples played after the given seconds.
        internal int SamplesAt(float seconds) { return (int)(seconds * frequency); }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public bool loop;
        [System.NonSerialized] float startTime;
        [System.NonSerialized] bool started;

        int Played { get { return clip.SamplesAt(Time.realtimeSinceStartup - startTime); } }

        public bool isPlaying { get { return started && clip != null && (loop || Played < clip.samples); } }

        // Play position in samples.
        public int timeSamples { get { return isPlaying && clip.samples > 0 ? Played % clip.samples : 0; } }

        public void Play() { startTime = Time.realtimeSinceStartup; started = true; }
        public void Stop() { started = false; }
    }
}
