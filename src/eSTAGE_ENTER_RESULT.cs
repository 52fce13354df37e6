/// <summary>
/// Stage entry results with explicit values 0 to 8, so reordering the members leaves their numbers
/// fixed. Only eSTAGE_ENTER_SUCC is 0, so a zero test separates it from the eight error codes.
/// </summary>
public enum eSTAGE_ENTER_RESULT
{
	eSTAGE_ENTER_SUCC = 0,
	eSTAGE_ENTER_ERROR_NOTCLEARSTAGE = 1,
	eSTAGE_ENTER_ERROR_NOT_ENOUGH_STARCOUNT = 2,
	eSTAGE_ENTER_ERROR_NOT_NEED_HERO = 3,
	eSTAGE_ENTER_ERROR_NOT_CONDITION = 4,
	eSTAGE_ENTER_ERROR_NOT_ENOUGH_GAMEMONEY = 5,
	eSTAGE_ENTER_ERROR_NOT_ENOUGH_COOLTIME = 6,
	eSTAGE_ENTER_ERROR_NOT_ENOUGH_CRISTAL = 7,
	eSTAGE_ENTER_ERROR_NOT_ENOUGH_SHIELD = 8,
}
