/*
 * Shows the start message and waits until its color tween plus 1.5 s has passed, then removes the
 * panel and tells the in-game mode to start. Both tweens and the timer freeze while
 * GameInfo._isDownLoad is set.
 */
using UnityEngine;

public class GUI_InGame_Start : MonoBehaviour {

    private TweenPosition _initiatingObj;
    private TweenColor _initiatingColorObj;

    private bool _isInitiating;

    private Transformer_Scalar _Timer = new Transformer_Scalar(0.0f);

    void Awake() {
        GameObject gameObject = Helper.FindChildGameObject(this.gameObject, "Start_Message");
        _initiatingObj = gameObject.GetComponent<TweenPosition>();
        _initiatingColorObj = gameObject.GetComponent<TweenColor>();

        // Example: a color duration of 1 and a delay of 0.5 give an event at 3 s, after which
        // OnDone_StartMessage runs.
        float totalDuration = _initiatingColorObj.duration + _initiatingColorObj.delay;

        TransformerEvent_Scalar KE = null;
        KE = new TransformerEvent_Scalar(totalDuration + 1.5f, 0.0f);
        _Timer.AddEvent(KE);

        _Timer.SetCallback(null, OnDone_StartMessage);
        _Timer.OnPlay();
    }

    void Update() {
        if (GameInfo._isDownLoad) {
            _initiatingObj.enabled = false;
            _initiatingColorObj.enabled = false;
        }
        else {
            _initiatingObj.enabled = true;
            _initiatingColorObj.enabled = true;
            // The timer only advances here, so a download pauses the countdown.
            _Timer.Update( Time.deltaTime );
        }
    }

    public void OnDone_StartMessage(TransformerEvent eventValue)
    {
        // 게임 시작
        // Start Message 꺼짐
        AppInstance.Instance._GUI_Manager.DeAttach(eGUIPanel_OnlyOne.InGame_Start);

        GameMode pGameMode = AppInstance.Instance._SceneManager.GetScene_InGame().GetGameMode();
        pGameMode.InGameStart();
    }

}
