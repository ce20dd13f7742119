/// <summary>
/// Uses the third power of the fraction t/d.
/// </summary>
internal class Cubic: Ease
{
	public static double EaseIn(double t, double b, double c, double d)
	{
		var __tmp_1 = c;
		var __tmp_2 = (t) / (d);
		t = __tmp_2;
		return (__tmp_1) * (__tmp_2) * t * t + b;
	}
	
	
	public static double EaseOut(double t, double b, double c, double d)
	{
		var __tmp_1 = c;
		var __tmp_2 = (t) / (d) - 1;
		t = __tmp_2;
		return (__tmp_1) * ((__tmp_2) * t * t + 1) + b;
	}
	
	
	public static double EaseInOut(double t, double b, double c, double d)
	{
        // At the midpoint, t=1 takes the second branch: c/2*(-1+2) gives c/2.
        if((t = (t) / (d / 2)) < 1)
			return c / 2 * t * t * t + b;
		var __tmp_1 = c / 2;
		var __tmp_2 = (t) - 2;
		t = __tmp_2;
		return (__tmp_1) * ((__tmp_2) * t * t + 2) + b;
	}
}
