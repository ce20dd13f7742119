/// <summary>
/// Quadratic easing in float from b at t = 0 to b + c at t = d. EaseInOut joins two parabolas that
/// meet at b + c/2 when t = d/2.
/// </summary>
internal class Quad: Ease
{
	public static float EaseIn(float t, float b, float c, float d)
	{
		t = (t) / (d);
		return c * t * t + b;
	}
	
	
	public static float EaseOut(float t, float b, float c, float d)
	{
		t = (t) / (d);
		return (-c) * t * ((t) - 2) + b;
	}
	
	
	public static float EaseInOut(float t, float b, float c, float d)
	{
        if((t = (t) / (d / 2)) < 1)
			return c / 2 * t * t + b;
		t = (t) - 1;
		return (-c / 2) * (t * ((t) - 2) - 1) + b;
	}
}
