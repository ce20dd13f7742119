// Stand-in for HOTween's Sequence: plays appended tweens one after another, as one tween.
using System.Collections.Generic;

namespace Holoville.HOTween
{
	public class Sequence : ABSTweenComponent
	{
		readonly List<KeyValuePair<float, ABSTweenComponent>> items = new List<KeyValuePair<float, ABSTweenComponent>>();

		public Sequence() : this(new SequenceParms()) { }

		// A new sequence waits for Play.
		public Sequence(SequenceParms parms) : base(0, parms.loops, parms.loopType)
		{
			paused = true;
		}

		// Takes the tween out of the running ones; it starts when the sequence reaches it.
		public float Append(ABSTweenComponent tween)
		{
			HOTween.Unregister(tween);
			tween.owner = this;
			items.Add(new KeyValuePair<float, ABSTweenComponent>(duration, tween));
			duration += tween.Total;
			return duration;
		}

		internal override void Seek(float t, int loop)
		{
			// Later tweens go back first, so an earlier one on the same member sets the value last.
			for (int i = items.Count - 1; i >= 0; i--)
				if (items[i].Key > t)
					items[i].Value.Rewind();
			// At the sequence's end each tween is at its own end (t - start can fall a float step short).
			foreach (var item in items)
				if (item.Key <= t)
					item.Value.GoTo(t >= duration ? item.Value.Total : t - item.Key);
		}

		internal override void RewindValues()
		{
			for (int i = items.Count - 1; i >= 0; i--)
				items[i].Value.Rewind();
		}

		public override void Kill()
		{
			base.Kill();
			foreach (var item in items)
				item.Value.killed = true;
		}
	}
}
