/// <summary>
/// Scene kinds 0 to 3; eSceneType_Max equals 4, the scene count.
/// </summary>
public enum eSceneType
{
    eSceneType_Logo,
    eSceneType_Init,
    eSceneType_InGame,
    eSceneType_InGameAfter,

    eSceneType_Max,
}
