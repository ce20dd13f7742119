/// <summary>
/// These bit flags occupy bits 24 to 26 and leave the low 24 bits unset.
/// </summary>
[System.Flags]
public enum tk2dTileFlags
{
	None = 0x00000000,
	FlipX = 0x01000000,
	FlipY = 0x02000000,
	Rot90 = 0x04000000,
}
