/// <summary>
/// Item kinds numbered implicitly, from eITEM_TYPE_CHARACTER at 0 to eITEM_TYPE_RUNE at 5.
/// </summary>
public enum eITEM_TYPE
{
	eITEM_TYPE_CHARACTER,
	eITEM_TYPE_CLASS_CHANG,
	eITEM_TYPE_UNIT,
	eITEM_TYPE_ITEM,
	eITEM_TYPE_STONE,
	eITEM_TYPE_RUNE,
}
