using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Job 7 (video ad for +2 shields) and job 26 (offline notice) through the game's own code, from
// the start scene to the menu, with the device stand-in behind AndroidJavaObject.
[Collection("Engine")]
public class DeviceTests : GameRunner
{
	public DeviceTests() { EngineHost.RunSeconds(1f); }

	static GUI_Menu Menu
	{
		get
		{
			return AppInstance.Instance == null || AppInstance.Instance._GUI_Manager == null ? null
				: AppInstance.Instance._GUI_Manager.GetScript<GUI_Menu>(eGUIPanel_OnlyOne.Menu);
		}
	}

	static int Shields { get { return AppInstance.Instance._GameData.GetShieldCount(); } }

	[Fact]
	public void WatchingTheVideoAdGivesTwoShields()
	{
		int before = Shields;

		NGUIHost.Tap("Button_Shield_Get");
		EngineHost.RunSeconds(AndroidDevice.VideoSeconds + 1f);

		Assert.Contains(EngineHost.Log, l => l.Contains("[device] showVideoAds(1) -> True"));
		Assert.Equal(before + 2, Shields);
		Assert.Equal(before + 2, PlayerPrefs.GetInt("sldc"));		// NGUI_Helper.PlusShieldCount saves,
		Assert.Equal(before + 2, Helper.FindChildGameObject(Menu.gameObject, "Number_Shield").GetComponent<UISpriteNumber>().number);
		Assert.Contains("Thanks !!", EngineHost.Describe());		// refreshes the menu and tells
		Assert.Equal(1f, Time.timeScale);
	}

	[Fact]
	public void OfflineShowsTheNoticeAndNoAd()
	{
		int before = Shields;

		AndroidDevice.SetOnline(false);
		EngineHost.RunSeconds(0.5f);
		Assert.False(AppInstance.Instance._IsNetworkConnected);

		NGUIHost.Tap("Button_Shield_Get");
		EngineHost.RunSeconds(AndroidDevice.VideoSeconds + 1f);

		Assert.DoesNotContain(EngineHost.Log, l => l.Contains("[device] showVideoAds"));
		Assert.Contains("Offline Error", EngineHost.Describe());
		Assert.Equal(before, Shields);
	}
}
