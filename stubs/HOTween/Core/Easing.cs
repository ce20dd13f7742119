// Stand-in for HOTween's ease equations: the standard Penner curves, time and result from 0 to 1.
using System;

namespace Holoville.HOTween.Core
{
	internal static class Easing
	{
		internal static float Ease(EaseType type, float t)
		{
			switch (type)
			{
				case EaseType.Linear: return t;
				case EaseType.EaseInCubic: return t * t * t;
				case EaseType.EaseOutCubic: t -= 1; return t * t * t + 1;
				case EaseType.EaseOutQuint: t -= 1; return t * t * t * t * t + 1;
				case EaseType.EaseInOutSine: return -0.5f * ((float)Math.Cos(Math.PI * t) - 1);
				case EaseType.EaseOutCirc: t -= 1; return (float)Math.Sqrt(1 - t * t);
				case EaseType.EaseInOutBack:
					const float s = 1.70158f * 1.525f;
					t *= 2;
					if (t < 1) return 0.5f * (t * t * ((s + 1) * t - s));
					t -= 2;
					return 0.5f * (t * t * ((s + 1) * t + s) + 2);
				// Unlisted types fall back to EaseOutQuad, unlike HOTween's own curve for each.
				default: return -t * (t - 2); // EaseOutQuad
			}
		}
	}
}
