/// <summary>
/// Data kinds numbered 0 to 7; Max is 8, the number of members before it.
/// </summary>
public enum eFlurryData
{
    New01_InGame_Play_Time,
    New01_InGame_GameOver_WaveNumber,
    New01_InGame_Continue_WaveNumber,
    New01_InGame_DrameTor_Continue_Count,
    New01_Video_Hit_Location,
    New01_Facebook_Hit,
    New01_Twitter_Hit,
    New01_Rank_Hit,

    Max,
}
