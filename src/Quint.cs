/// <summary>
/// Quintic easing from b to b + c: the fifth power of t/d for EaseIn, (t/d - 1)^5 + 1 for EaseOut,
/// and two half-range quintics meeting at b + c/2 for EaseInOut.
/// </summary>
internal class Quint: Ease
{
	public static double EaseIn(double t, double b, double c, double d)
	{
		t = (t) / d;
		return c * t * t * t * t * t + b;
	}
	
	
	public static double EaseOut(double t, double b, double c, double d)
	{
		t = (t) / (d) - 1;
		return c * (t * t * t * t * t + 1) + b;
	}
	
	
	public static double EaseInOut(double t, double b, double c, double d)
	{
        if((t = (t) / (d / 2)) < 1)
			return c / 2 * t * t * t * t * t + b;
		t = (t) - 2;
		return (c / 2) * ((t) * t * t * t * t + 2) + b;
	}
}
