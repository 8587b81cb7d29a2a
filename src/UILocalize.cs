using UnityEngine;

/// <summary>
/// This script can be used on labels to have them auto-localize themselves when the localization
/// file gets swapped out.
/// </summary>

[AddComponentMenu("NGUI/UI/Localize")]
[RequireComponent(typeof(UIWidget))]
[ExecuteInEditMode]
public class UILocalize : MonoBehaviour
{
	public string key;

	bool mStarted = false;

	/// <summary>
	/// Localize the widget on enable, but only if it has already been started.
	/// </summary>

	void OnEnable () { if (mStarted) OnLocalize(); }

	/// <summary>
	/// Localize the widget on start.
	/// </summary>

	void Start ()
	{
		mStarted = true;
		OnLocalize();
	}

	/// <summary>
	/// This function is called by the Localization manager via a broadcast SendMessage.
	/// </summary>

	void OnLocalize ()
	{
		// If no localization key has been specified, use the label's text as the key
		if (string.IsNullOrEmpty(key))
		{
			UILabel lbl = GetComponent<UILabel>();
			if (lbl != null) key = lbl.text;
		}
		// If we still don't have a key, leave the value as blank
		if (!string.IsNullOrEmpty(key)) value = Localization.Get(key);
	}

	/// <summary>
	/// Localize the widget with the specified value.
	/// </summary>

	public string value
	{
		set
		{
			if (!string.IsNullOrEmpty(value))
			{
				UIWidget w = GetComponent<UIWidget>();
				UILabel lbl = w as UILabel;
				UISprite sp = w as UISprite;

				if (lbl != null)
				{
					UIInput input = NGUITools.FindInParents<UIInput>(lbl.gameObject);

					if (input != null && input.label == lbl)
					{
						input.defaultText = value;
					}
					else
					{
						lbl.text = value;
					}
				}
				else if (sp != null)
				{
					sp.spriteName = value;
					sp.MakePixelPerfect();
				}
			}
		}
	}
}
