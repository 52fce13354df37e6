/*
 * Reads a two-column sheet of enemy table IDs and pool sizes into a list in row order. Callers get
 * the count and then fetch entries by position. There is no lookup by ID, and repeated IDs are
 * kept as separate entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExcelData_EnemyMemoryPoolDataInfo
{
    public uint                     _EnemyTableID;
    public int                      _EnemyMemoryPoolCount;
};

public class ExcelData_EnemyMemoryPoolData : ExcelData_Base
{
    List<ExcelData_EnemyMemoryPoolDataInfo>             _DataInfoList                       = new List<ExcelData_EnemyMemoryPoolDataInfo>();

    public ExcelData_EnemyMemoryPoolData()
    {
    }
    //------------------------------
    public override void Load(int ColumnCount, int RowCount, string[] Datas)
    {
        // Each filled row uses exactly two cells, and a blank row skips ColumnCount cells.
        int Index = 0;
        for (int i = 0; i < RowCount; ++i)
        {
            if (Datas[Index] != string.Empty)
            {
                ExcelData_EnemyMemoryPoolDataInfo Info = new ExcelData_EnemyMemoryPoolDataInfo();
                Info._EnemyTableID = Helper.ConvertStringToUint(Datas[Index++]);
                Info._EnemyMemoryPoolCount = Helper.ConvertStringToInt(Datas[Index++]);

                _DataInfoList.Add(Info);
            }
            else
            {
                Index += ColumnCount;
                continue;
            }
        }
    }
    //------------------------------
    public int GetNumEnemyMemoryPool()
    {
        return _DataInfoList.Count;
    }
    //------------------------------
    public ExcelData_EnemyMemoryPoolDataInfo GetEnemyMemoryPoolCount_byIndex(int Index)
    {
        // Returns the whole entry, not only the count; an out-of-range Index throws from the List
        // indexer.
        return _DataInfoList[Index];
    }
}
