/*
 * Loads wave file records into a dictionary keyed by path and name joined with a slash, and looks
 * them up by the same pair.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExcelData_WaveDataInfo
{
    public string                       _FilePath                       = string.Empty;
    public string                       _FileName                       = string.Empty;
    public int                      _Version                        = 1;
};

public class ExcelData_WaveData : ExcelData_Base
{
    public Dictionary<string, ExcelData_WaveDataInfo>               _DataInfoTable                  = new Dictionary<string, ExcelData_WaveDataInfo>();

    public ExcelData_WaveData()
    {
    }
    //------------------------------
    public override void Load(int ColumnCount, int RowCount, string[] Datas)
    {
        // Each filled row takes three cells: path, name and version; a blank row skips
        // ColumnCount.
        int Index = 0;
        for (int i = 0; i < RowCount; ++i)
        {
            if (Datas[Index] != string.Empty)
            {
                ExcelData_WaveDataInfo Info = new ExcelData_WaveDataInfo();
                Info._FilePath = Datas[Index++];
                Info._FileName = Datas[Index++];
                Info._Version = Helper.ConvertStringToInt(Datas[Index++]);

                // For example, path "A" and name "B" give the key "A/B"; the same path and name
                // appearing twice throws from Dictionary.Add.
                _DataInfoTable.Add(Info._FilePath + "/" + Info._FileName, Info);
            }
            else
            {
                Index += ColumnCount;
                continue;
            }
        }
    }
    //------------------------------
    public ExcelData_WaveDataInfo FindWaveDataInfo_byFileName(string FilePath, string FileName)
    {
        // Rebuilds the key exactly as Load does, so path and name must match the sheet text
        // exactly; for example, "A/" with "B" builds "A//B" and misses "A/B".
        if (_DataInfoTable.ContainsKey(FilePath + "/" + FileName) == true)
        {
            return _DataInfoTable[FilePath + "/" + FileName];
        }
        return null;
    }
}
