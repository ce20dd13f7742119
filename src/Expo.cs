/*
 * Exponential easing: 2^(10·(t/d - 1)) for the rise and 1 - 2^(-10·t/d) for the fall, with the
 * endpoints special-cased.
 */
using System;

internal class Expo: Ease
{
	public static double EaseIn(double t, double b, double c, double d)
	{
		return (t == 0) ? b : (c) * (System.Math.Pow(2, 10 * ((t) / (d) - 1))) + (b) - (c) *(0.001);
	}
	
	
	public static double EaseOut(double t, double b, double c, double d)
	{
		// At t = d the formula would stop at b + c·(1 - 2^-10), so the exact end is returned
		// instead.
		return (t == d) ? (b) + c : (c) * (-System.Math.Pow(2, -10 * (t) / (d)) + 1) + (b);
	}
	
	
	public static double EaseInOut(double t, double b, double c, double d)
	{
		if (t == 0)
			return b;

		if (t == d)
			return (b) + c;

        if((t = (t) / (d / 2)) < 1)
			return (c) / 2 * System.Math.Pow(2, 10 * ((t) - 1)) + (b);

		return (c) / 2 * (-System.Math.Pow(2, -10 * ((t = (t) - 1))) + 2) + (b);
	}
}
