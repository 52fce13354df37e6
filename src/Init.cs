/*
 * Sets up the menu scene. It creates the spreadsheet data instance and attaches the back and menu
 * panels, and it starts looping background sound from sound info 1 if that row exists. It also
 * adds the debug panel when GameDefine enables it, starts the Facebook init, and shows an
 * interstitial ad when IsTryInGame is true.
 */
using UnityEngine;

public class Init : Scene
{
	/// <summary>
	/// These shader fields are not read anywhere in this class.
	/// </summary>
	public Shader				_Shader_ParticleAlphaBlended;
	public Shader				_Shader_SoftEdgeUnlit;
	public Shader				_Shader_UnlitTexture;
	public Shader				_Shader_TransparentColored;
	public Shader				_Shader_ParticleAdditive;
	public Shader				_Shader_MobileParticleAdditive;
	
	public override void	Initialize()
	{
		AppInstance.Instance._SceneManager.SetCurrSceneType(eSceneType.eSceneType_Init);

		ExcelDataManager.CreateInstance();
		AppInstance.Instance._GUI_Manager.Attach(eGUIPanel_OnlyOne.Init_Back);
		
		
		AppInstance.Instance._GUI_Manager.Attach<GUI_Menu>(eGUIPanel_OnlyOne.Menu);
		
		//Sound
		ExcelData_SoundInfo info = ExcelDataManager.Instance.GetExcelData<ExcelData_Sound>().FindSoundInfo(1);
		if (info != null)
			AppInstance.Instance._SoundPlayer.BackGroundSoundPlay(info._FileName, true);	

		if ( GameDefine._IsDebugScreen )
		{
			AppInstance.Instance._GUI_Manager.Attach<GUI_Debug>(eGUIPanel_OnlyOne.Debug);
		}
		
		AppInstance.Instance._fbManager.initializeFaceBookInit();

		if ( AppInstance.Instance._GameData.IsTryInGame() )
		{
			AppInstance.Instance._InterstitialAdsManager.Show_ForLogoScene();
		}
	}

	public override void	Destroy()
	{
	}
}
