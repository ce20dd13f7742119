/*
 * Circular easing: normalized time follows a quarter circle, sqrt(1 - t²), from b to b + c.
 */
using System;

internal class Circ: Ease
{
	public static double EaseIn(double t, double b, double c, double d)
	{
		t = (t) / (d);
		return (-c) * (System.Math.Sqrt(1 - t * t) - 1) + b;
	}
	
	
	public static double EaseOut(double t, double b, double c, double d)
	{
		t = (t) / (d) - 1;
		return c * System.Math.Sqrt(1 - t * t) + b;
	}
	
	
	public static double EaseInOut(double t, double b, double c, double d)
	{
        // t becomes 0..2; the second half shifts t to -1..0 so the curve climbs back to b + c.
        if((t = (t) / (d / 2)) < 1)
			return -c / 2 * (System.Math.Sqrt(1- t*t) - 1) + b;
		t = (t) - 2;
		return (c / 2) * (System.Math.Sqrt(1 - t * t) + 1) + b;
	}
}
