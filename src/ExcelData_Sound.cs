/*
 * Loads sound file records into a public list in sheet order. Callers can find one by ID with a
 * linear scan, read by position, or enumerate the list directly.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ExcelData_SoundInfo
{
    public uint                    _ID;
    public string                   _FolderPath                     = string.Empty;
    public string                   _FileName                       = string.Empty;
    /// <summary>
    /// Defaults to "wav", but Load always replaces it with the cell text, so an empty extension
    /// cell leaves it empty.
    /// </summary>
    public string                   _Extension                      = "wav";
    public int                     _Version;
};

public class ExcelData_Sound : ExcelData_Base, IEnumerable<ExcelData_SoundInfo>
{
    public List<ExcelData_SoundInfo> _DataInfoList = new List<ExcelData_SoundInfo>();
    //------------------------------
    IEnumerator IEnumerable.GetEnumerator()
    {
        return GetEnumerator();
    }
    //------------------------------
    public override void Load(int ColumnCount, int RowCount, string[] Datas)
    {
        // Each filled row takes five cells: ID, folder, file name, extension and version; a blank
        // row skips ColumnCount. Repeated IDs are kept, and FindSoundInfo returns the first.
        int Index = 0;
        for (int i = 0; i < RowCount; ++i)
        {
            if (Datas[Index] != string.Empty)
            {
                ExcelData_SoundInfo Info = new ExcelData_SoundInfo();
                Info._ID = Helper.ConvertStringToUint(Datas[Index++]);
                Info._FolderPath = Datas[Index++];
                Info._FileName = Datas[Index++];
                Info._Extension = Datas[Index++];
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
    public ExcelData_SoundInfo FindSoundInfo(uint id)
    {
        ExcelData_SoundInfo Item = _DataInfoList.Find((Info) => { return Info._ID == id; });
        return Item;
    }
    //------------------------------
    public int GetNumSoundInfo()
    {
        return _DataInfoList.Count;
    }
    //------------------------------
    public ExcelData_SoundInfo GetSoundInfo_byIndex(int Index)
    {
        // An out-of-range Index throws from the List indexer.
        return _DataInfoList[Index];
    }
    //------------------------------
    public new IEnumerator<ExcelData_SoundInfo> GetEnumerator()
    {
        // Boxes the list's struct enumerator; changing the list while enumerating invalidates it.
        return (IEnumerator<ExcelData_SoundInfo>)_DataInfoList.GetEnumerator();
    }
}
