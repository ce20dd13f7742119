// Stand-in for NGUI's UIWidget: size, depth, pivot and colour kept as plain state.
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot { TopLeft, Top, TopRight, Left, Center, Right, BottomLeft, Bottom, BottomRight }

	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
	public int depth;
	protected int mWidth = 100;
	protected int mHeight = 100;

	public float alpha { get { return color.a; } set { color.a = value; } }
	public virtual int minWidth { get { return 2; } }
	public virtual int minHeight { get { return 2; } }
	public int width { get { return mWidth; } set { mWidth = Mathf.Max(value, minWidth); } }
	public int height { get { return mHeight; } set { mHeight = Mathf.Max(value, minHeight); } }

	public void SetDimensions (int w, int h) { width = w; height = h; }

	// Sets the scale back to one.
	public virtual void MakePixelPerfect () { transform.localScale = Vector3.one; }
}
