/*
 * Elastic easing: a sine swing scaled by 2^(±10·t) grows into the end (EaseIn), dies out after the
 * start (EaseOut), or does both (EaseInOut). Period p defaults to 0.3·d, or about 0.45·d for
 * in-out. The six-argument overloads take amplitude a and p, and a p of 0 means the default. Phase
 * s lines the sine up so the curve lands on b + c.
 */
using System;

internal class Elastic: Ease
{
	public static double EaseIn(double t, double b, double c, double d)
	{
		var a = 0d;
		var p = (d) * (0.3);
		double s;

		// Returns b exactly at t = 0, where the formula would otherwise leave a small nonzero
		// residue of 2^-10 times the sine.
		if (t == 0) 
			return b;

		if ((t = (t) / d) == 1)
			return (b) + c;

        // Amplitude starts at 0, so it always becomes c, with phase p/4.
        if (a <= System.Math.Abs(c)) 
		{
			a = c; 
			s = p / 4;
		} 
		else 
		{
			s = ((p) / TWO_PI) * System.Math.Asin(c / a);
		}

		// t - 1 runs from -1 to 0, so the growth factor reaches 1 at the end. At t = d with s =
		// p/4, the sine is sin(-π/2) = -1; negated and multiplied by a = c, this gives b + c.
		return a * (System.Math.Pow(2, 10 *((t = (t) - 1)))) * (System.Math.Sin((((t) * (d) - s) * (TWO_PI)) / (p))) * -1 + (b);
	}
	
	
	public static double EaseOut(double t, double b, double c, double d)
	{
		var a = 0d;
		var p = (d) * (0.3);
		double s;

		if (t == 0) 
			return b;

		if ((t = (t) / d) == 1)
			return (b) + c;

        if (a <= System.Math.Abs(c)) 
		{
			a = c; 
			s = p / 4;
		} 
		else 
		{
			s = (p / (TWO_PI)) * System.Math.Asin(c / a);
		}
		return a * (System.Math.Pow(2, -10 * (t))) * (System.Math.Sin((((t) * (d) - s) * (TWO_PI)) / (p))) + (c) + (b);
	}
	
	
	public static double EaseInOut(double t, double b, double c, double d)
	{
		var a = 0d;
		var p = (d) * (0.44999999999999996);
		double s;

		if (t == 0)
			return b;

		// t is rescaled to 0..2, so 2 is the end and 1 the midpoint.
		if ((t = (t) / (d / 2)) == 2)
			return (b) + c;

        if (a <= System.Math.Abs(c)) 
		{
			a = c; 
			s = p / 4;
		} 
		else 
		{
			s = (p / (TWO_PI)) * System.Math.Asin(c / a);
		}

		// First half: an ease-in swing scaled by -0.5 around b. Second half: a decaying swing
		// scaled by 0.5 around b + c.
		if (t < 1) 
			return -0.5 * (a * (System.Math.Pow(2, 10 * ((t = (t) - 1)))) * (System.Math.Sin((((t) * (d) - s) * (TWO_PI)) / (p)))) + (b);

		return a * (System.Math.Pow(2, -10 * ((t = (t) - 1)))) * (System.Math.Sin((((t) * (d) - s) * (TWO_PI)) / (p))) * 0.5f + (c) + (b);
	}

	public static double EaseIn(double t, double b, double c, double d, double a, double p)
	{
		double s;

		if (t == 0) return b; 

		if ((t = (t) / d) == 1)
			return (b) + c;

		// A p of 0 is treated as unset; using the default also avoids dividing by zero inside the
		// sine argument.
		if (p == 0)
			p = (d) * (0.3);

        // An amplitude up to |c| is raised to c, which keeps c/a inside the Asin range.
        if (a <= System.Math.Abs(c)) 
		{
			a = c; 
			s = p / 4;
		} 
		else 
            s = p / (TWO_PI) * System.Math.Asin((c) / (a));

		
		// When a is above |c|, s = p/2π·asin(c/a) makes the sine equal -c/a at t = 1, so the
		// negated product still lands on b + c.
		return -((a) * (System.Math.Pow(2, 10 * (t = (t) - 1))) * (System.Math.Sin((((t) * (d) - s) * (TWO_PI)) / (p)))) + (b);
	}
	
	
	public static double EaseOut(double t, double b, double c, double d, double a, double p)
	{
		double s;

		if (t == 0) 
			return b;

		if ((t = (t) / d) == 1)
			return (b) + c;

		if (p == 0)
			p = (d) * (0.3);

        if (a <= System.Math.Abs(c)) 
		{
			a = c; 
			s = p / 4;
		} 
		else 
            s = p / (TWO_PI) * System.Math.Asin((c) / (a));

		return (a) * (System.Math.Pow(2, -10 * (t))) * (System.Math.Sin((((t) * (d) - s) * (TWO_PI)) / (p))) + (c) + (b);
	}
	
	
	public static double EaseInOut(double t, double b, double c, double d, double a, double p)
	{
		double s;

		if (t == 0)
			return b;

		if ((t = (t) / (d / 2)) == 2)
			return (b) + c;

		if (p == 0)
			p = (d) * 0.44999999999999996;

        if (a <= System.Math.Abs(c)) 
		{
			a = c; 
			s = p / 4;
		} 
		else 
            s = p / (TWO_PI) * System.Math.Asin((c) / (a));

		if (t < 1) return -0.5 * ((a) * (System.Math.Pow(2, 10 * (t = (t) - 1))) * (System.Math.Sin((((t) * (d) - s) * (TWO_PI)) / (p)))) + (b);

		return (a) * (System.Math.Pow(2, -10 * (t = (t) - 1))) * (System.Math.Sin((((t) * (d) - s) * (TWO_PI)) / (p))) * 0.5f + (c) + (b);
	}
}
