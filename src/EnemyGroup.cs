/*
 * Tracks the live enemies of one wave pattern. The constructor takes the expected enemy count from
 * the wave info, AddCharacter counts arrivals and marks loading complete when the counts meet, and
 * RemoveCharacter drops enemies as they leave. IsRenameEnemy uses the load flag and list size to
 * say whether the group still has enemies. The class also starts an enemy's keep-alive or death
 * effects from its enemy table row, and Update ticks an interaction timer while any enemy is
 * listed.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyGroup
{
    private WavePatternAttribute _WavePatternAttribute = null;

    /// <summary>
    /// Expected enemy count, taken from the wave info in the constructor.
    /// </summary>
    private int _TotalEnemyCount = 0;
    /// <summary>
    /// Counts every add and is never lowered by RemoveCharacter, so completion reflects arrivals
    /// rather than survivors.
    /// </summary>
    private int _EnemyLoadCount = 0;
    private bool _IsEnemyLoadComplete = false;
    //상호작용 중!
    private ExcelData_EnemyDataInfo _EnemyDataInfo_Interaction = null;
    private eActionPatternType _eActionPatternType_Interaction;
    /// <summary>
    /// Advanced only by Update, and only while the list is not empty.
    /// </summary>
    private Transformer_Scalar _Timer_Interaction = new Transformer_Scalar(0f);

    private List<Character_Enemy> _Character_EnemyList = new List<Character_Enemy>();

    public EnemyGroup()
    {
    }

    public EnemyGroup(WavePatternAttribute wavePatternAttribute)
    {
        _WavePatternAttribute = wavePatternAttribute;
        _TotalEnemyCount = _WavePatternAttribute._WavePatternInfo.GetNumWaveEnemyGroupInfo();
    }

    public void Update()
    {
        if (_Character_EnemyList.Count > 0)
        {
            _Timer_Interaction.Update(Time.deltaTime);
        }
    }

    public WavePatternAttribute GetWavePatternAttribute()
    {
        return _WavePatternAttribute;
    }

    public void AddCharacter(Character_Enemy character)
    {
        _Character_EnemyList.Add(character);
        _EnemyLoadCount++;


        // Checked on each add: with a total of 3, the third add sets the flag. The flag is never
        // cleared, even if more enemies are added.
        if (_TotalEnemyCount == _EnemyLoadCount)
        {
            _IsEnemyLoadComplete = true;
        }
    }

    public void RemoveCharacter(Character_Enemy character)
    {
        // Removing an enemy that is not in the list is ignored.
        if (_Character_EnemyList.Contains(character))
        {
            _Character_EnemyList.Remove(character);
        }
    }

    public int GetNumCharacter()
    {
        return _Character_EnemyList.Count;
    }

	public Character_Enemy GetCharacter_byIndex(int Index)
	{
		// An out-of-range index returns null instead of throwing.
		if (Index < 0 || Index >= _Character_EnemyList.Count) 
		{
			return null;
		}
        return _Character_EnemyList [Index];
	}

    public bool IsRenameEnemy()
    {
        // Before all enemies have loaded this returns true even for an empty list. After loading
        // it is true only while any enemy remains.
        if (_IsEnemyLoadComplete)
        {
            return _Character_EnemyList.Count != 0;
        }

        return true;
    }

    public void ActiveAliveSkill(Character_Enemy character, ExcelData_EnemyDataInfo EnemyDataInfo)
    {
        // Each ID is looked up in the enemy effect table and rows that are not found are skipped.
        // Each found effect is created on the enemy with an empty target list and activated at
        // once.
        if (EnemyDataInfo._KeepAliveEffect.Count != 0)
        {
            for (int i = EnemyDataInfo._KeepAliveEffect.Count, k = 0; k < i; k++)
            {
                ExcelData_EffectDataInfo ExcelData_EffectDataInfo = ExcelDataManager.Instance.GetExcelData<ExcelData_EffectData_Enemy>().FindItem(EnemyDataInfo._KeepAliveEffect[k]);
                if (ExcelData_EffectDataInfo != null)
                {
                    Used_Effect Used_Effect = AppInstance.Instance._Used_EffectManager.Used_Effect(character, new List<Character>(), ExcelData_EffectDataInfo);
                    Used_Effect.ActiveEffect(true);
                }
            }
        }
    }

    public void ActiveDeadSkill(Character_Enemy character, ExcelData_EnemyDataInfo EnemyDataInfo)
    {
        // Same lookup as ActiveAliveSkill, but over the _DeadEffect IDs.
        if (EnemyDataInfo._DeadEffect.Count != 0)
        {
            for (int i = EnemyDataInfo._DeadEffect.Count, k = 0; k < i; k++)
            {
                ExcelData_EffectDataInfo ExcelData_EffectDataInfo = ExcelDataManager.Instance.GetExcelData<ExcelData_EffectData_Enemy>().FindItem(EnemyDataInfo._DeadEffect[k]);
                if (ExcelData_EffectDataInfo != null)
                {
                    // Endless effects (_KeepTime -1) are left out here, so only one-shot death effects get played.
                    if (ExcelData_EffectDataInfo._KeepTime != -1.0f)
                    {
                        Used_Effect Used_Effect = AppInstance.Instance._Used_EffectManager.Used_Effect(character, new List<Character>(), ExcelData_EffectDataInfo);
                        Used_Effect.ActiveEffect(true);
                    }
                }
            }
        }
    }
}
