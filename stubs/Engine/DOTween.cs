// Stand-in for the DOTween plug-in (DG.Tweening): the Transform tweens the scripts start, run on scaled time by a
// frame hook. Values move linearly (the ease is kept but not applied).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace DG.Tweening
{
	public delegate void TweenCallback();

	public enum Ease { Linear, InOutQuad, InOutCubic, InOutQuint, InOutCirc, OutCirc, OutCubic, InOutFlash }
	public enum LoopType { Yoyo }
	/// <summary>LocalAxisAdd: the given angles are added to the current ones.</summary>
	public enum RotateMode { LocalAxisAdd }

	/// <summary>A tween of one Vector3 of a transform. It takes its start value at its first update (so settings made
	/// after creation count), then runs `loops` passes of `duration` seconds (Yoyo passes alternate direction),
	/// calls OnComplete once at the very end, and dies silently when its transform is destroyed.</summary>
	public class Tween
	{
		internal Transform target;
		internal Func<Vector3> get;
		internal Action<Vector3> set;
		/// <summary>The value at progress t of a pass, from start to end.</summary>
		internal Func<Vector3, Vector3, float, Vector3> at = Vector3.LerpUnclamped;
		internal Vector3 value, start, end;
		internal float duration, elapsed;
		internal bool relative, alwaysRelative, snapping, begun;
		internal int loops = 1, createdFrame;
		internal LoopType loopType;
		internal Ease ease;
		internal TweenCallback onComplete;

		public Tween SetRelative(bool isRelative = true) { relative = isRelative; return this; }
		public Tween SetLoops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }
		public Tween SetEase(Ease ease) { this.ease = ease; return this; }
		public Tween OnComplete(TweenCallback action) { onComplete = action; return this; }

		internal void Begin()
		{
			begun = true;
			start = get();
			end = relative || alwaysRelative ? start + value : value;
		}

		/// <summary>Advances by dt; true when the tween has ended.</summary>
		internal bool Advance(float dt)
		{
			elapsed += dt;
			int passes = loops < 0 ? int.MaxValue : Math.Max(1, loops);
			if (duration <= 0 || elapsed >= duration * passes - 1e-4f)
			{
				Apply(loopType == LoopType.Yoyo && passes % 2 == 0 ? 0f : 1f);
				return true;
			}
			int pass = (int)(elapsed / duration);
			float t = elapsed / duration - pass;
			Apply(loopType == LoopType.Yoyo && pass % 2 == 1 ? 1f - t : t);
			return false;
		}

		void Apply(float t)
		{
			var v = at(start, end, t);
			if (snapping) v = new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z));
			set(v);
		}
	}

	public class Tweener : Tween { }

	internal static class TweenRunner
	{
		static readonly List<Tween> tweens = new List<Tween>();

		static TweenRunner()
		{
			Engine.frameHooks.Add(Update);
			Engine.resetHooks.Add(tweens.Clear);
		}

		internal static Tweener Add(Transform target, Func<Vector3> get, Action<Vector3> set, Vector3 value, float duration)
		{
			var t = new Tweener { target = target, get = get, set = set, value = value, duration = duration, createdFrame = Time.frameCount };
			tweens.Add(t);
			return t;
		}

		static void Update()
		{
			foreach (var t in tweens.ToArray())
			{
				if (!t.target) { tweens.Remove(t); continue; }
				if (!t.begun)
				{
					t.Begin();
					if (t.createdFrame == Time.frameCount) continue;
				}
				if (!t.Advance(Time.deltaTime)) continue;
				tweens.Remove(t);
				try { t.onComplete?.Invoke(); }
				catch (Exception e) { Engine.ReportException(e); }
			}
		}
	}

	public static class ShortcutExtensions
	{
		public static Tweener DOMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			var t = TweenRunner.Add(target, () => target.position, v => target.position = v, endValue, duration);
			t.snapping = snapping;
			return t;
		}

		public static Tweener DOLocalMove(this Transform target, Vector3 endValue, float duration, bool snapping = false)
		{
			var t = TweenRunner.Add(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
			t.snapping = snapping;
			return t;
		}

		/// <summary>Moves to the end in a straight line plus numJumps vertical arcs of height jumpPower.</summary>
		public static Tweener DOJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
		{
			var t = TweenRunner.Add(target, () => target.position, v => target.position = v, endValue, duration);
			t.at = Jump(jumpPower, numJumps);
			t.snapping = snapping;
			return t;
		}

		public static Tweener DOLocalJump(this Transform target, Vector3 endValue, float jumpPower, int numJumps, float duration, bool snapping = false)
		{
			var t = TweenRunner.Add(target, () => target.localPosition, v => target.localPosition = v, endValue, duration);
			t.at = Jump(jumpPower, numJumps);
			t.snapping = snapping;
			return t;
		}

		static Func<Vector3, Vector3, float, Vector3> Jump(float power, int jumps)
		{
			jumps = Math.Max(1, jumps);
			return (a, b, t) =>
			{
				float f = t * jumps - (float)Math.Floor(t * jumps);
				if (t >= 1f) f = 0f;
				return Vector3.LerpUnclamped(a, b, t) + Vector3.up * (power * 4f * f * (1f - f));
			};
		}

		public static Tweener DOScale(this Transform target, Vector3 endValue, float duration)
		{
			return TweenRunner.Add(target, () => target.localScale, v => target.localScale = v, endValue, duration);
		}

		public static Tweener DOScale(this Transform target, float endValue, float duration)
		{
			return target.DOScale(new Vector3(endValue, endValue, endValue), duration);
		}

		/// <summary>Turns by the given angles (RotateMode.LocalAxisAdd adds them whether or not the tween is relative).</summary>
		public static Tweener DORotate(this Transform target, Vector3 endValue, float duration, RotateMode mode)
		{
			var t = TweenRunner.Add(target, () => target.localEulerAngles, v => target.localEulerAngles = v, endValue, duration);
			t.alwaysRelative = mode == RotateMode.LocalAxisAdd;
			return t;
		}

		/// <summary>Random x/y offsets of up to strength around the start (fading out if asked), back at the start at the end.
		/// vibrato and randomness are not modelled: the offset changes every frame.</summary>
		public static Tweener DOShakePosition(this Transform target, float duration, float strength, int vibrato, float randomness, bool snapping, bool fadeOut)
		{
			var t = TweenRunner.Add(target, () => target.localPosition, v => target.localPosition = v, Vector3.zero, duration);
			t.alwaysRelative = true;
			t.snapping = snapping;
			t.at = (a, b, p) =>
			{
				if (p <= 0f || p >= 1f) return a;
				float s = fadeOut ? strength * (1f - p) : strength;
				return a + new Vector3(UnityEngine.Random.Range(-s, s), UnityEngine.Random.Range(-s, s), 0);
			};
			return t;
		}

		/// <summary>Swings the scale by punch, vibrato times, fading to the start scale at the end (elasticity not modelled).</summary>
		public static Tweener DOPunchScale(this Transform target, Vector3 punch, float duration, int vibrato, float elasticity)
		{
			var t = TweenRunner.Add(target, () => target.localScale, v => target.localScale = v, Vector3.zero, duration);
			t.alwaysRelative = true;
			int swings = Math.Max(1, vibrato);
			t.at = (a, b, p) => p >= 1f ? a : a + punch * ((float)Math.Sin(Math.PI * swings * p) * (1f - p));
			return t;
		}
	}
}
