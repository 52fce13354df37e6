/*
 * Endless game mode that loads numbered wave files one after another, switching to randomly picked
 * waves once the wave number passes a configured maximum. One delay timer schedules both the next
 * enemy block and the next wave. The delay grows with the wave number up to a cap, and each
 * scheduling call clears the timer first, so only the latest request stays pending. Update ramps
 * the shared ball speed percentage with play time and hides the wave panel two seconds after it is
 * shown. On player death it stops the wave, makes living enemies celebrate, swaps the music and
 * shows the game-over panel.
 */
using System;
using System.Collections.Generic;

using UnityEngine;

public class GameMode_Endless : GameMode {
    private GameObject _wavePanel;
    private bool _showWavePanel;
    private float _showWaveTimer;

    /// <summary>
    /// Play-time clock scaled by the player speed; it feeds the ball speed ramp in Update.
    /// </summary>
    Transformer_Scalar _Timer_PlayTime = new Transformer_Scalar(0);
    /// <summary>
    /// Shared one-shot delay used both for spawning the next block and for starting the next wave.
    /// </summary>
    Transformer_Scalar _Timer_EnemyPopupDelay = new Transformer_Scalar(0);

    public GameMode_Endless() {
        _eGameMode = eGameMode.eGameMode_Endless;

        ConstructGUI();

        // The wave panel is created once under the UI root camera with an identity local transform
        // and stays hidden until showCountingWaveCnt.
        UnityEngine.Object lPref = Resources.Load("GUI/Prefabs/InGameWaveCnt") as GameObject;
        _wavePanel = (GameObject)GameObject.Instantiate(lPref);
        GameObject cameraTemp = GameObject.Find("UI Root(Clone)").transform.FindChild("Camera").gameObject;
        if (null != cameraTemp) {
            _wavePanel.transform.parent = cameraTemp.transform;
            _wavePanel.transform.localPosition = Vector3.zero;
            _wavePanel.transform.localScale = Vector3.one;
            _wavePanel.transform.localRotation = Quaternion.identity;
            _wavePanel.SetActive(false);
        }
        _showWavePanel = false;
    }

    public override void OnDestroy() {
    }

    public override void ConstructGUI() {
    }

    public override void Update() {
        base.Update();

        // Play time becomes a percent of 180 seconds, rounded down to a multiple of 20 and capped
        // at 100. At 75 s the percent is 41.7, and 41.7 / 20 truncates to 2, giving 40; from 180 s
        // on it stays 100.
        _Timer_PlayTime.Update(Time.deltaTime * GameInfo._GameProcessSpeed_Player);
        float fCurTime = _Timer_PlayTime.GetCurTime();
        float fPercent = 100f * fCurTime / 180.0f;

        GameInfo._TransBallSpeedPercent = ((int)(fPercent / 20f)) * 20;
        if (GameInfo._TransBallSpeedPercent > 100f) {
            GameInfo._TransBallSpeedPercent = 100f;
        }

        // The popup delay runs on unscaled frame time, unlike the play clock.
        _Timer_EnemyPopupDelay.Update(Time.deltaTime);

        // Hides the wave panel once it has been visible for 2 seconds.
        if (_showWavePanel) {
            _showWaveTimer += Time.deltaTime;
            if (_showWaveTimer >= 2f) {
                _showWaveTimer = 0f;
                _showWavePanel = false;
                if (null != _wavePanel) {
                    _wavePanel.SetActive(false);
                }
            }
        }
    }

    public override void OnInGameAssetBundleLoadingComplete() {
        base.OnInGameAssetBundleLoadingComplete();

        // Preparation runs first, then background music switches to looping sound entry 2; if that
        // entry is missing, music stays stopped.
        InGameReady();

        AppInstance.Instance._SoundPlayer.StopBackGroundSound();
        ExcelData_SoundInfo _BG_SoundInfo = ExcelDataManager.Instance.GetExcelData<ExcelData_Sound>().FindSoundInfo(2u);
        if (_BG_SoundInfo != null) {
            AppInstance.Instance._SoundPlayer.BackGroundSoundPlay(_BG_SoundInfo._FileName, true);
        }
    }

    public override void InGameReady() {
        Character_Player _Character = AppInstance.Instance._CharacterManager.GetCharacter_Player();
        Action_Pattern_Player _Action_Pattern_Player = (Action_Pattern_Player)_Character.GetAction_Pattern();
        _Action_Pattern_Player.OnAnimPlay_GameStart();
        InGameController_Normal _InGameController_Normal = AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameController() as InGameController_Normal;
        _InGameController_Normal.OnGameReady();

        AppInstance.Instance._GUI_Manager.Attach<GUI_InGame_Start>(eGUIPanel_OnlyOne.InGame_Start);
        InGameBackGround_Normal _InGameBackGround_Normal = AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameBackGround() as InGameBackGround_Normal;
        _InGameBackGround_Normal.OnLanceAction();

        AppInstance.Instance._InterstitialAdsManager.UpdateInterstitialAdReadyMask();

        // Marks play as running; if GameInfo._isDownLoad is set, the pause panel opens on top at
        // once.
        GameInfo._IsInGamePlaying = true;

        if (GameInfo._isDownLoad == true) {
            AppInstance.Instance._GUI_Manager.Attach<GUI_Pause>(eGUIPanel_OnlyOne.Pause);
        }
    }

