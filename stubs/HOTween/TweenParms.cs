// Stand-in for HOTween's TweenParms: what a tween moves and how (ease, delay, loops, completion callback).
using System.Collections.Generic;
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
	public class TweenParms
	{
		internal struct PropSpec { internal string name; internal object value; internal bool relative; }

		internal readonly List<PropSpec> props = new List<PropSpec>();
		internal EaseType ease = EaseType.EaseOutQuad;
		internal float delay;
		internal int loops = 1;
		internal LoopType loopType;
		internal TweenDelegate.TweenCallback onComplete;
		internal TweenDelegate.TweenCallbackWParms onCompleteWParms;
		internal object[] onCompleteParms;

		// A public field or property of the target and its end value (a change from the start value when relative).
		public TweenParms Prop(string propName, object endValue, bool isRelative = false)
		{
			props.Add(new PropSpec { name = propName, value = endValue, relative = isRelative });
			return this;
		}

		public TweenParms Ease(EaseType easeType)
		{
			ease = easeType;
			return this;
		}

		public TweenParms Delay(float delay)
		{
			this.delay = delay;
			return this;
		}

		// loops -1 loops for ever.
		public TweenParms Loops(int loops, LoopType loopType = LoopType.Restart)
		{
			this.loops = loops;
			this.loopType = loopType;
			return this;
		}

		public TweenParms OnComplete(TweenDelegate.TweenCallback function)
		{
			onComplete = function;
			return this;
		}

		public TweenParms OnComplete(TweenDelegate.TweenCallbackWParms function, params object[] funcParms)
		{
			onCompleteWParms = function;
			onCompleteParms = funcParms;
			return this;
		}
	}
}
