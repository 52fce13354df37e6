/// <summary>
/// Sixteen panel kinds from GameOver at 0 to Pause at 15; Max equals 16, their count.
/// </summary>
public enum eGUIPanel_OnlyOne
{
    GameOver,
    GameResult,
    InGame,
    InGame_Start,
    InGame_StartHelp,
    Init_Back,
    Loading,
    Logo,
    Menu,
    Update,
    Help,
    Rank,
    Continue,
    InterstitialAdsLoading,
    Debug,
    Pause,

    Max,
}
