/// <summary>
/// Achievement kinds numbered implicitly, with None at 0 and First_Boast_Facebook at 10.
/// </summary>
public enum eAchievementType
{
	None,
	FirstGame,
	KPScore,
	KPScore_Norelay,
	GoogleLogin,
	TotalScore,
	Wave,
	Relay,
	GameCount,
	First_Boast_Twitter,
	First_Boast_Facebook,
}
