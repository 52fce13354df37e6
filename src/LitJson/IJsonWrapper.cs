#region Header
/**
 * IJsonWrapper.cs
 *   Interface that represents a type capable of handling all kinds of JSON
 *   data. This is mainly used when mapping objects through JsonMapper, and
 *   it's implemented by JsonData.
 **/
#endregion




namespace LitJson {
/// <summary>
/// Takes no arguments, so the factory alone chooses which IJsonWrapper implementation gets built.
/// </summary>
public delegate IJsonWrapper WrapperFactory ();

}
namespace NativeDialogModes
{
	public enum eModes
	{
		WEBVIEW_DIALOG_MODE = 0,
		FAST_APP_SWITCH_SHARE_DIALOG = 1
	};
}
