/// <summary>
/// Cubic easing from b at t = 0 to b + c at t = d: EaseIn cubes t/d, EaseOut cubes t/d - 1, and
/// EaseInOut joins two halves at b + c/2.
/// </summary>
internal class Cubic: Ease
{
	public static double EaseIn(double t, double b, double c, double d)
	{
		t = (t) / (d);
		return c * t * t * t + b;
	}
	
	
	public static double EaseOut(double t, double b, double c, double d)
	{
		t = (t) / (d) - 1;
		return c * (t * t * t + 1) + b;
	}
	
	
	public static double EaseInOut(double t, double b, double c, double d)
	{
        if((t = (t) / (d / 2)) < 1)
			return c / 2 * t * t * t + b;
		t = (t) - 2;
		return (c / 2) * (t * t * t + 2) + b;
	}
}
