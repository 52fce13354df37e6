using System;
using System.IO;
using UnityEngine;
using Xunit;

// GUI_Manager's rules and the menu's buttons, from the start (Logo scene) to the title menu, on the
// shipped panel prefabs (src/Resources/GUI/Prefabs).
[Collection("Engine")]
public class GuiTests : GameRunner
{

	// Panels of that name under "UI Root(Clone)/Camera", once this frame's destroys are done.
	static int Count(string panel)
	{
		EngineHost.Frame();
		int n = 0;
		foreach (Transform t in GameObject.Find("UI Root(Clone)").transform.FindChild("Camera"))
			if (t.gameObject.name == panel + "(Clone)") n++;
		return n;
	}

	[Fact]
	public void MenuButtonsOpenHelpRankAndLoading()
	{
		Assert.StartsWith("tapped", NGUIHost.Tap("Button_Help"));
		Assert.NotNull(Panels.GetScript<GUI_Help>(eGUIPanel_OnlyOne.Help));
		NGUIHost.Tap("Button_X");
		Assert.Null(Panels.GetScript<GUI_Help>(eGUIPanel_OnlyOne.Help));

		NGUIHost.Tap("Button_Rank");
		Assert.NotNull(Panels.GetScript<GUI_Rank>(eGUIPanel_OnlyOne.Rank));
		NGUIHost.Tap("Button_X");

		NGUIHost.Tap("Button_Play");
		EngineHost.Frame();
		Assert.Equal(eSceneType.eSceneType_InGame, AppInstance.Instance._SceneManager._eCurrSceneType);
		Assert.NotNull(Panels.GetScript<GUI_Loading>(eGUIPanel_OnlyOne.Loading));	// kept across the scene change
		Assert.Null(Panels.GetScript<GUI_Menu>(eGUIPanel_OnlyOne.Menu));
		Assert.Equal(0, Count("Menu"));
		Assert.Equal(1, Count("Loading"));

		EngineHost.RunSeconds(5f);	// InGame detaches Loading once its assets are loaded
		Assert.Null(Panels.GetScript<GUI_Loading>(eGUIPanel_OnlyOne.Loading));
		Assert.NotNull(Panels.GetScript<GUI_InGame>(eGUIPanel_OnlyOne.InGame));
	}

	[Fact]
	public void OneSlotHoldsOnePanelAndGetScriptIsNullAfterDeAttach()
	{
		GUI_Help help = Panels.Attach_ToModal<GUI_Help>(eGUIPanel_OnlyOne.Help);
		Assert.Same(help, Panels.Attach_ToModal<GUI_Help>(eGUIPanel_OnlyOne.Help));
		Assert.Same(help, Panels.GetScript<GUI_Help>(eGUIPanel_OnlyOne.Help));
		Assert.Equal(1, Count("Help"));

		Panels.DeAttach(eGUIPanel_OnlyOne.Help);
		Assert.Null(Panels.GetScript<GUI_Help>(eGUIPanel_OnlyOne.Help));
		Assert.Equal(0, Count("Help"));
		Assert.Equal(1, Count("Menu"));
	}

	[Fact]
	public void MultiPanelsAreKeyedById()
	{
		Panels.Attach_ToModal<GUI_NotifyMessage>("A", eGUIPanel_Multi.NotifyMessage).Initialize("A", "first", GUI_NotifyMessage.eMessageBoxStyle.eMB_Ok);
		Panels.Attach_ToModal<GUI_NotifyMessage>("B", eGUIPanel_Multi.NotifyMessage).Initialize("B", "second", GUI_NotifyMessage.eMessageBoxStyle.eMB_Ok);
		Panels.Attach_ToModal<GUI_NotifyMessage>("A", eGUIPanel_Multi.NotifyMessage).Initialize("A", "first again", GUI_NotifyMessage.eMessageBoxStyle.eMB_Ok);
		Assert.Equal(2, Count("NotifyMessage"));

		Panels.DeAttach("A", eGUIPanel_Multi.NotifyMessage);
		Assert.Equal(1, Count("NotifyMessage"));
		Assert.Contains("second", EngineHost.Describe());
		Assert.DoesNotContain("first", EngineHost.Describe());

		NGUIHost.Tap("OnlyOk/Ok_Button");	// the box closes itself by its id
		Assert.Equal(0, Count("NotifyMessage"));
	}

	[Fact]
	public void BackKeyAsksBeforeQuittingUnlessAnAdShows()
	{
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.Frame();
		Assert.Contains("quit the game", EngineHost.Describe());
		NGUIHost.Tap("Cancel Button");
		Assert.Equal(0, Count("NotifyMessage"));
		Assert.False(EngineHost.QuitRequested);

		Panels._IsChartBoostBackButtonBlock = true;
		EngineHost.PressKey(KeyCode.Escape);
		Assert.Equal(0, Count("NotifyMessage"));

		Panels._IsChartBoostBackButtonBlock = false;
		EngineHost.PressKey(KeyCode.Escape);
		EngineHost.Frame();
		NGUIHost.Tap("OkANDCancel/Ok_Button");
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void PlusShieldCountSavesRefreshesTheMenuAndTells()
	{
		int before = AppInstance.Instance._GameData.GetShieldCount();

		NGUI_Helper.PlusShieldCount(2, "Thanks !!", true);

		Assert.Equal(before + 2, AppInstance.Instance._GameData.GetShieldCount());
		Assert.Equal(before + 2, PlayerPrefs.GetInt("sldc"));
		GameObject menu = Panels.GetScript<GUI_Menu>(eGUIPanel_OnlyOne.Menu).gameObject;
		Assert.Equal(before + 2, Helper.FindChildGameObject(menu, "Number_Shield").GetComponent<UISpriteNumber>().number);
		Assert.Contains("Thanks !!", EngineHost.Describe());
	}
}
