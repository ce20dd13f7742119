/// <summary>
/// Linear interpolation: all four methods return c·t/d + b, so the In and Out variants give the
/// same result; for example, t = d/2 gives b + c/2.
/// </summary>
internal class Linear: Ease
{
	public static double EaseNone(double t, double b, double c, double d)
	{
		return (c) * (t) / (d) + (b);
	}
	
	
	public static double EaseIn(double t, double b, double c, double d)
	{
		return (c) * (t) / (d) + (b);
	}
	
	
	public static double EaseOut(double t, double b, double c, double d)
	{
		return (c) * (t) / (d) + (b);
	}
	
	
	public static double EaseInOut(double t, double b, double c, double d)
	{
		return (c) * (t) / (d) + (b);
	}
}
