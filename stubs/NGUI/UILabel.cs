// Stand-in for NGUI's UILabel: a text widget; nothing is drawn.
using UnityEngine;

public class UILabel : UIWidget
{
	public enum Effect { None, Shadow, Outline, Outline8 }

	public int fontSize = 16;
	public NGUIText.Alignment alignment;
	public Effect effectStyle;
	public Color effectColor = Color.black;
	string mText = "";

	public string text { get { return mText; } set { mText = value ?? ""; } }

	// Asks for a redraw; there is nothing to redraw here.
	public void SetDirty () { }
}
