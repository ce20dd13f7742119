/// <summary>
/// This curve works in float, unlike the double-based ones.
/// </summary>
internal class Quad: Ease
{
	public static float EaseIn(float t, float b, float c, float d)
	{
		var __tmp_1 = c;
		var __tmp_2 = (t) / (d);
		t = __tmp_2;
		return (__tmp_1) * (__tmp_2) * t + b;
	}
	
	
	public static float EaseOut(float t, float b, float c, float d)
	{
		// c*(2x-x²) with x=t/d. At x=0.5 this is 0.75c.
		var __tmp_1 = -c;
		var __tmp_2 = (t) / (d);
		t = __tmp_2;
		return (__tmp_1) * (__tmp_2) * ((t) - 2) + b;
	}
	
	
	public static float EaseInOut(float t, float b, float c, float d)
	{
        if((t = (t) / (d / 2)) < 1)
			return c / 2 * t * t + b;
		var __tmp_1 = -c / 2;
		var __tmp_2 = (t) - 1;
		t = __tmp_2;
		return (__tmp_1) * ((__tmp_2) * ((t) - 2) - 1) + b;
	}
}
