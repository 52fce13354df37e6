/// <summary>
/// Craft kinds valued 0, 1 and 2, from eNORMAL to eLEGEND.
/// </summary>
public enum eCRAFT_TYPE
{
	eNORMAL,
	eRARE,
	eLEGEND,
}
