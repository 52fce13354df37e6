using System.Collections;
using System.IO;
using UnityEngine;
using Xunit;

[CollectionDefinition("Engine", DisableParallelization = true)]
public class EngineCollection { }

// The engine stand-in under the game's own scripts: the scene start, Unity's null rule for
// destroyed objects, prefabs from Resources and Instantiate, coroutine timing, camera and raycasts.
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

	[Fact]
	public void LogoScene_StartsTheGame_AndItsLoadOfInitKeepsOnlyDontDestroyOnLoadObjects()
	{
		EngineHost.LoadFirstScene(GameDefine._StrSceneName[0]);
		Logo logo = (Logo)Object.FindObjectOfType(typeof(Logo));
		Assert.NotNull(logo);
		EngineHost.Frame();                             // Scene.Start: AppInstance, Logo.Initialize
		Assert.Equal(logo, AppInstance.Instance._SceneManager.GetScene_Logo());

		EngineHost.RunSeconds(6f);                      // logo tweens, tables, then LoadLevel("Init")
		Assert.Equal("Init", Application.loadedLevelName);
		Assert.True(logo == null);                      // destroyed with the Logo scene
		Assert.NotNull(GameObject.Find("AppInstance")); // DontDestroyOnLoad
		Assert.NotNull(Object.FindObjectOfType(typeof(Init)));
		Assert.Equal("MainCamera", Camera.main.tag);
		Assert.Empty(EngineHost.Exceptions);
	}

	[Fact]
	public void Destroy_TakesEffectAtTheEndOfTheFrame_ThenTheObjectEqualsNull()
	{
		GameObject go = new GameObject("GameObject_EventInfo");
		EventInfoPack pack = go.AddComponent<EventInfoPack>();
		Object.Destroy(go);
		Assert.True(go != null && pack != null);        // still alive during this frame
		EngineHost.Frame();
		Assert.True(go == null);
		Assert.True(pack == null);
		Assert.Null(GameObject.Find("GameObject_EventInfo"));
	}

	[Fact]
	public void PrefabFromResources_IsAnInactiveTemplate_AndInstantiateRepointsReferencesIntoTheCopy()
	{
		string root = Path.Combine(Path.GetTempPath(), "engine-tests-res");
		Directory.CreateDirectory(Path.Combine(root, "GUI", "Prefabs"));
		File.WriteAllText(Path.Combine(root, "GUI", "Prefabs", "WaveCnt.json"), @"{""type"":""GameObject"",""name"":""WaveCnt"",
			""children"":[
			  {""name"":""Atlas"",""components"":[{""type"":""UIAtlas""}]},
			  {""name"":""Number"",""position"":[10,20,0],""components"":[
			     {""type"":""UISpriteNumber"",""mAtlas"":{""$path"":""Atlas""},""mSpacing"":3}]}]}");
		EngineHost.ResourcesRoot = root;

		GameObject prefab = (GameObject)Resources.Load("GUI/Prefabs/WaveCnt");
		Assert.Same(prefab, Resources.Load("GUI/Prefabs/WaveCnt", typeof(GameObject)));
		Assert.Null(GameObject.Find("WaveCnt"));        // not in the scene
		GameObject a = (GameObject)Object.Instantiate(prefab);
		GameObject b = (GameObject)Object.Instantiate(prefab);

		UISpriteNumber na = a.transform.FindChild("Number").GetComponent<UISpriteNumber>();
		Assert.Equal("WaveCnt(Clone)", a.name);
		Assert.Same(a.transform.FindChild("Atlas").GetComponent<UIAtlas>(), na.atlas);
		Assert.NotSame(na.atlas, b.transform.FindChild("Number").GetComponent<UISpriteNumber>().atlas);
		Assert.Equal(3, na.mChangeSpacing);
		Assert.Equal(new Vector3(10, 20, 0), na.transform.position);
		Assert.Null(Resources.Load("GUI/Prefabs/Missing"));
	}

	class Waiter : MonoBehaviour
	{
		public float ResumedAt = -1f;
		IEnumerator Start() { yield return new WaitForSeconds(0.5f); ResumedAt = Time.time; }
	}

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
		Vector3 screen = cam.WorldToScreenPoint(target);
		Vector3 viewport = cam.WorldToViewportPoint(target);
		Assert.Equal(screen.x / Screen.width, viewport.x, 4);
		Assert.True(Vector3.Distance(target, cam.ViewportToWorldPoint(viewport)) < 0.01f);
		RaycastHit hit;
		Assert.True(Physics.Raycast(cam.ScreenPointToRay(screen), out hit, 1000000f, 1 << LayerMask.NameToLayer("LandScape")));
		Assert.True(Vector3.Distance(target, hit.point) < 0.01f);
		Assert.Same(floor.transform, hit.transform);
	}
}
