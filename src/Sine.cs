/*
 * Sine easing from b to b + c: EaseIn uses 1 - cos and EaseOut uses sin over a quarter turn of
 * t/d; EaseInOut uses (1 - cos)/2 over a half turn.
 */
using System;

internal class Sine: Ease
{
	public static double EaseIn(double t, double b, double c, double d)
	{
		return -(c) * System.Math.Cos((t) / (d) * (HALF_PI)) + (c) + (b);
	}
	
	
	public static double EaseOut(double t, double b, double c, double d)
	{
		return (c) * System.Math.Sin((t) / (d) * (HALF_PI)) + (b);
	}
	
	
	public static double EaseInOut(double t, double b, double c, double d)
	{
		return (-(c) / 2) * (System.Math.Cos(Math.PI * (t) / (d)) - 1) + (b);
	}
}
