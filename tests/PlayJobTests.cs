using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

// Jobs 9-14 (PLAN.md "Scope"): a game started from the menu's Play button, played through touches
// as play/ feeds them, on the shipped tables, prefabs and wave files.
[Collection("Engine")]
public class PlayJobTests : GameRunner
{
	static InGame Scene { get { return AppInstance.Instance._SceneManager.GetScene_InGame(); } }
	static InGameController_Normal Controller { get { return Scene.GetInGameController() as InGameController_Normal; } }
	static BallObject Ball { get { return Controller.GetBallObject(); } }
	static Character_Player Hero { get { return AppInstance.Instance._CharacterManager.GetCharacter_Player(); } }
	static GUI_InGame Hud { get { return Panels.GetScript<GUI_InGame>(eGUIPanel_OnlyOne.InGame); } }

	// Menu -> Play -> loading -> start sequence, until the first wave is built (InGameStart).
	static void StartGame()
	{
		Tap("Button_Play");
		RunUntil(() => Panels.GetScript<GUI_InGame_StartHelp>(eGUIPanel_OnlyOne.InGame_StartHelp) != null, 10, "the game did not start");
	}

	static void Touch(TouchPhase phase, float x, float y) { EngineHost.Touch(phase, new Vector2(x, y)); EngineHost.Frame(); }

	// Press, drag and release on the floor (the lower half of the screen).
	static void Swipe(float x0, float x1, float y)
	{
		Touch(TouchPhase.Began, x0, y);
		Touch(TouchPhase.Moved, x1, y);
		Touch(TouchPhase.Ended, x1, y);
	}

	static List<Character_Enemy> Living()
	{
		List<Character_Enemy> list = new List<Character_Enemy>();
		EnemyManager enemies = AppInstance.Instance._EnemyManager;
		for (int i = 0; i < enemies.GetNumCharacter_Visible(); ++i)
		{
			Character_Enemy e = enemies.GetCharacter_Visible(i);
			if (e.GetAction_Pattern().GetActionPatternType() != eActionPatternType.eActionPattern_Die) list.Add(e);
		}
		return list;
	}

	[Fact]
	public void Probe()
	{
		StartGame();
		Run(1f);
		List<Character_Enemy> living = Living();
		Console.WriteLine("living " + living.Count);
		foreach (Character_Enemy e in living) e.SetCurrHP_Ball(0);
		Console.WriteLine("strike " + GameInfo._strikeCount + " score " + AppInstance.Instance._GameData._InGameResult_CurrScore + " living " + Living().Count);
	}
}
