/// <summary>
/// Mode names used as event categories for Platform.FlurryLogEventMap.
/// </summary>
public class FlurryManager {
	//ModeName
	public const string QUICK_PLAY = "Quick Play";
	public const string STORY_MODE = "Story Mode";
}
