// Stand-in for HOTween's LoopType: how a looping tween starts its next loop.
namespace Holoville.HOTween
{
	public enum LoopType
	{
		Restart,
		Yoyo,
		Incremental
	}
}
