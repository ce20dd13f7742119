/// <summary>
/// Back easing: maps time t in 0..d to a value from b to b + c that dips below b (EaseIn),
/// overshoots b + c (EaseOut), or does both (EaseInOut). s sets the size of the overshoot; it is
/// 1.70158 unless the caller passes it in.
/// </summary>
internal class Back: Ease
{		
	public static double EaseIn(double t, double b, double c, double d)
	{
		var s = 1.70158;
		t = (t) / (d);
		return c * t * t* ((s + 1) * t - s) + b;
	}
	
	
	public  static double EaseOut(double t, double b, double c, double d)
	{
		var s = 1.70158;
		t = (t) / (d) - 1;
		return c * (t * t * ((s + 1) * t + s) + 1) + b;
	}
	
	
	public static double EaseInOut(double t, double b, double c, double d)
	{
		var s = 1.70158;

		// t is rescaled to 0..2. Whichever half runs multiplies s by 1.525 for a stronger pull,
		// and the second half shifts t by -2 so that at t = 0 it gives c/2·2 + b = b + c.
		if((t = (t) / (d / 2)) < 1)
			return c / 2 * (t*t*((((s *= (1.525))) + 1) * t - s)) + b;
		return c / 2 * (((t = (t) - 2) * t * ((((s *= (1.525))) + 1) * t + s) + 2)) + b;
	}
	
	public static double EaseIn(double t, double b, double c, double d, double s)
	{
		return (c) * (t /= (d)) * t * ((s + 1) * t - s) + b;
	}
	
	
	public static double EaseOut(double t, double b, double c, double d, double s)
	{
		return (c) * ((t = (t) / (d) - 1) * t * ((s + 1) * t + s) + 1) + b;
	}
	
	
	public static double EaseInOut(double t, double b, double c, double d, double s)
	{
		if((t = (t) / (d / 2)) < 1)
			return c / 2 * (t * t * ((((s *= (1.525))) + 1) * t - s)) + b;
		return c / 2* ((t = (t) - 2) * t * ((((s *= (1.525))) + 1) * t + s) + 2) + b;
	}
}
