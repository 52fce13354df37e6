/// <summary>
/// Grades listed SS first, so comparing their integers puts SS below C.
/// </summary>
public enum eHeroGradeType
{
	SS, // 0
	S, // 1
	A, // 2
	B, // 3
	C, // 4
}
