// Stand-in for NGUI's UITexture (the UI library ships as source in a Unity project and is not here): a widget showing a texture; only its widget state is kept.
public class UITexture : UIWidget
{
}
