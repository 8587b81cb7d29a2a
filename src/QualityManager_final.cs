/*
 * Picks a graphics tier from system RAM the first time CurrentQuality is read, then applies shader
 * LOD, texture resolution, anti-aliasing and skinning bone count for that tier. GetGMemoryQuality
 * rates by video memory instead, and DetectScreenQuality rates by screen width. Neither of them applies any
 * settings.
 */
using UnityEngine;

public class QualityManager_final {

	public static bool hasInit = false;
	
	static Quality currentQuality = Quality.Low;
	/// <summary>
	/// The tier is worked out lazily on first read; DetectQuality sets hasInit, so the settings are
	/// applied only once unless hasInit is reset to false.
	/// </summary>
	public static Quality CurrentQuality {
		get {
			if (!hasInit) {
				DetectQuality();
				SetQuality();
			}
			return currentQuality;
		}
	}
	
	static void SetQuality()
	{
		switch (currentQuality) {
		case Quality.Low:
			Shader.globalMaximumLOD = 201;
			// A limit of 1 drops the top mip level, so textures load at half resolution on low-end
			// devices.
			QualitySettings.masterTextureLimit = 1;
			QualitySettings.antiAliasing = 1;
			QualitySettings.blendWeights = BlendWeights.OneBone;
			break;
		case Quality.Medium:
			Shader.globalMaximumLOD = 301;
			QualitySettings.masterTextureLimit = 0;
			QualitySettings.antiAliasing = 2;
			QualitySettings.blendWeights = BlendWeights.TwoBones;
			break;
		case Quality.High:
			Shader.globalMaximumLOD = 401;
			QualitySettings.masterTextureLimit = 0;
			QualitySettings.blendWeights = BlendWeights.TwoBones;
			QualitySettings.antiAliasing = 2;	
			break;
		}
	}
	
	static void DetectQuality()
	{
		hasInit = true;

        currentQuality = GetMemoryQuality(); 
	}

    public static Quality GetMemoryQuality()
    {
        // The value is in megabytes. Example: 768 is not under 500 but is under 900, so it gives
        // Medium.
        int memorySize = SystemInfo.systemMemorySize;
        if (memorySize < 500)
            return Quality.Low;

        if (memorySize < 900)
            return Quality.Medium;

        return Quality.High;
    }

    public static Quality GetGMemoryQuality()
    {
        int memorySize = SystemInfo.graphicsMemorySize;
        if (memorySize < 130)
            return Quality.Low;

        if (memorySize < 300)
            return Quality.Medium;

        return Quality.High;
    }

    /// <summary>
    /// Only overwrites currentQuality and does not call SetQuality. If it runs after init, the
    /// getter returns the new tier while the old settings stay in force.
    /// </summary>
    public static void DetectScreenQuality()
    {
        if (Screen.width < 800)
            currentQuality = Quality.Low;
        else if (Screen.width < 1000)
            currentQuality = Quality.Medium;
        else
            currentQuality = Quality.High;
    }
}
