// Stand-in for NGUI's UI2DSprite: a widget showing a Unity sprite.
public class UI2DSprite : UIWidget
{
}
