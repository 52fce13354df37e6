/*
 * Animates a character's scale from a current value to a target value in three equal steps over
 * 0.6 seconds of game time, and ends the event when the animation finishes. The constructor fills
 * a keyframe timeline and starts it. Each Update advances that timeline, then copies the resulting
 * scale to the character and, when one exists, to the in-game controller's around-player object.
 */
using UnityEngine;
/// <summary>
/// Game event body size.
/// </summary>
public class GameEvent_BodySize : GameEvent
{
	private Character					_Character;

	/// <summary>
	/// Keyframe timeline for the scale, created with 1 as its starting value and filled with keys
	/// by the constructor.
	/// </summary>
	private Transformer_Scalar			_Scale				= new Transformer_Scalar(1f);

	
	public GameEvent_BodySize( Character character, float CurrScale, float TransScale )
	{
		_Character = character;

		// One third of the total change, for example CurrScale 1 and TransScale 0.7 give -0.1, so
		// the keys step 1, 0.9, 0.8, 0.7.
		float fTransValue = ( TransScale - CurrScale ) / 3f;

		TransformerEvent_Scalar transformEvent = null;
		// Keys come in pairs that share a time but differ in value, so the scale holds each level
		// between keys and switches level at 0.2, 0.4 and 0.6 seconds.
		transformEvent = new TransformerEvent_Scalar( 0f, CurrScale );
		_Scale.AddEvent( transformEvent );
		transformEvent = new TransformerEvent_Scalar( 0.2f, CurrScale );
		_Scale.AddEvent( transformEvent );
		transformEvent = new TransformerEvent_Scalar( 0.2f, CurrScale + fTransValue );
		_Scale.AddEvent( transformEvent );
		transformEvent = new TransformerEvent_Scalar( 0.4f, CurrScale + fTransValue );
		_Scale.AddEvent( transformEvent );
		transformEvent = new TransformerEvent_Scalar( 0.4f, CurrScale + fTransValue * 2f );
		_Scale.AddEvent( transformEvent );
		transformEvent = new TransformerEvent_Scalar( 0.6f, CurrScale + fTransValue * 2f );
		_Scale.AddEvent( transformEvent );
		transformEvent = new TransformerEvent_Scalar( 0.6f, TransScale );
		_Scale.AddEvent( transformEvent );
		
		// When the timeline finishes, OnDone_BodySize ends this game event through OnDone.
		_Scale.SetCallback( null, OnDone_BodySize );		
		_Scale.OnPlay();
	}
	
	public override void Update()
	{
		// Time is scaled by this character's game process speed, so the animation runs slower or
		// faster with that character.
		_Scale.Update(Time.deltaTime * Helper.GetCharacterGameProcessSpeed( _Character ) );

		float scale = _Scale.GetCurScalar();
		_Character.SetScale( scale );		

		InGameController_Normal inGameController = AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameController() as InGameController_Normal;
		Player_Around player_around = inGameController.GetPlayer_Around();
		if ( player_around != null )
		{
			player_around.SetScale( scale );
		}
	}
	
	public override void OnDestroy()
	{
	}
	
	public void OnDone_BodySize( TransformerEvent eventValue )
	{
		OnDone();
	}
}
