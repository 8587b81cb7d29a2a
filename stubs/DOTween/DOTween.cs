// Stand-in for DOTween (the tweening library ships inside a Unity project and is not here): tweens that advance by Time.deltaTime each frame, ease, loop and call OnComplete when done.
using System;
using System.Collections.Generic;
using DG.Tweening.Core;
using UnityEngine;

namespace DG.Tweening.Core
{
	public delegate T DOGetter<out T>();
	public delegate void DOSetter<in T>(T pNewValue);
}

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease { Linear, OutQuad }
	public enum LoopType { Restart, Incremental }
	public enum RotateMode { Fast }

	/// <summary>A running tween: on its first frame it captures where it starts, then applies the eased progress of each loop.</summary>
	public sealed class Tweener
	{
		internal float duration;
		internal int loops = 1;
		internal LoopType loopType = LoopType.Restart;
		internal Ease ease = Ease.OutQuad;
		internal TweenCallback onComplete;
		internal Func<bool> targetGone;
		readonly Action begin;
		readonly Action<float> apply;
		readonly Action advance;   // Incremental loops: the next loop starts where this one ended
		float elapsed;
		int completedLoops;
		bool started;

		internal Tweener(Action begin, Action<float> apply, Action advance)
		{
			this.begin = begin; this.apply = apply; this.advance = advance;
		}

		// Answers false once the tween is over.
		internal bool Step(float dt)
		{
			if (targetGone != null && targetGone()) return false;
			if (!started) { started = true; begin(); }
			elapsed += dt;
			while (duration > 0f && elapsed >= duration && (loops < 0 || completedLoops + 1 < loops))
			{
				elapsed -= duration;
				completedLoops++;
				if (loopType == LoopType.Incremental) advance();
			}
			bool done = loops >= 0 && elapsed >= duration;
			float p = done || duration <= 0f ? 1f : elapsed / duration;
			apply(ease == Ease.Linear ? p : p * (2f - p));
			if (done && onComplete != null) onComplete();
			return !done;
		}
	}

	public static class DOTween
	{
		/// <summary>Tweens a float from what getter answers at the start to endValue over duration seconds.</summary>
		public static Tweener To(DOGetter<float> getter, DOSetter<float> setter, float endValue, float duration)
		{
			float start = 0f, change = 0f;
			return TweenRunner.Add(new Tweener(() => { start = getter(); change = endValue - start; },
				p => setter(start + change * p), () => start += change), duration);
		}
	}

	public static class ShortcutExtensions
	{
		/// <summary>Rotates the local euler angles to endValue; Fast takes the shortest way round on each axis.</summary>
		public static Tweener DOLocalRotate(this Transform target, Vector3 endValue, float duration, RotateMode mode = RotateMode.Fast)
		{
			Vector3 start = Vector3.zero, change = Vector3.zero;
			var tweener = new Tweener(() => { start = target.localEulerAngles; change = Shortest(endValue - start); },
				p => target.localRotation = Quaternion.Euler(start + change * p), () => start += change);
			tweener.targetGone = () => target == null;
			return TweenRunner.Add(tweener, duration);
		}

		static Vector3 Shortest(Vector3 v)
		{
			return new Vector3(Mathf.DeltaAngle(0f, v.x), Mathf.DeltaAngle(0f, v.y), Mathf.DeltaAngle(0f, v.z));
		}
	}

	public static class TweenSettingsExtensions
	{
		/// <summary>Loops the tween; -1 loops for ever. Incremental adds the change again each loop.</summary>
		public static Tweener SetLoops(this Tweener t, int loops, LoopType loopType)
		{
			t.loops = loops;
			t.loopType = loopType;
			return t;
		}

		public static Tweener SetEase(this Tweener t, Ease ease) { t.ease = ease; return t; }

		public static Tweener OnComplete(this Tweener t, TweenCallback action) { t.onComplete = action; return t; }
	}

	// Drives every tween from a hidden object kept across scene loads, made on first use.
	class TweenRunner : MonoBehaviour
	{
		static TweenRunner instance;
		readonly List<Tweener> tweens = new List<Tweener>();

		internal static Tweener Add(Tweener tween, float duration)
		{
			if (instance == null)
			{
				GameObject go = new GameObject("[DOTween]");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<TweenRunner>();
			}
			tween.duration = duration;
			instance.tweens.Add(tween);
			return tween;
		}

		void Update()
		{
			float dt = Time.deltaTime;
			// Tweens added during this pass (a chain started from OnComplete) begin next frame.
			for (int i = 0, n = tweens.Count; i < n; i++)
			{
				Tweener t = tweens[i];
				bool alive;
				// As the library's safe mode: a tween whose setter or callback throws is logged and killed.
				try { alive = t.Step(dt); }
				catch (Exception e) { Debug.LogError(e.ToString()); alive = false; }
				if (!alive) tweens[i] = null;
			}
			tweens.RemoveAll(t => t == null);
		}
	}
}
