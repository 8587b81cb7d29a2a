// Stand-in for NGUI's UILabel (the UI library ships as source in a Unity project and is not here): holds its text and colour.
public class UILabel : UIWidget
{
	public string text = "";
}
