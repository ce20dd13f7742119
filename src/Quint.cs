/// <summary>
/// Uses the fifth power of the fraction t/d.
/// </summary>
internal class Quint: Ease
{
	public static double EaseIn(double t, double b, double c, double d)
	{
		var __tmp_1 = c;
		var __tmp_2 = (t) / d;
		t = __tmp_2;
		return (__tmp_1) * (__tmp_2) * t * t * t * t + b;
	}
	
	
	public static double EaseOut(double t, double b, double c, double d)
	{
		// At t/d=0.5: c*(1-0.03125) gives 0.96875c.
		var __tmp_1 = c;
		var __tmp_2 = (t) / (d) - 1;
		t = __tmp_2;
		return (__tmp_1) * ((__tmp_2) * t * t * t * t + 1) + b;
	}
	
	
	public static double EaseInOut(double t, double b, double c, double d)
	{
        if((t = (t) / (d / 2)) < 1)
			return c / 2 * t * t * t * t * t + b;
		var __tmp_1 = c / 2;
		var __tmp_2 = (t) - 2;
		t = __tmp_2;
		return (__tmp_1) * ((t) * t * t * t * t + 2) + b;
	}
}
