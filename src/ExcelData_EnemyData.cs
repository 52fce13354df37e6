/*
 * Builds enemy records from a flat cell array, one per filled row, and keeps them in a dictionary
 * keyed by ID. Load reads thirteen cells per filled row in a fixed order and skips a row whose
 * first cell is empty. FindItem looks up a record by ID, while GetNumItem and GetItem_byIndex let
 * callers walk all records by position.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The fields are declared in the same order as the cells Load reads.
/// </summary>
public class ExcelData_EnemyDataInfo
{
    public uint                         _ID;
    public uint                     _ResourceID;
    public float                        _Scale;
    public eEnemyClassType              _eEnemyClassType;
    /// <summary>
    /// The list fields start as empty lists because Load fills them in place through Helper rather
    /// than assigning new ones.
    /// </summary>
    public List<uint>                   _AttackSkillIDList              = new List<uint>();
    public List<uint>                   _KeepAliveEffect                = new List<uint>();
    public List<uint>                   _DeadEffect                     = new List<uint>();
    public int                      _HP;
    public int                      _AttackValue;
    public float                        _Speed;
    public int                      _Score;
    public bool                         _IsColorVariation               = false;
    public List<uint>                   _ColorVariationList             = new List<uint>();
};

public class ExcelData_EnemyData : ExcelData_Base
{
    Dictionary<uint, ExcelData_EnemyDataInfo>           _DataInfoTable                      = new Dictionary<uint, ExcelData_EnemyDataInfo>();

    public ExcelData_EnemyData()
    {
    }
    //------------------------------
    public override void Load(int ColumnCount, int RowCount, string[] Datas)
    {
        // A filled row consumes exactly the thirteen cells read here and a blank row skips
        // ColumnCount, so the sheet must have thirteen columns for later rows to line up.
        int Index = 0;
        for (int i = 0; i < RowCount; ++i)
        {
            if (Datas[Index] != string.Empty)
            {
                ExcelData_EnemyDataInfo Info = new ExcelData_EnemyDataInfo();
                Info._ID = Helper.ConvertStringToUint(Datas[Index++]);
                Info._ResourceID = Helper.ConvertStringToUint(Datas[Index++]);
                Info._Scale = Helper.ConvertStringToFloat(Datas[Index++]);
                Info._eEnemyClassType = Helper.ConvertStringToEnum<eEnemyClassType>(Datas[Index++]);
                Helper.ConvertStringToUnitList(Datas[Index++], Info._AttackSkillIDList);
                Helper.ConvertStringToUnitList(Datas[Index++], Info._KeepAliveEffect);
                Helper.ConvertStringToUnitList(Datas[Index++], Info._DeadEffect);
                Info._HP = Helper.ConvertStringToInt(Datas[Index++]);
                Info._AttackValue = Helper.ConvertStringToInt(Datas[Index++]);
                Info._Speed = Helper.ConvertStringToFloat(Datas[Index++]);
                Info._Score = Helper.ConvertStringToInt(Datas[Index++]);
                // This cell goes through a yes/no converter, not a plain bool parse.
                Info._IsColorVariation = Helper.ConvertStringToBool_YesNo(Datas[Index++]);
                Helper.ConvertStringToUnitList(Datas[Index++], Info._ColorVariationList);

                // A repeated ID throws from Dictionary.Add.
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
    public ExcelData_EnemyDataInfo FindItem(uint ID)
    {
        if (_DataInfoTable.ContainsKey(ID) == true)
        {
            return _DataInfoTable[ID];
        }
        return null;
    }
    //------------------------------
    public int GetNumItem()
    {
        return _DataInfoTable.Count;
    }
    //------------------------------
    public ExcelData_EnemyDataInfo GetItem_byIndex(int Index)
    {
        // Walks the dictionary and counts entries until it reaches Index, so each call costs up to
        // Count steps. Positions follow Dictionary enumeration order, which .NET does not document
        // as insertion order. A negative or too large Index returns null.
        int c = 0;
        foreach (KeyValuePair<uint, ExcelData_EnemyDataInfo> Kvp in _DataInfoTable)
        {
            if (c == Index)
            {
                return Kvp.Value;
            }
            c++;
        }
        return null;
    }
}
