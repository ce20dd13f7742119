// Stand-in for HOTween's Tweener: moves named fields and properties of one target over time with an ease.
using System.Collections.Generic;
using Holoville.HOTween.Core;
using Holoville.HOTween.Plugins;

namespace Holoville.HOTween
{
	public class Tweener : ABSTweenComponent
	{
		readonly object target;
		readonly EaseType ease;
		readonly List<PlugProperty> plugs = new List<PlugProperty>();
		bool started;

		internal Tweener(object target, float duration, TweenParms parms) : base(parms.delay, parms.loops, parms.loopType)
		{
			this.target = target;
			this.duration = duration;
			ease = parms.ease;
			onComplete = parms.onComplete;
			onCompleteWParms = parms.onCompleteWParms;
			onCompleteParms = parms.onCompleteParms;
			foreach (var p in parms.props)
				plugs.Add(new PlugProperty(p.name, p.value, p.relative));
		}

		internal override bool TargetGone { get { return target == null || target is UnityEngine.Object && (UnityEngine.Object)target == null; } }

		internal override void Seek(float t, int loop)
		{
			if (TargetGone)
				return;
			if (!started)
			{
				// Start values are read when the tween first runs, after its delay.
				started = true;
				plugs.RemoveAll(p => !p.Startup(target));
			}
			float f = duration > 0 ? Easing.Ease(ease, t / duration) : 1;
			int whole = loopType == LoopType.Incremental ? loop : 0;
			foreach (var p in plugs)
				p.Apply(target, f, whole);
		}

		internal override void RewindValues()
		{
			if (started)
				Seek(0, 0);
		}
	}
}
