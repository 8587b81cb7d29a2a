// Stand-in for NGUI's UIDrawCall (the UI library ships as source in a Unity project and is not here): only its panel clipping modes (no panel clips here).
public static class UIDrawCall
{
	public enum Clipping { None }
}
