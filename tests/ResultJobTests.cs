using System;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

[Collection("Engine")]
public class ResultJobTests : GameRunner
{
	readonly ITestOutputHelper _Out;
	public ResultJobTests(ITestOutputHelper o) { _Out = o; }

	[Fact]
	public void Scratch()
	{
		Tap("Button_Play");
		RunUntil(() => Panels.GetScript<GUI_Continue>(eGUIPanel_OnlyOne.Continue) != null, 120, "no continue");
		Tap("Button_HideContinue"); Tap("Button_HideContinue");
		RunUntil(() => Panels.GetScript<GUI_GameResult>(eGUIPanel_OnlyOne.GameResult) != null, 5, "no result");
		Run(1);
		Tap("Button_Play");
		for (int f = 0; f < 30 * 12; f++)
		{
			EngineHost.Frame();
			bool st = Panels.GetScript<GUI_InGame_Start>(eGUIPanel_OnlyOne.InGame_Start) != null;
			bool sh = Panels.GetScript<GUI_InGame_StartHelp>(eGUIPanel_OnlyOne.InGame_StartHelp) != null;
			if (f % 5 == 0 || sh) _Out.WriteLine(f + " t=" + Time.time + " ts=" + Time.timeScale + " start=" + st + " help=" + sh + " pause=" + GameInfo._IsInGamePause);
			if (sh) break;
		}
	}
}
