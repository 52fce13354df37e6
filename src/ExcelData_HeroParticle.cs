/*
 * Loads per-hero particle effect names into a dictionary keyed by ID. Each filled row gives one ID
 * followed by four text cells copied without conversion. Rows whose first cell is empty are
 * skipped, and FindItem returns null for an unknown ID.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExcelData_HeroParticleDataInfo
{
    public uint                     _ID;
    public string                       _PlayerAroundEffect                             = string.Empty;
    public string                       _BallEnemyDamageEffectFileName                  = string.Empty;
    public string                       _BallCriEnemyDamageEffectFileName               = string.Empty;
    public string                       _BallCriEffect                                  = string.Empty;
};

public class ExcelData_HeroParticleData : ExcelData_Base
{
    Dictionary<uint, ExcelData_HeroParticleDataInfo>            _DataInfoTable              = new Dictionary<uint, ExcelData_HeroParticleDataInfo>();

    public ExcelData_HeroParticleData()
    {
    }
    //------------------------------
    public override void Load(int ColumnCount, int RowCount, string[] Datas)
    {
        // A filled row consumes five cells and a blank row skips ColumnCount, so the sheet needs
        // five columns in this order. A repeated ID throws from Dictionary.Add.
        int Index = 0;
        for (int i = 0; i < RowCount; ++i)
        {
            if (Datas[Index] != string.Empty)
            {
                ExcelData_HeroParticleDataInfo Info = new ExcelData_HeroParticleDataInfo();
                Info._ID = Helper.ConvertStringToUint(Datas[Index++]);
                // Effect names are stored as raw cell text, so an empty cell gives an empty name.
                Info._PlayerAroundEffect = Datas[Index++];
                Info._BallEnemyDamageEffectFileName = Datas[Index++];
                Info._BallCriEnemyDamageEffectFileName = Datas[Index++];
                Info._BallCriEffect = Datas[Index++];

                _DataInfoTable.Add(Info._ID, Info);
            }
            else
            {
                Index += ColumnCount;
                continue;
            }
        }
    }
    //------------------------------
    public ExcelData_HeroParticleDataInfo FindItem(uint ID)
    {
        if (_DataInfoTable.ContainsKey(ID) == true)
        {
            return _DataInfoTable[ID];
        }
        return null;
    }
}