    public override void InGameStart() {
        GameInfo._strikeCount = 0;
        GameInfo._continueStrikeCnt = 0;
        showCountingWaveCnt();

        // Game Start
        InGameController _InGameController = AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameController();
        _InGameController.OnGameStart();

        // The {0:00} format pads to two digits: wave 1 loads Wave_01, wave 12 loads Wave_12.
        string WaveInfoFileName = string.Format("Wave_{0:00}", GameInfo._CurrWave);
        ExcelData_WaveDataInfo _ExcelData_WaveDataInfo = ExcelDataManager.Instance.GetExcelData<ExcelData_WaveData>().FindWaveDataInfo_byFileName("LevelDesign/Endless/Wave", WaveInfoFileName);
        CreateWave(_ExcelData_WaveDataInfo);

        AppInstance.Instance._GUI_Manager.Attach<GUI_InGame_StartHelp>(eGUIPanel_OnlyOne.InGame_StartHelp);
    }

    //-----------------------------------------------------------------------------------------
    // GameState_Play
    public override void WaveCreateComplete() {
        base.WaveCreateComplete();

        // The play clock read by Update's ball speed ramp is started only here, after the base
        // asks for the wave's next object.
        _Timer_PlayTime.OnPlay();
    }

    public override void CreateObject_OneLine(List<WaveEnemyInfo> WaveEnemyInfoList) {
        base.CreateObject_OneLine(WaveEnemyInfoList);
    }

    public override void CreateObject_NextBlock(List<WaveEnemyInfo> WaveEnemyInfoList, int CreateStartOrder) {
        base.CreateObject_NextBlock(WaveEnemyInfoList, CreateStartOrder);

        CreateObject_NextBlockInfo info = new CreateObject_NextBlockInfo();
        info._WaveEnemyInfoList = WaveEnemyInfoList;
        info._CreateStartOrder = CreateStartOrder;

        // The delay grows by _WavePopupDelay per wave after the first, capped at
        // _WavePopupDelay_Max, so wave 1 gets none.
        float delay = (GameInfo._CurrWave - 1) * GameDefine._WavePopupDelay;
        if (delay > GameDefine._WavePopupDelay_Max) {
            delay = GameDefine._WavePopupDelay_Max;
        }

        // Stopping and clearing events and callbacks drops any pending block or wave request,
        // since both share this timer.
        _Timer_EnemyPopupDelay.OnStop();
        _Timer_EnemyPopupDelay.OnResetEvent();
        _Timer_EnemyPopupDelay.OnResetCallback();

        TransformerEvent_Scalar _TransformerEvent_Scalar = null;
        // The block list and start order ride on the event and are read back in
        // OnDone_CreateObject_NextBlock when the delay ends.
        _TransformerEvent_Scalar = new TransformerEvent_Scalar(delay, 0f, info);
        _Timer_EnemyPopupDelay.AddEvent(_TransformerEvent_Scalar);
        _Timer_EnemyPopupDelay.SetCallback(null, OnDone_CreateObject_NextBlock);
        _Timer_EnemyPopupDelay.OnPlay();
    }

    private void OnDone_CreateObject_NextBlock(TransformerEvent eventValue) {
        // If the event has no CreateObject_NextBlockInfo payload, the cast gives null and nothing
        // is spawned.
        CreateObject_NextBlockInfo info = eventValue._object as CreateObject_NextBlockInfo;
        if (info != null) {
            AppInstance.Instance._EnemyManager.CreateCharacter_NextBlock(info._WaveEnemyInfoList, info._CreateStartOrder);
        }
    }

    public class CreateObject_NextBlockInfo {
        /// <summary>
        /// The initial list is replaced by the caller's list in CreateObject_NextBlock, so the
        /// payload refers to that list.
        /// </summary>
        public List<WaveEnemyInfo> _WaveEnemyInfoList = new List<WaveEnemyInfo>();
        public int _CreateStartOrder;
    }

