// Stand-in for NGUI's UIGrid: lays its active children out in rows or columns of cells, in child order.
using UnityEngine;

public class UIGrid : MonoBehaviour
{
	public enum Arrangement { Horizontal, Vertical }

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine = 0;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	bool mReposition;

	// Lays the children out again on the next Update.
	public bool repositionNow { get { return mReposition; } set { if (value) mReposition = true; } }

	void Start () { Reposition(); }

	void Update () { if (mReposition) Reposition(); }

	public void Reposition ()
	{
		mReposition = false;
		int x = 0, y = 0;
		for (int i = 0; i < transform.childCount; ++i)
		{
			Transform t = transform.GetChild(i);
			if (!t.gameObject.activeSelf) continue;
			float z = t.localPosition.z;
			t.localPosition = (arrangement == Arrangement.Horizontal) ?
				new Vector3(cellWidth * x, -cellHeight * y, z) :
				new Vector3(cellWidth * y, -cellHeight * x, z);
			if (++x >= maxPerLine && maxPerLine > 0) { x = 0; ++y; }
		}
	}
}
