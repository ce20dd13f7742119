// Stand-in for HOTween's SequenceParms: the options of a new Sequence.
namespace Holoville.HOTween
{
	public class SequenceParms
	{
		internal int loops = 1;
		internal LoopType loopType;

		public SequenceParms Loops(int loops, LoopType loopType = LoopType.Restart)
		{
			this.loops = loops;
			this.loopType = loopType;
			return this;
		}
	}
}
