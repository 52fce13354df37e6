/*
 * Base game mode that owns the current wave and the result record of one play session. The
 * constructor creates a DataStack_InGameResult and pushes it onto the app's data stack, and score,
 * kill and turn values accumulate in that object. Most hooks are empty virtuals for a concrete
 * mode to override. The shared ones forward wave-creation progress to the current WaveComposition,
 * pass enemy groups and block creation to the enemy manager, and mirror the score into game data
 * and the in-game panel.
 */
using System.Collections.Generic;

using UnityEngine;

public class GameMode {
    protected eGameMode _eGameMode;
    protected eGameOverType _eGameOverType = eGameOverType.eGameOver_Win;
    protected WaveComposition _PrevWaveComposition;
    protected WaveComposition _WaveComposition;

    protected DataStack_InGameResult _DataStack_InGameResult;

    public GameMode() {
        _DataStack_InGameResult = new DataStack_InGameResult();
        AppInstance.Instance._DataStackManager.Push(_DataStack_InGameResult);
    }

    public virtual void OnInGameAssetBundleLoadingComplete() {
    }

    public virtual void ConstructGUI() {
    }

    public virtual void CreateHurdle() {
    }

    public virtual void CreateObject_OneLine(List<WaveEnemyInfo> WaveEnemyInfoList) {
    }

    public virtual void CreateObject_NextBlock(List<WaveEnemyInfo> WaveEnemyInfoList, int CreateStartOrder) {
    }

    public virtual void OnWaveObjectAppearEntireComplete() {
    }

    public virtual void OnEnemyClear() {
    }

    public virtual void InGameReady() {
    }

    public virtual void InGameStart() {
    }

    public virtual void OnDestroy() {
    }

    /// <summary>
    /// The null check covers the time before the first CreateWave, when no composition exists yet.
    /// </summary>
    public virtual void Update() {
        if (_WaveComposition != null) {
            _WaveComposition.Update();
        }
    }

    public eGameMode GetGameMode() {
        return _eGameMode;
    }

    public DataStack_InGameResult GetDataStack_InGameResult() {
        return _DataStack_InGameResult;
    }

    protected void CreateWave(ExcelData_WaveDataInfo WaveDataInfo) {
        // The outgoing composition is kept in _PrevWaveComposition before a new one is built from
        // the wave data.
        _PrevWaveComposition = _WaveComposition;

        _WaveComposition = new WaveComposition(this);
        _WaveComposition.CreateWave(WaveDataInfo);
    }

    public void AddEnemyGroup(EnemyGroup enemyGroup) {
        AppInstance.Instance._EnemyManager.AddEnemyGroup(enemyGroup);
    }

    /// <summary>
    /// This and the two completion callbacks below ask the current composition for its next object,
    /// so they need CreateWave to have run first.
    /// </summary>
    public virtual void WaveCreateComplete() {
        _WaveComposition.CreateNextObject();
    }

    public void CreateObject_SeveralBlock(WaveEnemyInfo waveEnemyInfo) {
        AppInstance.Instance._EnemyManager.CreateCharacter_SeveralBlock(waveEnemyInfo);
    }

    public void OnWaveOneLineObjectCreateComplete() {
        _WaveComposition.CreateNextObject();
    }

    public void OnWaveNextBlockObjectCreateComplete() {
        _WaveComposition.CreateNextObject();
    }

    public virtual void OnEnemyDie(Character_Enemy character, bool IsStoneDie) {
        WavePatternAttribute _WavePatternAttribute = character.GetWaveEnemyInfo()._WaveEnemyGroup.GetWavePatternInfo().GetWavePatternAttribute();

        int SpinMultiplyScore = 1;
        if (IsStoneDie) {
            SpinMultiplyScore = GameInfo._SpinMultiplyScore;
        }

        int Score = 0;

        // Each kill adds GameInfo._EnemyDiePlusScore, which starts at 1, so with that value a
        // score of 2 becomes 3. The panel's SetKill receives the total score, not the kill count.
        Score = GameInfo._EnemyDiePlusScore;
        _DataStack_InGameResult._Score += Score;
        _DataStack_InGameResult._EnemyDieCount++;

        GameInfo._enemyKillCount++;

        AppInstance.Instance._GameData._InGameResult_CurrScore = _DataStack_InGameResult._Score;
        AppInstance.Instance._GUI_Manager.GetScript<GUI_InGame>(eGUIPanel_OnlyOne.InGame).SetKill(_DataStack_InGameResult._Score);
    }

    public virtual void SetBonusScore(int BonusScore) {
        // Adds the bonus to the same running score as kills and pushes the total to game data and
        // the panel the same way.
        _DataStack_InGameResult._Score += BonusScore;
        AppInstance.Instance._GameData._InGameResult_CurrScore = _DataStack_InGameResult._Score;
        AppInstance.Instance._GUI_Manager.GetScript<GUI_InGame>(eGUIPanel_OnlyOne.InGame).SetKill(_DataStack_InGameResult._Score);
    }

    public virtual void OnEnemyArrive(Character_Enemy character) {
        // Unless unbeatable mode is on, an arriving enemy sets the player's HP to 0 with the
        // attack game-over type. The trap opens, enemies get the win call and the game-over flag
        // is raised only when the trap has an action pattern.
        if (!GameDefine._InGame_UnBeatableMode) {
            Character_Player _CharacterPlayer = AppInstance.Instance._CharacterManager.GetCharacter_Player();
            bool IsPlayerAlive = _CharacterPlayer.SetCurrHP(0, true, eGameOverType.eGameOver_Attack);

            InGameController_Normal _InGameController_Normal = AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameController() as InGameController_Normal;
            Action_Pattern_Trap _Action_Pattern_Trap = (Action_Pattern_Trap)AppInstance.Instance._CharacterManager.GetCharacter_Trap().GetAction_Pattern();
            if (_Action_Pattern_Trap != null) {
                _Action_Pattern_Trap.OnAnimPlay_Open();

                AppInstance.Instance._EnemyManager.OnWin();
                GameInfo._IsGameOver = true;
            }
        }
    }
	public virtual void OnPlayerDie(eGameOverType eType)
	{
		// Only stores the game-over type; overrides such as the endless mode add the game-over
		// handling after calling this.
		_eGameOverType = eType;
	}
    public virtual void OnOneTurnUse() {
        _DataStack_InGameResult._TurnCount++;
    }

    public virtual void OnInGameContinue() {
    }
}
