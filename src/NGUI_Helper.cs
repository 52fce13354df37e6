using UnityEngine;

/// <summary>
/// Small helpers over NGUI used by the panels.
/// </summary>
public static class NGUI_Helper
{
	/// <summary>
	/// Adds target.method (private methods too) to the onClick list of the UIButton on the child
	/// named childName anywhere under root.
	/// </summary>
	public static void	SetCallback_UIButton(GameObject root, string childName, MonoBehaviour target, string method)
	{
		GameObject Child = Helper.FindChildGameObject(root, childName);
		Child.GetComponent<UIButton>().onClick.Add(new EventDelegate(target, method));
	}

	/// <summary>
	/// Adds shields (saved at once), refreshes the open panels that show the count, and when show
	/// is true tells the player in a message box (one box per text).
	/// </summary>
	public static void	PlusShieldCount(int count, string message, bool show)
	{
		AppInstance.Instance._GameData.PlusShieldCount(count);

		GUI_Menu Menu = AppInstance.Instance._GUI_Manager.GetScript<GUI_Menu>(eGUIPanel_OnlyOne.Menu);
		if (null != Menu)
		{
			Menu.UpdateShieldCount();
		}

		GUI_Continue Continue = AppInstance.Instance._GUI_Manager.GetScript<GUI_Continue>(eGUIPanel_OnlyOne.Continue);
		if (null != Continue)
		{
			Continue.UpdateShieldCount();
		}

		if (show)
		{
			// Callers without a message of their own (a Facebook post) still get told what they won.
			string Text = message;
			if (string.IsNullOrEmpty(Text))
			{
				Text = string.Format(" +{0} Shield ", count);
			}

			GUI_NotifyMessage Notify = AppInstance.Instance._GUI_Manager.Attach_ToModal<GUI_NotifyMessage>(Text, eGUIPanel_Multi.NotifyMessage);
			Notify.Initialize(Text, Text, GUI_NotifyMessage.eMessageBoxStyle.eMB_Ok);
		}
	}
}