    public override void OnPlayerDie(eGameOverType eType) {
        base.OnPlayerDie(eType);

        _WaveComposition.OnGameOver();

        // The visible-enemy count is read once; each visible enemy not already in its die pattern
        // plays its win animation.
        for (int i = 0, Count = AppInstance.Instance._EnemyManager.GetNumCharacter_Visible(); i < Count; i++) {
            Character_Enemy _Enemy = AppInstance.Instance._EnemyManager.GetCharacter_Visible(i);
            if (_Enemy != null) {
                if (_Enemy.GetAction_Pattern().GetActionPatternType() != eActionPatternType.eActionPattern_Die) {
                    Action_Pattern_Enemy _Action_Pattern_Enemy = (Action_Pattern_Enemy)_Enemy.GetAction_Pattern();
                    _Action_Pattern_Enemy.OnAnimPlay_Win();
                }
            }
        }

        Character_Player _Character = AppInstance.Instance._CharacterManager.GetCharacter_Player();

        // The run is marked over, the skill attack is switched off, wave and enemies are told the
        // game ended, and the controller gets the game-over type.
        GameInfo._IsGameOver = true;

        _Character.SetActive_Used_Skill_Attack(false);

        _WaveComposition.OnGameOver();
        AppInstance.Instance._EnemyManager.OnGameOver();

        InGameController_Normal _InGameController_Normal = AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameController() as InGameController_Normal;
        _InGameController_Normal.OnGameOver(eType);

        AppInstance.Instance._GUI_Manager.Attach<GUI_GameOver>(eGUIPanel_OnlyOne.GameOver);

        AppInstance.Instance._SoundPlayer.StopBackGroundSound();
        // Music changes to looping sound entry 3 when it exists, and the start-help panel is
        // removed if still attached.
        ExcelData_SoundInfo _GameOverLoop_SoundInfo = ExcelDataManager.Instance.GetExcelData<ExcelData_Sound>().FindSoundInfo(3u);
        if (_GameOverLoop_SoundInfo != null) {
            AppInstance.Instance._SoundPlayer.BackGroundSoundPlay(_GameOverLoop_SoundInfo._FileName, true);
        }
        AppInstance.Instance._GUI_Manager.DeAttach(eGUIPanel_OnlyOne.InGame_StartHelp);

        GameInfo._IsInGamePlaying = false;
    }

    public override void OnEnemyDie(Character_Enemy character, bool IsStoneDie) {
        base.OnEnemyDie(character, IsStoneDie);
    }

    public override void OnWaveObjectAppearEntireComplete() {
        base.OnWaveObjectAppearEntireComplete();

        // Uses the same capped per-wave delay as block spawning, but with no payload and
        // OnDone_WaveObjectAppear as the callback.
        float delay = (GameInfo._CurrWave - 1) * GameDefine._WavePopupDelay;
        if (delay > GameDefine._WavePopupDelay_Max) {
            delay = GameDefine._WavePopupDelay_Max;
        }

        _Timer_EnemyPopupDelay.OnStop();
        _Timer_EnemyPopupDelay.OnResetEvent();
        _Timer_EnemyPopupDelay.OnResetCallback();

        TransformerEvent_Scalar _TransformerEvent_Scalar = null;
        _TransformerEvent_Scalar = new TransformerEvent_Scalar(delay, 0f);
        _Timer_EnemyPopupDelay.AddEvent(_TransformerEvent_Scalar);
        _Timer_EnemyPopupDelay.SetCallback(null, OnDone_WaveObjectAppear);
        _Timer_EnemyPopupDelay.OnPlay();
    }

    void OnDone_WaveObjectAppear(TransformerEvent eventValue) {
        // Records the wave reached and shows the wave panel again for 2 seconds.
        _DataStack_InGameResult._WaveNumber = GameInfo._CurrWave;
        _showWavePanel = false;
        showCountingWaveCnt();

        string WaveInfoFileName = string.Empty;
        // Past _WaveNumber_EndlessAfter_Max the file is random. Random.Range with ints excludes
        // its upper bound, so the +1 makes the maximum selectable: a range of 11 to 20 needs
        // Range(11, 21).
        if (GameInfo._CurrWave > GameDefine._WaveNumber_EndlessAfter_Max) {
            int RandomNum = UnityEngine.Random.Range(GameDefine._WaveNumber_EndlessAfter_Min, GameDefine._WaveNumber_EndlessAfter_Max + 1);
            WaveInfoFileName = string.Format("Wave_{0:00}", RandomNum);
        }
        else {
            WaveInfoFileName = string.Format("Wave_{0:00}", GameInfo._CurrWave);
        }
        ExcelData_WaveDataInfo _ExcelData_WaveDataInfo = ExcelDataManager.Instance.GetExcelData<ExcelData_WaveData>().FindWaveDataInfo_byFileName("LevelDesign/Endless/Wave", WaveInfoFileName);
        InGame _InGame = AppInstance.Instance._SceneManager.GetScene_InGame();
        _InGame.GetCharacterColorVariable().Reset_ForEnemy();
        CreateWave(_ExcelData_WaveDataInfo);
    }

    public override void OnInGameContinue() {
        base.OnInGameContinue();

        // A continue sets the continue flag and restarts the next-wave sequence through the same
        // delayed path as a cleared wave.
        GameInfo._IsInGameContinue = true;
        OnWaveObjectAppearEntireComplete();
    }

    private void showCountingWaveCnt() {
        if (null == _wavePanel) {
            return;
        }
        // Does nothing without the panel. Otherwise it writes the wave number into
        // Anchor/Wave_Cnt, shows the panel and restarts the 2-second hide timer that Update
        // checks.
        int showTextTemp = GameInfo._CurrWave;

        UISpriteNumber waveCntComp = _wavePanel.transform.FindChild("Anchor").transform.FindChild("Wave_Cnt").GetComponent<UISpriteNumber>();
        if (null != waveCntComp) {
            waveCntComp.number = showTextTemp;
        }
        _wavePanel.SetActive(true);
        _showWavePanel = true;
        _showWaveTimer = 0f;
    }
}
