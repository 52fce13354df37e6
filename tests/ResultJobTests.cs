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
		Run(11);
		var ctl = (InGameController_Normal)AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameController();
		var ball = ctl.GetBallObject();
		_Out.WriteLine("state " + ball.GetBallState() + " visible " + ball.IsVisible() + " pause " + GameInfo._IsInGamePause + " over " + GameInfo._IsGameOver);
		var ray = Camera.main.ScreenPointToRay(new Vector3(360, 900, 0));
		RaycastHit hit;
		_Out.WriteLine("ray " + ray.origin + ray.direction + " hit " + Physics.Raycast(ray, out hit, 100000f, 1 << LayerMask.NameToLayer("LandScape")) + " " + hit.point);
		_Out.WriteLine("touch " + (UICamera.currentTouch == null ? "null" : "" + UICamera.currentTouch.current));
	}
}
