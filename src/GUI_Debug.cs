/*
 * Debug panel whose buttons close it, set the per-kill score bonus to 1000 and add 100 shields.
 */
using UnityEngine;

public class GUI_Debug : MonoBehaviour
{
	private void Awake()
	{
		NGUI_Helper.SetCallback_UIButton(base.gameObject, "Button_Off", this, "OnButtonClick_DebugOff");
		NGUI_Helper.SetCallback_UIButton(base.gameObject, "Button_Score1000Fix", this, "OnButtonClick_Score");
		NGUI_Helper.SetCallback_UIButton(base.gameObject, "Button_ShieldUp", this, "OnButtonClick_Shield");
	}

	private void OnButtonClick_DebugOff()
	{
		AppInstance.Instance._GUI_Manager.DeAttach(eGUIPanel_OnlyOne.Debug);
	}

	private void OnButtonClick_Score()
	{
		// Writes a fixed value, so repeated clicks don't stack the bonus.
		GameInfo._EnemyDiePlusScore = 1000;
	}

	private void OnButtonClick_Shield()
	{
		NGUI_Helper.PlusShieldCount(100, string.Empty, false);
	}
}
