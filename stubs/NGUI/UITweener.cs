// Stand-in for NGUI's UITweener (the UI library ships as source in a Unity project and is not here): plays a 0..1 factor once, forward or back, over its duration in unscaled time, then disables itself; subclasses apply the factor.
using UnityEngine;

// Not abstract, so that a placeholder can carry a blank one for a missing tween field.
public class UITweener : MonoBehaviour
{
	public float duration = 1f;

	[SerializeField] float mFactor;
	[SerializeField] bool mForward = true;

	void Update ()
	{
		mFactor += (duration > 0f ? Time.unscaledDeltaTime / duration : 1f) * (mForward ? 1f : -1f);
		bool finished = mFactor >= 1f || mFactor <= 0f;
		mFactor = Mathf.Clamp01(mFactor);
		OnUpdate(mFactor, finished);
		if (finished) enabled = false;
	}

	/// <summary>Applies the tween at factor 0 (start) .. 1 (end).</summary>
	protected virtual void OnUpdate (float factor, bool isFinished) { }

	public void PlayForward () { Play(true); }
	public void PlayReverse () { Play(false); }
	/// <summary>Plays forward; teams in the team choice are sent "Play" and "PlayReverse".</summary>
	public void Play () { Play(true); }

	void Play (bool forward)
	{
		mForward = forward;
		enabled = true;
	}

	/// <summary>Back to the start of the current direction, applied at once.</summary>
	public void ResetToBeginning ()
	{
		mFactor = mForward ? 0f : 1f;
		OnUpdate(mFactor, false);
	}

	/// <summary>The object's tween of type T (added if missing), restarted forward over duration.</summary>
	protected static T Begin<T> (GameObject go, float duration) where T : UITweener
	{
		T tw = go.GetComponent<T>();
		if (tw == null) tw = go.AddComponent<T>();
		tw.mFactor = 0f;
		tw.mForward = true;
		tw.duration = duration;
		tw.enabled = true;
		return tw;
	}

	/// <summary>Shows the end value at once for a zero duration.</summary>
	protected void EndIfInstant ()
	{
		if (duration > 0f) return;
		mFactor = 1f;
		OnUpdate(1f, true);
		enabled = false;
	}
}
