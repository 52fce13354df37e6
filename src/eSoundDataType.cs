/*
 * Enumerates sound clips and data tables with sequential values from zero, each list ending in a
 * sentinel equal to its member count.
 */
using UnityEngine;

public enum eSoundDataType
{
    eSoundData_None,
    eSoundData_BGM_Title,
    eSoundData_BGM_InGame,
    eSoundData_BGM_Result,

    eSoundData_Ene30_Attack,
    eSoundData_Ene_Hit,
    eSoundData_Ene01_Attack,
    eSoundData_Ene_Die,
    eSoundData_Ene_Projectile_Die,
    eSoundData_Stone_Hit,
    eSoundData_InGame_StartMessage,
    eSoundData_Ene_Spin_Hit,
    eSoundData_Wall_Hit,
    eSoundData_Hero_Hit,
    eSoundData_Button_Click,
    eSoundData_Meteo,
    eSoundData_TrapOpen,
    eSoundData_Hero_Falling,
    eSoundData_Hero_Heading,
    eSoundData_Strike,

    /// <summary>
    /// Value 20, one past the last sound; inserting a sound above it shifts this value and all
    /// values after the insertion point.
    /// </summary>
    eSoundData_Max,
}

public enum eTableType
{
    GameBasic_Data,
    Resource_Data,
    Stone_Data,
    Hero_Data,
    Enemy_Data,
    Item_Data,
    Sound_Data,
    Wave_Data,
    Hero_Particle_Data,
    Skill_Stone_Data,
    Skill_Item_Data,
    Skill_Hero_Data,
    Skill_Enemy_Data,
    Enemy_MemoryPool_Data,
    CharacterAnim_Main,
    CharacterAnim_Enemy,
    CharacterAnim_Trap,
    Achieve,

    /// <summary>
    /// Value 18, the number of table kinds listed above it.
    /// </summary>
    eTable_Max
};
