using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

// The NGUI replacement as the game's panels use it: a tween that reaches its end, and an
// EventDelegate calling a private method of the game's own GUI_Menu.
[Collection("Engine")]
public class NguiTests
{
	public NguiTests()
	{
		EngineHost.PlayerPrefsPath = Path.Combine(Path.GetTempPath(), "ngui-tests-" + Guid.NewGuid().ToString("N") + ".json");
		EngineHost.Reset();
	}

	class FinishProbe : MonoBehaviour
	{
		public int Calls;
		public Vector3 PositionAtCall;
		public TweenPosition Tween;

		void Arrived()
		{
			Calls++;
			PositionAtCall = Tween.transform.localPosition;
		}
	}

	// As GUI_InGame's strike banner: slides from -> to, then onFinished runs once.
	[Fact]
	public void TweenAtItsEndFiresOnFinishedOnceWithTheValueAtTo()
	{
		TweenPosition tween = new GameObject("Number_Strike").AddComponent<TweenPosition>();
		tween.from = new Vector3(-700f, 450f, 0f);
		tween.to = new Vector3(55f, 450f, 0f);
		tween.duration = 0.5f;
		FinishProbe probe = new GameObject("Probe").AddComponent<FinishProbe>();
		probe.Tween = tween;
		tween.onFinished.Add(new EventDelegate(probe, "Arrived"));

		EngineHost.RunSeconds(1.5f);

		Assert.Equal(1, probe.Calls);
		Assert.True(probe.PositionAtCall == tween.to, probe.PositionAtCall.ToString());
		Assert.False(tween.enabled);
	}

	// GUI_Menu's banner flip: at the end of the rotation, its private OnFlipImg stops the tween and
	// turns the banner back to the start.
	[Fact]
	public void EventDelegateCallsThePrivateOnFlipImgOfGUI_Menu()
	{
		GameObject panel = new GameObject("Menu");
		panel.SetActive(false);	// no Awake: only the method under test runs
		GUI_Menu menu = panel.AddComponent<GUI_Menu>();
		TweenRotation rot = new GameObject("Button").AddComponent<TweenRotation>();
		rot.to = new Vector3(0f, 180f, 0f);
		rot.duration = 0.5f;
		typeof(GUI_Menu).GetField("_bannerRot", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(menu, rot);
		rot.AddOnFinished(new EventDelegate(menu, "OnFlipImg"));

		EngineHost.RunSeconds(1f);

		Assert.False(rot.enabled);
		Assert.True(rot.transform.localRotation == Quaternion.identity, rot.transform.localRotation.eulerAngles.ToString());
	}
}
