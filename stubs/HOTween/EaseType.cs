// Stand-in for HOTween's EaseType: the eases src uses, plus Linear and the default EaseOutQuad.
namespace Holoville.HOTween
{
	public enum EaseType
	{
		Linear,
		EaseOutQuad,
		EaseInCubic,
		EaseOutCubic,
		EaseOutQuint,
		EaseInOutSine,
		EaseOutCirc,
		EaseInOutBack
	}
}
