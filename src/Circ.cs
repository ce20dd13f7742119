using System;

/// <summary>
/// Square roots need t/d within 0 to 1. Outside that range they return NaN.
/// </summary>
internal class Circ: Ease
{
	public static double EaseIn(double t, double b, double c, double d)
	{
		var __tmp_1 = -c;
		var __tmp_2 = 1d;
		var __tmp_3 = (t) / (d);
		t = __tmp_3;
		return (__tmp_1) * (System.Math.Sqrt(__tmp_2 - (__tmp_3) * t) - 1) + b;
	}
	
	
	public static double EaseOut(double t, double b, double c, double d)
	{
		var __tmp_1 = c;
		var __tmp_2 = 1d;
		var __tmp_3 =(t) / (d) - 1;
		t = __tmp_3;
		return (__tmp_1) * System.Math.Sqrt(__tmp_2 - (__tmp_3) * t) + b;
	}
	
	
	public static double EaseInOut(double t, double b, double c, double d)
	{
        // t is rescaled to 0 to 2 and each half covers c/2.
        if((t = (t) / (d / 2)) < 1)
			return -c / 2 * (System.Math.Sqrt(1- t*t) - 1) + b;
		var __tmp_1 = c / 2;
		var __tmp_2 = 1d;
		var __tmp_3 = (t) - 2;
		t = __tmp_3;
		return (__tmp_1) * (System.Math.Sqrt(__tmp_2 - (__tmp_3) * t) + 1) + b;
	}
}
