/*
 * Loads a list of table file names with their versions and finds the version record for a given
 * file name.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The sheet's order is file name then version, the reverse of the declarations here.
/// </summary>
public class ExcelData_TableDataInfo
{
    public int                     _Version;
    public string                       _TableFileName                  = string.Empty;
};

public class ExcelData_TableData : ExcelData_Base
{
    List<ExcelData_TableDataInfo>       _DataInfoList                   = new List<ExcelData_TableDataInfo>();

    public ExcelData_TableData()
    {
    }
    //------------------------------
    public override void Load(int ColumnCount, int RowCount, string[] Datas)
    {
        // Each filled row takes two cells, and a blank row skips ColumnCount.
        int Index = 0;
        for (int i = 0; i < RowCount; ++i)
        {
            if (Datas[Index] != string.Empty)
            {
                ExcelData_TableDataInfo Info = new ExcelData_TableDataInfo();
                Info._TableFileName = Datas[Index++];
                Info._Version = Helper.ConvertStringToInt(Datas[Index++]);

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
    public ExcelData_TableDataInfo FindTableDataInfo(string TableFileName)
    {
        // A linear scan using ordinal, case-sensitive string equality; the first match wins, and
        // null means the name is not listed.
        foreach (ExcelData_TableDataInfo Info in _DataInfoList)
        {
            if (Info._TableFileName == TableFileName)
            {
                return Info;
            }
        }
        return null;
    }
}
