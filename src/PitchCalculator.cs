/// <summary>
/// Returns the ratio 2^(pitch/36); for example, pitch 36 gives 2 and pitch -36 gives 0.5.
/// </summary>
public class PitchCalculator
{
	public static float calculatePitch(int pitch)
	{
		float result;
		float twelveRootTwo = UnityEngine.Mathf.Pow(2, 1f/36f);
		int index = 0;
		result = UnityEngine.Mathf.Pow(twelveRootTwo, pitch);
		return result;
	}
}
