/// <summary>
/// Asset bundle kinds numbered 0 to 5; eInGameStartAssetBundle_Max is 6, the number of kinds.
/// </summary>
public enum eInGameStartAssetBundleType
{
    eInGameStartAssetBundle_Player,
    eInGameStartAssetBundle_Ball,
    eInGameStartAssetBundle_BG,
    eInGameStartAssetBundle_Enemys,
    eInGameStartAssetBundle_ColorVarialtion,
    eInGameStartAssetBundle_Trap,

    eInGameStartAssetBundle_Max,
}
