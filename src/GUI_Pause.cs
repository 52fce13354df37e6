/*
 * Opening the panel freezes the game; the play button closes it, restores time and clears the
 * download flag.
 */
using UnityEngine;

public class GUI_Pause : MonoBehaviour {
    public UIButton _UIButton_Play;

    void Awake()
    {
        GameInfo._IsInGamePause = true;
        // With timeScale at 0, Time.deltaTime is 0, so Update-driven timers elsewhere stop
        // advancing.
        Time.timeScale = 0.0f;

        NGUI_Helper.SetCallback_UIButton(gameObject, "Button_Play", this, "OnButtonClick_Play");
    }

    public void OnButtonClick_Play()
    {
        AppInstance.Instance._GUI_Manager.DeAttach(eGUIPanel_OnlyOne.Pause);
        GameInfo._IsInGamePause = false;
        Time.timeScale = 1.0f;

        if (GameInfo._isDownLoad) {
            GameInfo._isDownLoad = false;
        }
    }
}
