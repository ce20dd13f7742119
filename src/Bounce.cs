/// <summary>
/// Bounce easing: EaseOut chains four parabolas that each touch b + c and dip back to 0.75, 0.9375
/// and 0.984375 of c. EaseIn mirrors EaseOut in time, and EaseInOut plays each one over half the
/// range.
/// </summary>
internal class Bounce: Ease
{		
	public static double EaseOut(double t, double b, double c, double d)
	{
		// 7.5625 is 2.75², so the first arc reaches c exactly at t/d = 1/2.75.
		if ((t = (t) / d) < (1 / 2.75))
		{
			return (c) * (7.5625f * t * t) + b;
		}
		else if (t < (2 / 2.75))
		{
			return (c) * ((7.5625f * (t = ((t) - (1.5 / 2.75))) * t + 0.75f)) + b;
		}
		else if (t < (2.5 / 2.75))
		{
			return (c) * ((7.5625f * (t = ((t) - (2.25 / 2.75))) * t + 0.9375f)) + b;
		}
		else
		{
			return (c) * ((7.5625f * (t = ((t) - (2.625 / 2.75))) * t + 0.984375f)) + b;
		}
	}
	
	
	public static double EaseIn(double t, double b, double c, double d)
	{
		return c - EaseOut(d - t, 0, c, d) + b;
	}
	
	
	public static double EaseInOut(double t, double b, double c, double d)
	{
		if (t < d / 2f)
			return EaseIn(t * 2, 0, c, d) * 0.5f + b;
		return EaseOut(t * 2 - d, 0, c, d) * .5f + c * .5f + b;
	}
}
