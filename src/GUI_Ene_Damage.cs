/*
 * Shows a floating damage number above a character and removes it after two seconds. Initialize
 * places it and starts the timer, Update advances the timer, and the completion callback detaches
 * the panel by its owner id.
 */
using UnityEngine;

public class GUI_Ene_Damage : MonoBehaviour
{
	private object _Object_ID;

	private UISpriteNumber _UISpriteNumber_Damage;

	private Transformer_Scalar _Timer_Delete = new Transformer_Scalar(0f);

	public void Initialize(object object_ID, int Damage)
	{
		this._Object_ID = object_ID;
		Character character = this._Object_ID as Character;
		GameObject gameObject = Helper.FindChildGameObject(base.gameObject, "Number_Damage");
		this._UISpriteNumber_Damage = gameObject.GetComponent<UISpriteNumber>();
		if (character != null)
		{
			Vector3 position = character.GetPosition();
			// Lifts the anchor 10 units above the character's height. It then goes from world
			// space to viewport with the main camera and back out through the UI camera, so the
			// number lines up on screen.
			position.y += character.GetHeight() + 10f;
			Camera main = Camera.main;
			Vector3 position2 = main.WorldToViewportPoint(position);
			Vector3 position3 = AppInstance.Instance._GUI_Manager.GetUIRootCamera().ViewportToWorldPoint(position2);
			// Z is zeroed so the label sits on the UI plane.
			position3.z = 0f;
			base.gameObject.transform.position = position3;
		}
		this._UISpriteNumber_Damage.number = Damage;
		TransformerEvent_Scalar transformerEvent_Scalar = null;
		transformerEvent_Scalar = new TransformerEvent_Scalar(2f, 0f);
		this._Timer_Delete.AddEvent(transformerEvent_Scalar);
		this._Timer_Delete.SetCallback(null, new Transformer.OnCompleteEventDone(this.OnDone_Delete));
		this._Timer_Delete.OnPlay();
	}

	private void Update()
	{
		this._Timer_Delete.Update(Time.deltaTime);
	}

	private void OnDone_Delete(TransformerEvent eventValue)
	{
		// Detaches by the same id given to Initialize, so only this character's label is removed.
		AppInstance.Instance._GUI_Manager.DeAttach(this._Object_ID, eGUIPanel_Multi.Ene_Damage);
	}
}
