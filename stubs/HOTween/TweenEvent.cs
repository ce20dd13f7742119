// Stand-in for HOTween's TweenEvent: what a callback with parameters receives.
namespace Holoville.HOTween
{
	public class TweenEvent
	{
		public object[] parms;

		internal TweenEvent(object[] parms) { this.parms = parms; }
	}
}
