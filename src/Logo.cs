/*
 * Creates the spreadsheet data instance and shows the logo panel. Once that data has loaded,
 * OnExcelDataLoadingComplete creates the app singletons and sends the user key and ranking
 * requests, and OnDone_Logo moves to the init scene.
 */
using UnityEngine;

public class Logo : Scene
{
	
	public Shader				_Shader_ParticleAlphaBlended;
	public Shader				_Shader_SoftEdgeUnlit;
	public Shader				_Shader_UnlitTexture;
	public Shader				_Shader_TransparentColored;
	public Shader				_Shader_ParticleAdditive;
	public Shader				_Shader_MobileParticleAdditive;
	
	public override void	Initialize()
	{
		AppInstance.Instance._SceneManager.SetCurrSceneType(eSceneType.eSceneType_Logo);

		ExcelDataManager.CreateInstance();

		AppInstance.Instance._GUI_Manager.Attach<GUI_Logo>(eGUIPanel_OnlyOne.Logo);
	}

	public override void	Destroy()
	{
		
	}
	
	public void	OnExcelDataLoadingComplete()
	{
		AppInstance.Instance.CreateSingleton();
		
		AppInstance.Instance._WebServerCallManager.Rq_User_Key();
		// The ranking request passes the server key along with the first two stored in-game result
		// scores, so that scores array needs at least two entries.
		AppInstance.Instance._WebServerCallManager.Rq_T_Ranking
		(
		    AppInstance.Instance._ServerData._Key,
		    AppInstance.Instance._GameData._InGameResult_Scores[0],
		    AppInstance.Instance._GameData._InGameResult_Scores[1]
		);
	}	

	public void	OnDone_Logo()
	{
		AppInstance.Instance._SceneManager.ChangeScene(eSceneType.eSceneType_Init, false);
	}
}
