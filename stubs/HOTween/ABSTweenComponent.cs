// Stand-in for HOTween's ABSTweenComponent: the timing shared by tweeners and sequences (delay, loops, callbacks, play state).
using Holoville.HOTween.Core;

namespace Holoville.HOTween
{
	public abstract class ABSTweenComponent
	{
		public bool autoKillOnComplete = true;

		internal float duration; // one loop
		internal readonly float delay;
		internal readonly int loops; // -1: for ever
		internal readonly LoopType loopType;
		internal TweenDelegate.TweenCallback onComplete;
		internal TweenDelegate.TweenCallbackWParms onCompleteWParms;
		internal object[] onCompleteParms;
		internal Sequence owner;
		internal bool paused, killed, touched;
		float position; // time since creation or rewind, delay included
		bool complete;

		internal ABSTweenComponent(float delay, int loops, LoopType loopType)
		{
			this.delay = delay;
			this.loops = loops == 0 ? 1 : loops;
			this.loopType = loopType;
		}

		public bool isComplete { get { return complete; } }

		internal float Total { get { return loops < 0 ? float.PositiveInfinity : delay + duration * loops; } }

		internal virtual bool TargetGone { get { return false; } }

		// Puts the values where they are at time t of loop number loop (t from 0 to duration).
		internal abstract void Seek(float t, int loop);

		// Puts the values back at their start.
		internal abstract void RewindValues();

		internal void Update(float dt)
		{
			if (!paused && !killed)
				GoTo(position + dt);
		}

		internal void GoTo(float p)
		{
			if (p > Total)
				p = Total;
			if (p < delay)
			{
				Rewind();
				position = p;
				return;
			}
			position = p;
			touched = true;
			float t = p - delay;
			int loop;
			if (duration <= 0)
			{
				loop = loops < 0 ? 0 : loops - 1;
				t = duration;
			}
			else
			{
				loop = (int)(t / duration);
				t -= loop * duration;
				if (loops >= 0 && loop >= loops)
				{
					loop = loops - 1;
					t = duration;
				}
			}
			Seek(loopType == LoopType.Yoyo && loop % 2 == 1 ? duration - t : t, loop);
			bool was = complete;
			complete = loops >= 0 && p >= Total;
			if (complete && !was)
			{
				if (onComplete != null)
					onComplete();
				if (onCompleteWParms != null)
					onCompleteWParms(new TweenEvent(onCompleteParms));
			}
		}

		internal void Rewind()
		{
			if (touched)
				RewindValues();
			touched = complete = false;
			position = 0;
		}

		public void Play()
		{
			if (killed)
				return;
			paused = false;
			if (owner == null)
				HOTween.Register(this);
		}

		public void Pause()
		{
			paused = true;
		}

		public void Restart()
		{
			if (killed)
				return;
			Rewind();
			Play();
		}

		// Jumps to the end and calls back; an endless tween can't complete.
		public void Complete()
		{
			if (killed || loops < 0)
				return;
			GoTo(Total);
			if (autoKillOnComplete && owner == null)
				Kill();
		}

		public virtual void Kill()
		{
			killed = true;
			HOTween.Unregister(this);
		}
	}
}
