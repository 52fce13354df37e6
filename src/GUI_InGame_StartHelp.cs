/*
 * Starts the play-time log timer and the debug console, then each frame pins this panel to the
 * player's screen position.
 */
using UnityEngine;

public class GUI_InGame_StartHelp : MonoBehaviour {
	void Awake()
    {
        AppInstance.Instance._Flurry_Log.Log_Timer_Start(eFlurryData.New01_InGame_Play_Time);

        // 도움말에서만 Console이 켜지도록
        AppInstance.Instance._DebugScreen.SetInGameStart();
    }
    void Update()
    {
        Character_Player rPlayer = AppInstance.Instance._CharacterManager.GetCharacter_Player();

        if (null != rPlayer)
        {
            Vector3 WorldPos = rPlayer.GetPosition();
            // Converts from the main camera's world space to viewport space, then through the UI
            // camera back to world space; z is zeroed so the panel stays on the UI plane.
            Vector3 ViewPortPos = Camera.main.WorldToViewportPoint(WorldPos);

            Vector3 rPos = AppInstance.Instance._GUI_Manager.GetUIRootCamera().ViewportToWorldPoint(ViewPortPos);
            rPos.z = 0.0f;

            gameObject.transform.position = rPos;
        }
    }
}
