// Stand-in for NGUI's Localization (the UI library ships as source in a Unity project and is not here): no language table ships with the game, so a key answers itself.
public static class Localization
{
	public static string Get (string key) { return key; }
}
