// Stand-in for DOTween (DG.Tweening): a small working replacement. Tweens advance every frame
// from a component made on first use and kept across scenes, with the eases, delays, loops,
// callbacks and sequences the scripts use.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening {
	public enum Ease { Linear, OutQuad, OutBack, OutElastic, InElastic }

	public delegate void TweenCallback();

	public class Tween {
		internal float duration, delay, waited, overshoot = 1.70158f, period;
		internal Ease ease = Ease.OutQuad;
		internal int loops = 1;
		internal TweenCallback onComplete;
		internal bool killed, begun;
		internal UnityEngine.Object target;
		internal Func<Vector3> getter;
		internal Action<Vector3> setter;
		internal Vector3 from, to;
		internal bool shortestAngles;

		public void Kill() { killed = true; }

		internal bool Dead() { return killed || ((object)target != null && target.destroyed); }

		/// <summary>A tween takes its start value once, when it first plays.</summary>
		internal void BeginOnce() {
			if (!begun) {
				begun = true;
				Begin();
			}
		}

		internal virtual void Begin() {
			from = getter();
			if (shortestAngles) to = from + new Vector3(Wrap(to.x - from.x), Wrap(to.y - from.y), Wrap(to.z - from.z));
		}

		private static float Wrap(float degrees) {
			degrees %= 360;
			return degrees > 180 ? degrees - 360 : degrees < -180 ? degrees + 360 : degrees;
		}

		/// <summary>Sets the target as it stands at this time into the tween, delay excluded.</summary>
		internal virtual void Apply(float position) {
			var e = Eased(duration <= 0 ? 1 : position / duration);
			setter(from + (to - from) * e);
		}

		/// <summary>Moves on by dt; true once every loop has played.</summary>
		internal bool Advance(float dt) {
			float before = waited - delay;
			waited += dt;
			float played = waited - delay;
			if (played < 0) return false;
			BeginOnce();
			if (loops >= 0 && played >= duration * Math.Max(loops, 1)) {
				Apply(duration);
				return true;
			}
			if (duration > 0 && before > 0 && (int)(played / duration) > (int)(before / duration)) Apply(duration);
			Apply(duration > 0 ? played % duration : 0);
			return false;
		}

		internal float Eased(float t) {
			switch (ease) {
				case Ease.Linear: return t;
				case Ease.OutBack: return (t - 1) * (t - 1) * ((overshoot + 1) * (t - 1) + overshoot) + 1;
				case Ease.OutElastic: return OutElastic(t);
				case Ease.InElastic: return 1 - OutElastic(1 - t);
				default: return t * (2 - t);
			}
		}

		private float OutElastic(float t) {
			if (t <= 0 || t >= 1) return t <= 0 ? 0 : 1;
			float p = period > 0 ? period : 0.3f, a = overshoot, s;
			if (a < 1) {
				a = 1;
				s = p / 4;
			} else {
				s = p / (2 * (float)Math.PI) * (float)Math.Asin(1 / a);
			}
			return a * (float)Math.Pow(2, -10 * t) * (float)Math.Sin((t - s) * 2 * Math.PI / p) + 1;
		}
	}

	public class Tweener : Tween { }

	/// <summary>Its tweens play one after another, once per loop of the sequence.</summary>
	public class Sequence : Tween {
		private readonly List<KeyValuePair<float, Tween>> items = new List<KeyValuePair<float, Tween>>();

		public Sequence Append(Tween tween) {
			DOTween.tweens.Remove(tween);
			items.Add(new KeyValuePair<float, Tween>(duration, tween));
			duration += tween.delay + tween.duration;
			return this;
		}

		public Sequence AppendInterval(float interval) {
			duration += interval;
			return this;
		}

		internal override void Begin() { }

		internal override void Apply(float position) {
			float at = Eased(duration <= 0 ? 1 : position / duration) * duration;
			foreach (var item in items) {
				var tween = item.Value;
				float local = at - item.Key - tween.delay;
				if (local < 0 || tween.Dead()) continue;
				tween.BeginOnce();
				tween.Apply(Math.Min(local, tween.duration));
			}
		}
	}

	public static class DOTween {
		internal static readonly List<Tween> tweens = new List<Tween>();
		private static Runner runner;

		public static Sequence Sequence() { return Add(new Sequence()); }

		internal static T Add<T>(T tween) where T : Tween {
			if (runner == null) {
				var holder = new GameObject("[DOTween]");
				runner = holder.AddComponent<Runner>();
				UnityEngine.Object.DontDestroyOnLoad(holder);
			}
			tweens.Add(tween);
			return tween;
		}

		internal static void Update(float dt) {
			foreach (var tween in tweens.ToList()) {
				if (tween.Dead()) {
					tweens.Remove(tween);
				} else if (tween.Advance(dt)) {
					tweens.Remove(tween);
					if (tween.onComplete != null) tween.onComplete();
				}
			}
		}

		private class Runner : MonoBehaviour {
			private void Update() { DOTween.Update(Time.deltaTime); }
		}
	}

	public static class TweenSettingsExtensions {
		public static T SetEase<T>(this T tween, Ease ease) where T : Tween {
			tween.ease = ease;
			return tween;
		}
		public static T SetEase<T>(this T tween, Ease ease, float overshootOrAmplitude, float period) where T : Tween {
			tween.overshoot = overshootOrAmplitude;
			tween.period = period;
			return tween.SetEase(ease);
		}
		public static T SetDelay<T>(this T tween, float delay) where T : Tween {
			tween.delay = delay;
			return tween;
		}
		/// <summary>-1 loops for ever.</summary>
		public static T SetLoops<T>(this T tween, int loops) where T : Tween {
			tween.loops = loops;
			return tween;
		}
		public static T OnComplete<T>(this T tween, TweenCallback action) where T : Tween {
			tween.onComplete = action;
			return tween;
		}
	}

	public static class ShortcutExtensions {
		private static Tweener To(UnityEngine.Object target, Func<Vector3> getter, Action<Vector3> setter, Vector3 to, float duration, bool angles = false) {
			return DOTween.Add(new Tweener { target = target, getter = getter, setter = setter, to = to, duration = duration, shortestAngles = angles });
		}

		public static Tweener DOScale(this Transform t, Vector3 to, float duration) {
			return To(t, () => t.localScale, v => t.localScale = v, to, duration);
		}
		public static Tweener DOLocalMove(this Transform t, Vector3 to, float duration) {
			return To(t, () => t.localPosition, v => t.localPosition = v, to, duration);
		}
		public static Tweener DOLocalMoveX(this Transform t, float to, float duration) {
			return To(t, () => new Vector3(t.localPosition.x, 0), v => t.localPosition = new Vector3(v.x, t.localPosition.y, t.localPosition.z), new Vector3(to, 0), duration);
		}
		public static Tweener DORotate(this Transform t, Vector3 to, float duration) {
			return To(t, () => t.eulerAngles, v => t.eulerAngles = v, to, duration, true);
		}
		public static Tweener DOLocalRotate(this Transform t, Vector3 to, float duration) {
			return To(t, () => t.localEulerAngles, v => t.localEulerAngles = v, to, duration, true);
		}
		public static Tweener DOFade(this Image image, float to, float duration) {
			return To(image, () => new Vector3(image.color.a, 0), v => image.color = new Color(image.color.r, image.color.g, image.color.b, v.x), new Vector3(to, 0), duration);
		}
	}
}
