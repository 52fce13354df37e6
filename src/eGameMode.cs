/// <summary>
/// One mode, eGameMode_Endless at 0, with eGameMode_Max at 1.
/// </summary>
public enum eGameMode
{
    eGameMode_Endless,

    eGameMode_Max,
}
