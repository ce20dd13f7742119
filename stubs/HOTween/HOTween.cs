// Stand-in for HOTween's HOTween: creates tweens, and as the hidden "HOTween" object advances every running one each frame.
using System.Collections.Generic;
using UnityEngine;

namespace Holoville.HOTween
{
	public class HOTween : MonoBehaviour
	{
		static HOTween instance;
		readonly List<ABSTweenComponent> tweens = new List<ABSTweenComponent>();

		public static Tweener To(object target, float duration, TweenParms parms)
		{
			var tweener = new Tweener(target, duration, parms);
			Register(tweener);
			return tweener;
		}

		public static Tweener To(object target, float duration, string propName, object endValue)
		{
			return To(target, duration, new TweenParms().Prop(propName, endValue));
		}

		public static Tweener To(object target, float duration, string propName, object endValue, bool isRelative, EaseType easeType, float delay)
		{
			return To(target, duration, new TweenParms().Prop(propName, endValue, isRelative).Ease(easeType).Delay(delay));
		}

		// The object is made on first use, and again after the old one was destroyed (its tweens go with it).
		internal static void Register(ABSTweenComponent tween)
		{
			if (instance == null)
			{
				var go = new GameObject("HOTween");
				DontDestroyOnLoad(go);
				instance = go.AddComponent<HOTween>();
			}
			if (!instance.tweens.Contains(tween))
				instance.tweens.Add(tween);
		}

		internal static void Unregister(ABSTweenComponent tween)
		{
			if (instance != null)
				instance.tweens.Remove(tween);
		}

		void Update()
		{
			foreach (var tween in tweens.ToArray())
			{
				if (tween.killed)
					continue;
				if (tween.TargetGone)
				{
					tween.Kill();
					continue;
				}
				tween.Update(Time.deltaTime);
				if (tween.isComplete && tween.autoKillOnComplete)
					tween.Kill();
			}
		}
	}
}
