/*
 * Indices into AudioManager.bgm for PlayBGM: the match music and the faster deathmatch music.
 */
public static class BGMSoundType
{
    public const int GAMEPLAY = 0;
    public const int GAMEPLAY_HOT = 1;
}
