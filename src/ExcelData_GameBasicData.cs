/*
 * Loads starting-setup records into a list kept in sheet order and exposes them by ID, by
 * enumeration, and by hero. NextItem and PrevItem find the record whose HeroID matches and return
 * its neighbour, wrapping around at either end. Enumeration goes straight to the public list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ExcelData_GameBasicDataInfo
{
    public uint                     _ID;
    public uint                 _HeroID;
    public int                  _CristalCount;
    public int                  _Shield;
    public int                  _GoldCount;
    public List<uint>               _ReinforceList                  = new List<uint>();
    public List<uint>               _ItemIDList                     = new List<uint>();
    public uint                 _BallID;
    public List<uint>               _UnitIDList                     = new List<uint>();
    public uint                 _RuneID;
    public uint                 _StartWorldID;
    public uint                 _StartStageID;
    public uint                 _Achieve;
};

public class ExcelData_GameBasicData : ExcelData_Base, IEnumerable<ExcelData_GameBasicDataInfo>
{
    /// <summary>
    /// The list is public and mutable, so any change made through it is what FindItem, NextItem,
    /// PrevItem and enumeration see.
    /// </summary>
    public List<ExcelData_GameBasicDataInfo> _DataInfoList = new List<ExcelData_GameBasicDataInfo>();
    //------------------------------
    IEnumerator IEnumerable.GetEnumerator()
    {
        // The non-generic enumerator routes to the typed one below.
        return GetEnumerator();
    }
    //------------------------------
    public override void Load(int ColumnCount, int RowCount, string[] Datas)
    {
        // Each filled row consumes thirteen cells, and a blank row skips ColumnCount. The list
        // fields are replaced by new lists returned from Helper rather than filled in place.
        int Index = 0;
        for (int i = 0; i < RowCount; ++i)
        {
            if (Datas[Index] != string.Empty)
            {
                ExcelData_GameBasicDataInfo Info = new ExcelData_GameBasicDataInfo();
                Info._ID = Helper.ConvertStringToUint(Datas[Index++]);
                Info._HeroID = Helper.ConvertStringToUint(Datas[Index++]);
                Info._CristalCount = Helper.ConvertStringToInt(Datas[Index++]);
                Info._Shield = Helper.ConvertStringToInt(Datas[Index++]);
                Info._GoldCount = Helper.ConvertStringToInt(Datas[Index++]);
                Info._ReinforceList = Helper.ConvertStringToUnitList(Datas[Index++]);
                Info._ItemIDList = Helper.ConvertStringToUnitList(Datas[Index++]);
                Info._BallID = Helper.ConvertStringToUint(Datas[Index++]);
                Info._UnitIDList = Helper.ConvertStringToUnitList(Datas[Index++]);
                Info._RuneID = Helper.ConvertStringToUint(Datas[Index++]);
                Info._StartWorldID = Helper.ConvertStringToUint(Datas[Index++]);
                Info._StartStageID = Helper.ConvertStringToUint(Datas[Index++]);
                Info._Achieve = Helper.ConvertStringToUint(Datas[Index++]);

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
    public ExcelData_GameBasicDataInfo FindItem(uint ID)
    {
        // A linear search that returns the first record with this ID, or null.
        ExcelData_GameBasicDataInfo Item = _DataInfoList.Find((Info) => { return Info._ID == ID; });
        return Item;
    }
    //------------------------------
    public ExcelData_GameBasicDataInfo NextItem(uint MainCharacterID)
    {
        // Index ends one past the first matching position, or at Count when no record matches.
        // With heroes A, B, C, requesting B matches at 1, gives 2 and returns C. Requesting C
        // gives 3, which wraps to 0 and returns A, and an unknown ID also returns A. An empty list
        // reaches the indexer with 0 and throws.
        int Index = 0;
        int InfoCount = _DataInfoList.Count;
        for (int i = 0; i < InfoCount; ++i)
        {
            ++Index;
            ExcelData_GameBasicDataInfo Info = _DataInfoList[i];

            if (Info._HeroID == MainCharacterID)
            {
                break;
            }
        }

        if (_DataInfoList.Count - 1 < Index)
        {
            Index = 0;
        }
        return _DataInfoList[Index];
    }
    //------------------------------
    public ExcelData_GameBasicDataInfo PrevItem(uint MainCharacterID)
    {
        // Searching from the end, Index ends one before the last matching position, or at -1 when
        // nothing matches. With heroes A, B, C, requesting B gives 0 and returns A. Requesting A
        // gives -1, which wraps to the last record C, as does an unknown ID. An empty list wraps
        // to -1 and throws.
        int Index = _DataInfoList.Count - 1;
        int InfoCount = _DataInfoList.Count;
        for (int i = InfoCount - 1; 0 <= i; --i)
        {
            --Index;
            ExcelData_GameBasicDataInfo Info = _DataInfoList[i];
            if (Info._HeroID == MainCharacterID)
            {
                break;
            }
        }
        if (Index < 0)
        {
            Index = _DataInfoList.Count - 1;
        }
        return _DataInfoList[Index];
    }
    //------------------------------
    public new IEnumerator<ExcelData_GameBasicDataInfo> GetEnumerator()
    {
        // Boxes the list's struct enumerator as the interface; changing the list while enumerating
        // invalidates it.
        return (IEnumerator<ExcelData_GameBasicDataInfo>)_DataInfoList.GetEnumerator();
    }
}
