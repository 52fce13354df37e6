/*
 * Waits two seconds after a game over, then opens either the result screen or the continue prompt.
 * Each prompt doubles the shield cost of the next one.
 */
using UnityEngine;

public class GUI_GameOver : MonoBehaviour
{
	private Transformer_Scalar _Timer = new Transformer_Scalar(0f);

	private void Awake()
	{
		TransformerEvent_Scalar transformerEvent_Scalar = null;
		transformerEvent_Scalar = new TransformerEvent_Scalar(2f, 0f);
		this._Timer.AddEvent(transformerEvent_Scalar);
		this._Timer.SetCallback(null, new Transformer.OnCompleteEventDone(this.OnDone_Timer));
		this._Timer.OnPlay();
		GUI_InGame script = AppInstance.Instance._GUI_Manager.GetScript<GUI_InGame>(eGUIPanel_OnlyOne.InGame);
		if (script != null)
		{
			// Hides the in-game gauge while the game-over panel shows.
			script.SetVisible_SpineGauge(false);
		}
	}

	private void Update()
	{
		this._Timer.Update(Time.deltaTime);
	}

	public void OnDone_Timer(TransformerEvent eventValue)
	{
		Debug.Log(eventValue.ToString() + " , OnDone_Timer");
		GameInfo._IsGameOver = true;
		// An ad continue leads straight to the result and menu panels, and the flag is cleared for
		// the next game.
		if (GameInfo._AdsContinue)
		{
			AppInstance.Instance._GUI_Manager.Attach<GUI_GameResult>(eGUIPanel_OnlyOne.GameResult);
			AppInstance.Instance._GUI_Manager.Attach<GUI_Menu>(eGUIPanel_OnlyOne.Menu).SetIsInitScene(false);
			GameInfo._AdsContinue = false;
		}
		else
		{
			GUI_Continue gUI_Continue = AppInstance.Instance._GUI_Manager.Attach<GUI_Continue>(eGUIPanel_OnlyOne.Continue);
			// The cost is capped at 128 before use and then doubled for next time. Costs 1, 2, 4 …
			// reach 128 and stay there, and a cost of 100 becomes 200, which the next game over
			// caps to 128.
			if (GameInfo._ShieldConsumeCount > 128)
			{
				GameInfo._ShieldConsumeCount = 128;
			}
			gUI_Continue.Initialize(GameInfo._ShieldConsumeCount);
			if (GameInfo._ShieldConsumeCount < 128)
			{
				GameInfo._ShieldConsumeCount <<= 1;
			}
		}
		// Both InGame and this panel are removed on either path.
		AppInstance.Instance._GUI_Manager.DeAttach(eGUIPanel_OnlyOne.InGame);
		AppInstance.Instance._GUI_Manager.DeAttach(eGUIPanel_OnlyOne.GameOver);
	}
}
