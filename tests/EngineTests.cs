using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

[CollectionDefinition("Engine", DisableParallelization = true)]
public class EngineCollection { }

// The engine stand-in's rules the game's scripts rest on and no job test reaches: coroutine timing
// under the pause, and the camera conversions and LandScape raycasts of touches and HUD marks.
[Collection("Engine")]
public class EngineTests
{
	public EngineTests()
	{
		EngineHost.PlayerPrefsPath = Path.Combine(Path.GetTempPath(), "engine-tests-prefs.json");
		File.Delete(EngineHost.PlayerPrefsPath);
		EngineHost.ResourcesRoot = Path.Combine(System.AppContext.BaseDirectory, "Resources");
		EngineHost.Reset();
		AndroidDevice.Reset();
	}

	class Waiter : MonoBehaviour
	{
		public float ResumedAt = -1f;
		IEnumerator Start() { yield return new WaitForSeconds(0.5f); ResumedAt = Time.time; }
	}

	// EnemyManager's and AnimEventHandler's trap-fall coroutines wait this way at game over.
	[Fact]
	public void WaitForSeconds_CountsScaledTime_AsThePausedGameRelies()
	{
		Waiter w = new GameObject("w").AddComponent<Waiter>();
		EngineHost.RunSeconds(0.4f);
		Time.timeScale = 0f;                            // AppInstance.OnApplicationPause(true)
		EngineHost.RunSeconds(1f);
		Assert.Equal(-1f, w.ResumedAt);
		Time.timeScale = 1f;
		EngineHost.RunSeconds(0.2f);
		Assert.InRange(w.ResumedAt, 0.5f, 0.5f + EngineHost.FrameStep + 0.001f);
	}

	[Fact]
	public void TouchRay_FromTheCamera_HitsOnlyTheLandScapeLayer()
	{
		EngineHost.LoadFirstScene("InGameAfter");
		Camera cam = Camera.main;
		cam.transform.position = new Vector3(0, 500, -400);
		cam.transform.rotation = Quaternion.Euler(50, 0, 0);

		GameObject floor = new GameObject("Floor");
		floor.layer = LayerMask.NameToLayer("LandScape");
		floor.AddComponent<BoxCollider>().size = new Vector3(1000, 10, 1000);
		GameObject crate = new GameObject("Crate");                 // Default layer, above the floor
		crate.transform.position = new Vector3(0, 100, 0);
		crate.AddComponent<BoxCollider>().size = new Vector3(50, 50, 50);

		Assert.Equal(5f, Helper.GetLandScapeHeight(0, 0), 3);      // the crate is not LandScape
		Vector3 target = new Vector3(30, 5, 60);
		Vector3 viewport = cam.WorldToViewportPoint(target);
		Vector3 screen = new Vector3(viewport.x * Screen.width, viewport.y * Screen.height, 0f);
		Assert.True(Vector3.Distance(target, cam.ViewportToWorldPoint(viewport)) < 0.01f);
		RaycastHit hit;
		Assert.True(Physics.Raycast(cam.ScreenPointToRay(screen), out hit, 1000000f, 1 << LayerMask.NameToLayer("LandScape")));
		Assert.True(Vector3.Distance(target, hit.point) < 0.01f);
	}
}
