// Replacement for NGUI's NGUIText (shared text settings), written for this project from its callers
// (UISpriteNumber writes the alignment from its pivot).
public static class NGUIText
{
	public enum Alignment
	{
		Left,
		Center,
		Right,
	}

	public static Alignment alignment = Alignment.Left;
}
