/*
 * Holds the quick-play menu's buttons and plays its tween forward on show, rewinding it on hide so
 * it replays.
 */
using UnityEngine;

public class QuickPlayView_final : WindowView {

	public GameObject backBt;
	public GameObject playBt;
	public GameObject shootOutBt;
	public UITweener tw;
	
	public override void Show ()
	{
		base.Show ();
		tw.PlayForward ();
	}
	
	public override void Hide ()
	{
		base.Hide ();
		tw.ResetToBeginning ();
	}
}
