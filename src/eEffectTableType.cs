/// <summary>
/// Effect table kinds 0 to 4, with eEffectTable_Max equal to 5, the member count.
/// </summary>
public enum eEffectTableType
{
    eEffectTable_Weapon,
    eEffectTable_Stone,
    eEffectTable_Item,
    eEffectTable_Hero,
    eEffectTable_Enemy,

    eEffectTable_Max,
}
