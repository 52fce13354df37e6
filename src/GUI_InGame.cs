/*
 * Drives the in-game HUD: the kill count with a scale pop, the spin gauge and multiplier, the high
 * score, a strike counter, and a strike banner that slides in, blinks and hides. Awake finds the
 * child widgets and seeds them from game data. Callers then push changes through the Set methods.
 * Each frame, Update advances two scalar transformers, writing the kill number's scale and the
 * strike number's alpha, and runs the blink countdown. SetStrike starts the slide tween, whose
 * finish callback sets _isArrived; Update then blinks the banner until _blinkTimer runs out, hides
 * it and rewinds the tween for the next strike.
 */
using UnityEngine;

public class GUI_InGame : MonoBehaviour {

    private GameObject _GameObject_Sound_On;
    private GameObject _GameObject_Sound_Off;

    private GameObject _GameObject_SpineGauge;

    private UISpriteNumber _UISpriteNumber_Kill;

    // UISprite
    private UISprite _UISprite_SpineGauge;

    private UISpriteNumber _UISpriteNumber_SpinMultiple;

    private UISpriteNumber _UISpriteNumber_Strike;
    private GameObject _highScoreObj;

    private GameObject _strikeObj;
    private GameObject _stikeCntObj;
    private TweenPosition _strikeObjTweenPos;
    /// <summary>
    /// Set when the slide-in tween finishes; while true, Update blinks the strike banner and counts
    /// down _blinkTimer.
    /// </summary>
    private bool _isArrived;
    /// <summary>
    /// Seconds of blinking left; SetStrike sets it to 3, but it only counts down once _isArrived is
    /// true.
    /// </summary>
    private float _blinkTimer;
    private int _strikeCnt;

    // Alpha ------------------------------------------------
    private Transformer_Scalar _Alpha_Strike = new Transformer_Scalar(1);

    // Play Scale -------------------------------------------
    private Transformer_Scalar _Scale_KillNumber = new Transformer_Scalar(1);

