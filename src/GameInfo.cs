/*
 * Holds game state that the game modes and other systems read and write directly as static fields.
 * This includes the wave number, speed multipliers for player, enemy and ball, spin and strike
 * counters, pause, game-over and play flags, and screen, loading and ads values. Reset returns the
 * per-run subset to its starting values.
 */
using UnityEngine;

public class GameInfo {
    public static int _CurrWave = 1;
    public static float _GameProcessSpeed_Player = 1f;
    public static float _GameProcessSpeed_Enemy = 1f;
    public static float _GameProcessSpeed_Ball = 1f;
    public static int _CurrSpinPoint = 0;
    public static int _SpinMultiplyScore = 1;
    public static bool _IsInGamePause = false;
    public static bool _IsGameOver = false;
    public static bool _IsInGamePlaying = false;
    public static float _TransBallSpeedPercent = 0f;
    public static int _ShieldConsumeCount = 1;
    public static int _DrameTor_Continue_Count = 0;
	public static eGameOverType _eGameOverType = eGameOverType.eGameOver_None;
    public static float _fallingSpeed = 60f;
    public static float _fallingScaleSpeed = 3f;
    public static float _resWidth = 0f;
    public static float _resHeight = 0f;
    public static bool _isDownLoad = false;
    public static int _curLoadingVal = 0;
    
    public static bool _IsInGameContinue = false;
    public static int _EnemyDiePlusScore = 1;
    public static bool _IsNGUIClickActive = true;

    public static int _GameEffect_Trans_Combo_AddIncrease = 1;
    public static int _GameEffect_Stone_LostNotDamageCount = 0;

    public static int _strikePoint = 100;
    public static int _strikeCount = 0;
    public static int _strikeScore = 0;
    public static int _continueStrikeCnt = 0;
    public static float _curSpinGaugeValue = 0f;
    public static int _enemyKillCount = 0;
    public static int[] _soultakerVal = new int[3];
    public static int _isIngameAds = 0;
    public static bool _AdsContinue = false;

    /// <summary>
    /// Restores only the fields listed here. Kill and strike counters, spin gauge, kill score
    /// bonus, resolution, loading and ads fields keep whatever they held.
    /// </summary>
    public static void Reset() {
        _CurrWave = 1;
        _ShieldConsumeCount = 1;
        _GameProcessSpeed_Player = 1f;
        _GameProcessSpeed_Enemy = 1f;
        _GameProcessSpeed_Ball = 1f;
        _CurrSpinPoint = 0;
        _SpinMultiplyScore = 1;
        _IsInGamePause = false;
        _IsGameOver = false;
        _TransBallSpeedPercent = 0f;
        _IsInGamePlaying = false;
        _DrameTor_Continue_Count = 0;
        _IsInGameContinue = false;
        _GameEffect_Trans_Combo_AddIncrease = 1;
        _GameEffect_Stone_LostNotDamageCount = 0;
		_eGameOverType = eGameOverType.eGameOver_None;
    }

    public static void OnClickSoulTakerDownBtn() {
        // The server data key is inserted as the userid query value, so the opened page is tied to
        // this user; Application.OpenURL hands the address to the platform.
        string url = string.Format("http://mobileportal.example/log/viking/crosspromotion/index.php?userid={0}", AppInstance.Instance._ServerData._Key);
        Application.OpenURL(url);
    }
}
