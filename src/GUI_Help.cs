/*
 * Help panel: one button loads a help texture into another button's tween target, and the other
 * closes the panel.
 */
using UnityEngine;

public class GUI_Help : MonoBehaviour
{
	private void Awake()
	{
		NGUI_Helper.SetCallback_UIButton(base.gameObject, "Button_Around", this, "OnButtonClick_Around");
		NGUI_Helper.SetCallback_UIButton(base.gameObject, "Button_X", this, "OnButtonClick_X");
	}

	private void OnButtonClick_Around()
	{
		GameObject gameObject = Helper.FindChildGameObject(base.gameObject, "Button_Around");
		UIButton component = gameObject.GetComponent<UIButton>();
		// The texture is set on the tween target's UITexture, not on the button itself.
		UITexture component2 = component.tweenTarget.GetComponent<UITexture>();
		component2.mainTexture = (Resources.Load("GUI/Help/Help_01") as Texture);
	}

	public void OnButtonClick_X()
	{
		AppInstance.Instance._GUI_Manager.DeAttach(eGUIPanel_OnlyOne.Help);
	}
}