    void Awake()
    {
        _GameObject_SpineGauge = Helper.FindChildGameObject(gameObject, "SpinGauge");

        GameObject _TempGameObject = null;
        _TempGameObject = Helper.FindChildGameObject(gameObject, "Number_Kill");
        _UISpriteNumber_Kill = _TempGameObject.GetComponent<UISpriteNumber>();
        _UISpriteNumber_Kill.number = AppInstance.Instance._GameData._InGameResult_CurrScore;

        _TempGameObject = Helper.FindChildGameObject(gameObject, "Number_Spin_Multiple");
        _UISpriteNumber_SpinMultiple = _TempGameObject.GetComponent<UISpriteNumber>();
        _UISpriteNumber_SpinMultiple.number = 1;

        _TempGameObject = Helper.FindChildGameObject(gameObject, "Gauge_Spin");
        _UISprite_SpineGauge = _TempGameObject.GetComponent<UISprite>();
        _UISprite_SpineGauge.fillAmount = 0.0f;

        _strikeObj = Helper.FindChildGameObject( gameObject, "Number_Strike" );

        _UISpriteNumber_Strike = _strikeObj.GetComponent< UISpriteNumber >();
        _UISpriteNumber_Strike.number = 0;

        // The banner starts hidden at the tween's from point, so the first SetStrike slides it
        // from x -700 to x 55 in half a second.
        _strikeObj.transform.localPosition = new Vector3(-700.0f, 450.0f, 0.0f);
        _strikeObj.gameObject.SetActive(false);

        _strikeObjTweenPos = _strikeObj.GetComponent< TweenPosition >();
        _strikeObjTweenPos.from.x = -700.0f;
        _strikeObjTweenPos.from.y = 450.0f;
        _strikeObjTweenPos.to.x = 55.0f;
        _strikeObjTweenPos.to.y = 450.0f;
        _strikeObjTweenPos.enabled = false;
        _strikeObjTweenPos.duration = 0.5f;

        // NGUI calls OnArrivedStrikeObj by name when the slide finishes, handing control to the
        // blink logic in Update.
        _strikeObjTweenPos.onFinished.Add(new EventDelegate(this, "OnArrivedStrikeObj"));

        // Alpha keyframes hold 1, step to 0 at 0.4 and back to 1 at 0.5, then hold to 0.9; the
        // repeated times make the steps instant, giving one flicker before OnDone_Strike hides the
        // number.
        TransformerEvent_Scalar KE = null;
        KE = new TransformerEvent_Scalar(0.0f, 1.0f);
        _Alpha_Strike.AddEvent(KE);
        KE = new TransformerEvent_Scalar(0.4f, 1.0f);
        _Alpha_Strike.AddEvent(KE);
        KE = new TransformerEvent_Scalar(0.4f, 0.0f);
        _Alpha_Strike.AddEvent(KE);
        KE = new TransformerEvent_Scalar(0.5f, 0.0f);
        _Alpha_Strike.AddEvent(KE);
        KE = new TransformerEvent_Scalar(0.5f, 1.0f);
        _Alpha_Strike.AddEvent(KE);
        KE = new TransformerEvent_Scalar(0.9f, 1.0f);
        _Alpha_Strike.AddEvent(KE);

        _Alpha_Strike.SetCallback(null, OnDone_Strike);

        // Shows the first entry of _InGameResult_Scores, truncated to int, as the best score. If
        // that child has no UISpriteNumber, Awake returns here and the strike counter setup below
        // is skipped.
        _highScoreObj = gameObject.transform.FindChild("Anchor_TopLeft").transform.FindChild("HighScoreUI").gameObject;

        if (null != _highScoreObj) {
            UISpriteNumber uiScore = _highScoreObj.transform.FindChild("highScore_count").GetComponent<UISpriteNumber>();
            if (null == uiScore) {
                return;
            }
             
            uiScore.number = (int)AppInstance.Instance._GameData._InGameResult_Scores[0];
        }

        _stikeCntObj = gameObject.transform.FindChild("Anchor_TopRight").transform.FindChild("StrikeUI").gameObject;

        if ( null != _stikeCntObj ) {
            UISpriteNumber uiScore = _stikeCntObj.transform.FindChild("strikeCnt").GetComponent<UISpriteNumber>();
            if ( null == uiScore ) {
                return;
            }

            uiScore.number = 0;
            _strikeCnt = 0;
        }
    }

    void Update()
    {
        _Scale_KillNumber.Update(Time.deltaTime);

        _Alpha_Strike.Update(Time.deltaTime);
        _UISpriteNumber_Strike.alpha = _Alpha_Strike.GetCurScalar();

        float fCurScale = _Scale_KillNumber.GetCurScalar();
        _UISpriteNumber_Kill.gameObject.transform.localScale = new Vector3(fCurScale, fCurScale, fCurScale);

        if ( true == _isArrived ) {
            // Countdown finished: the banner is hidden and the tween rewound, so the next
            // SetStrike starts again from x -700.
            if ( 0.0f >= _blinkTimer ) {
                _strikeObj.SetActive(false);

                _strikeObjTweenPos.ResetToBeginning();
                _blinkTimer = 0.0f;
                _isArrived = false;
            }
            else {
                _blinkTimer -= Time.deltaTime;

                // Toggles visibility every 0.2 s. For example, Time.time 1.3 gives 6, which is
                // even, so the banner is hidden; 1.45 gives 7, which is odd, so it is shown.
                if ((int)( Time.time * 5.0f ) % 2 == 0) {
                    _strikeObj.SetActive(false);
                }
                else {
                    _strikeObj.SetActive(true);
                }
            }
        }
    }

    void OnArrivedStrikeObj() {
        // Disabling the tween at its end keeps the banner at x 55 while it blinks.
        _strikeObjTweenPos.enabled = false;
        _isArrived = true;
    }

