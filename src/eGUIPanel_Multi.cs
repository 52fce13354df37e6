/// <summary>
/// Two panel kinds, Ene_Damage at 0 and NotifyMessage at 1, with Max at 2.
/// </summary>
public enum eGUIPanel_Multi
{
    Ene_Damage,
    NotifyMessage,

    Max,
}
