// Stand-in for NGUI's UITexture: a widget showing a texture.
using UnityEngine;

public class UITexture : UIWidget
{
	public Texture mainTexture;

	// Takes the texture's own size.
	public override void MakePixelPerfect ()
	{
		base.MakePixelPerfect();
		if (mainTexture != null) SetDimensions(mainTexture.width, mainTexture.height);
	}
}