    void OnButtonClick_Sound()
    {
        bool bIsSoundOn = AppInstance.Instance._GameData.IsSoundOn();
        if (bIsSoundOn)
        {
            _GameObject_Sound_On.SetActive(false);
            _GameObject_Sound_Off.SetActive(true);
        }
        else
        {
            _GameObject_Sound_On.SetActive(true);
            _GameObject_Sound_Off.SetActive(false);
        }

        AppInstance.Instance._GameData.SetSoundOn(!bIsSoundOn);
    }

    public void SetHighScore( int score ) {
        if (null != _highScoreObj) {
            UISpriteNumber uiScore = _highScoreObj.transform.FindChild("highScore_count").GetComponent<UISpriteNumber>();
            if (null == uiScore) {
                return;
            }

            uiScore.number = score;
        }
    }

    public void SetSpinValue(float value)
    {
        _UISprite_SpineGauge.fillAmount = value;
        // The multiplier label reads GameInfo._SpinMultiplyScore, not the argument; value only
        // drives the gauge fill.
        _UISpriteNumber_SpinMultiple.number = GameInfo._SpinMultiplyScore;
    }

    // 킬 카운트 숫자
    public void SetKill(int Kill)
    {
        _UISpriteNumber_Kill.number = Kill;

        // The kill transformer is cleared and stopped before new events are added, so each call
        // builds the pop from scratch.
        _Scale_KillNumber.OnResetCallback();
        _Scale_KillNumber.OnResetEvent();
        _Scale_KillNumber.OnStop();

        // Scale pop: 0.8 at 0, 1.6 at 0.05 s and back to 1.0 at 0.1 s; Update applies it to all
        // three axes.
        TransformerEvent_Scalar KE = null;
        KE = new TransformerEvent_Scalar(0.0f, 0.8f);
        _Scale_KillNumber.AddEvent(KE);
        KE = new TransformerEvent_Scalar(0.05f, 1.6f);
        _Scale_KillNumber.AddEvent(KE);
        KE = new TransformerEvent_Scalar(0.1f, 1.0f);
        _Scale_KillNumber.AddEvent(KE);

        _Scale_KillNumber.OnPlay();
    }

    public void SetVisible_SpineGauge(bool IsVisible)
    {
        _GameObject_SpineGauge.SetActive(IsVisible);
    }

    public void SetStrike(int Strike)
    {
        // Restarts the slide and blink: the banner shows, the tween runs toward x 55, the
        // countdown resets to 3 s and the alpha keyframes replay. The banner shows
        // GameInfo._strikeScore, while Strike becomes the corner count.
        _strikeObj.gameObject.SetActive( true );
        _strikeObjTweenPos.enabled = true;
        _UISpriteNumber_Strike.number = GameInfo._strikeScore;
        _blinkTimer = 3.0f;
        _Alpha_Strike.OnStop();
        _Alpha_Strike.OnPlay();

        // If no sound info is found, the strike plays silently.
        ExcelData_SoundInfo rInfo = ExcelDataManager.Instance.GetExcelData<ExcelData_Sound>().FindSoundInfo(19);
        if ( null != rInfo )
        {
            AppInstance.Instance._SoundPlayer.EffSoundPlay(rInfo._FileName);
        }

        SetStrikeCnt( Strike );
    }

    public void SetStrikeCnt( int count ) {
        // The counter updates only when StrikeUI exists and has a strikeCnt number; otherwise
        // _strikeCnt keeps its old value.
        if (null != _stikeCntObj) {
            UISpriteNumber uiScore = _stikeCntObj.transform.FindChild("strikeCnt").GetComponent<UISpriteNumber>();
            if (null == uiScore) {
                return;
            }

            uiScore.number = count;
            _strikeCnt = count;
        }
    }

    void OnDone_Strike(TransformerEvent eventValue)
    {
        _UISpriteNumber_Strike.gameObject.SetActive(false);
    }
}
