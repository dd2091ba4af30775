// Stand-in for HOTween, a small working replacement with the calls that SoulEffect makes: To moves
// the named Vector3 property of the target along a smooth curve through the path's points over
// the duration, then calls OnComplete's callback. A HOTween behaviour on the target's object
// drives it each frame.
using System;
using UnityEngine;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

namespace Holoville.HOTween.Core {

	public delegate void TweenCallback();
}

namespace Holoville.HOTween.Plugins {

	public class PlugVector3Path {
		internal Vector3[] path;

		// The ease is linear and the path curved, the only ones the game asks for; the flag is
		// taken and not used, since SoulEffect's points are already where the path runs.
		public PlugVector3Path(Vector3[] path, EaseType easeType, bool flag, PathType pathType) {
			this.path = path;
		}

		// The point at t from 0 to 1 on a Catmull-Rom curve through every point of the path.
		internal Vector3 At(float t) {
			int last = path.Length - 1;
			int i = Math.Min((int)(t * last), last - 1);
			float u = t * last - i;
			Vector3 p0 = path[Math.Max(i - 1, 0)];
			Vector3 p1 = path[i];
			Vector3 p2 = path[i + 1];
			Vector3 p3 = path[Math.Min(i + 2, last)];
			return new Vector3(Curve(p0.x, p1.x, p2.x, p3.x, u), Curve(p0.y, p1.y, p2.y, p3.y, u), Curve(p0.z, p1.z, p2.z, p3.z, u));
		}

		static float Curve(float p0, float p1, float p2, float p3, float u) {
			return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * u * u + (3f * p1 - p0 - 3f * p2 + p3) * u * u * u);
		}
	}
}

namespace Holoville.HOTween {

	public enum EaseType {
		Linear
	}

	public enum PathType {
		Curved
	}

	public class TweenParms {
		internal string property;
		internal PlugVector3Path plugin;
		internal TweenCallback onComplete;

		public TweenParms Prop(string property, PlugVector3Path plugin) {
			this.property = property;
			this.plugin = plugin;
			return this;
		}

		public TweenParms OnComplete(TweenCallback callback) {
			onComplete = callback;
			return this;
		}
	}

	public class HOTween : MonoBehaviour {
		Component target;
		float duration;
		float elapsed;
		TweenParms parms;

		public static void To(Component target, float duration, TweenParms parms) {
			HOTween tween = target.gameObject.AddComponent<HOTween>();
			tween.target = target;
			tween.duration = duration;
			tween.parms = parms;
		}

		void Update() {
			if (parms == null) {
				return;
			}
			elapsed += Time.deltaTime;
			float t = Math.Min(elapsed / duration, 1f);
			target.GetType().GetProperty(parms.property).SetValue(target, parms.plugin.At(t));
			if (t >= 1f) {
				TweenCallback onComplete = parms.onComplete;
				parms = null;
				if (onComplete != null) {
					onComplete();
				}
			}
		}
	}
}
