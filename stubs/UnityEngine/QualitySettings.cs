// Stand-in for Unity's QualitySettings and BlendWeights (engine not available here): the settings are only held.
namespace UnityEngine
{
    public enum BlendWeights { OneBone = 1, TwoBones = 2 }

    public static class QualitySettings
    {
        public static int masterTextureLimit;
        public static int antiAliasing;
        public static BlendWeights blendWeights = BlendWeights.TwoBones;
    }
}
