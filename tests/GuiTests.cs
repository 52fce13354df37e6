using System;
using System.IO;
using UnityEngine;
using Xunit;

// Job 4 (help) and job 29 (back key), and GUI_Manager's slot rules, from the start (Logo scene) to
// the title menu, on the shipped panel prefabs (src/Resources/GUI/Prefabs).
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

	// Job 4.
	[Fact]
	public void HelpButtonOpensHelp_AroundShowsItsPicture_XClosesIt()
	{
		Assert.StartsWith("tapped", NGUIHost.Tap("Button_Help"));
		GUI_Help help = Panels.GetScript<GUI_Help>(eGUIPanel_OnlyOne.Help);
		UITexture picture = Helper.FindChildGameObject(help.gameObject, "Button_Around").GetComponent<UITexture>();
		Assert.Null(picture.mainTexture);
		NGUIHost.Tap("Button_Around");
		Assert.Equal("Help_01", picture.mainTexture.name);	// through the clone's own tweenTarget
		NGUIHost.Tap("Button_X");
		Assert.Null(Panels.GetScript<GUI_Help>(eGUIPanel_OnlyOne.Help));
		Assert.Equal(0, Count("Help"));
	}

	[Fact]
	public void OneSlotHoldsOnePanel_MultiPanelsAreKeyedById()
	{
		GUI_Help help = Panels.Attach_ToModal<GUI_Help>(eGUIPanel_OnlyOne.Help);
		Assert.Same(help, Panels.Attach_ToModal<GUI_Help>(eGUIPanel_OnlyOne.Help));
		Assert.Equal(1, Count("Help"));
		Panels.DeAttach(eGUIPanel_OnlyOne.Help);
		Assert.Equal(0, Count("Help"));
		Assert.Equal(1, Count("Menu"));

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

	// SoundPlayer: a one-shot effect on the shared effect source leaves a looping effect looping.
	[Fact]
	public void OneShotEffectKeepsTheLoopingEffectLooping()
	{
		AppInstance.Instance._SoundPlayer.EffSoundPlay("Ene_Hit", true);
		AppInstance.Instance._SoundPlayer.EffSoundPlay("Button_Click");
		Run(2);
		Assert.True(AppInstance.Instance.gameObject.audio.isPlaying);
	}
}
