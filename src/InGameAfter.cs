/*
 * Stops the background sound and starts a 0.3 second scalar timer, then changes back to the
 * in-game scene when it finishes. Update has to advance the timer for its callback to fire.
 */
using UnityEngine;

public class InGameAfter : Scene
{
	private	Transformer_Scalar	_Timer				= new Transformer_Scalar(0.0f);
	// Use this for initialization

	public override void Initialize ()
	{
		AppInstance.Instance._SceneManager.SetCurrSceneType(eSceneType.eSceneType_InGameAfter);
		
		TransformerEvent_Scalar		eventValue	= null;
		
		// The single event's 0.3 sets the delay. Its value of 0 is not read in this class.
		eventValue						= new TransformerEvent_Scalar(0.3f, 0.0f);
		_Timer.AddEvent					(eventValue);
		_Timer.SetCallback				(null, OnDone_Timer);
		_Timer.OnPlay					();
		
		AppInstance.Instance._SoundPlayer.StopBackGroundSound();

	}
	
	public override void Update()
	{
		_Timer.Update(Time.deltaTime);
	}

	public override void Destroy()
	{
	
	}

	public void	OnDone_Timer(TransformerEvent	eventValue)
	{
		AppInstance.Instance._SceneManager.ChangeScene(eSceneType.eSceneType_InGame, false);
	}
}
