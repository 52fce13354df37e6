/// <summary>
/// Ranking kinds Top at 0 and Total at 1, with Max at 2.
/// </summary>
public enum eRankingType
{
    Top,
    Total,

    Max,
}
