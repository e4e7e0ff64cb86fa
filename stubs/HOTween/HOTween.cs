// Stand-in for HOTween: not the real library. Tweens move a Vector3 property ("position", or
// "localRotation" as Euler angles) from its value to the end value, or by it, with delay and loops.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace Holoville.HOTween.Core {
	public class TweenDelegate {
		public delegate void TweenCallback();
	}
}

namespace Holoville.HOTween {
	using Holoville.HOTween.Core;

	public enum LoopType { Restart, Yoyo, YoyoInverse }

	public enum EaseType { Linear }

	public class TweenParms {
		internal string property;
		internal Vector3 value;
		internal bool relative;
		internal int loops = 1;
		internal LoopType loopType;
		internal float delay;
		internal TweenDelegate.TweenCallback onComplete;

		public TweenParms Prop(string propertyName, object endValue, bool isRelative = false) {
			property = propertyName;
			// Only Vector3 end values work in this stub, and any other type throws on this cast,
			// whereas HOTween tweens many property types.
			value = (Vector3)endValue;
			relative = isRelative;
			return this;
		}
		public TweenParms Loops(int loops, LoopType loopType) { this.loops = loops; this.loopType = loopType; return this; }
		/// <summary>
		/// The ease type is ignored, so every tween here moves linearly, unlike HOTween, which
		/// shapes the motion by the ease it is given.
		/// </summary>
		public TweenParms Ease(EaseType easeType) { return this; }
		public TweenParms Delay(float delay) { this.delay = delay; return this; }
		public TweenParms OnComplete(TweenDelegate.TweenCallback function) { onComplete = function; return this; }
	}

	public class Tweener {
		internal object target;
		internal float duration, elapsed;
		internal TweenParms parms;
		PropertyInfo property;
		bool started;
		Vector3 from, to;

		/// <summary>Advances one frame; true once the tween is over.</summary>
		internal bool Step() {
			UnityEngine.Object o = target as UnityEngine.Object;
			if ((object)o != null && o == null) return true;
			elapsed += Time.deltaTime;
			float e = elapsed - parms.delay;
			if (e < -1e-4f) return false;
			if (!started) {
				started = true;
				property = target.GetType().GetProperty(parms.property);
				object v = property.GetValue(target);
				from = v is Quaternion ? ((Quaternion)v).eulerAngles : (Vector3)v;
				to = parms.relative ? from + parms.value : parms.value;
			}
			bool done = parms.loops >= 0 && e >= duration * parms.loops - 1e-4f;
			float n = duration > 0 ? e / duration : parms.loops;
			int loop = done ? parms.loops - 1 : (int)Math.Floor(n);
			float f = done ? 1 : n - loop;
			if (parms.loopType != LoopType.Restart && loop % 2 == 1) f = 1 - f;
			Vector3 now = Vector3.Lerp(from, to, f);
			property.SetValue(target, property.PropertyType == typeof(Quaternion) ? (object)Quaternion.Euler(now) : now);
			if (done && parms.onComplete != null) parms.onComplete();
			return done;
		}
	}

	public static class HOTween {
		internal static List<Tweener> tweens = new List<Tweener>();

		public static Tweener To(object target, float duration, TweenParms parms) {
			Tweener t = new Tweener { target = target, duration = duration, parms = parms };
			tweens.Add(t);
			return t;
		}

		public static int Kill(object target) { return tweens.RemoveAll(t => ReferenceEquals(t.target, target)); }

		internal static void Step() {
			foreach (Tweener t in tweens.ToArray()) {
				if (tweens.Contains(t) && t.Step()) tweens.Remove(t);
			}
		}
	}
}
