/*
 * Loads item records into a list kept in sheet order, with lookup by ID and access by position.
 * Load reads thirteen cells per filled row, skips rows whose first cell is empty, and maps the
 * appear-type text through its own converter. FindItem scans the list, so repeated IDs are kept
 * but only the first one is found.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The declaration order differs from the sheet: the effect file name is the fifth cell read, right
/// after the description ID.
/// </summary>
public class ExcelData_ItemDataInfo
{
    public uint                     _ID;
    public uint                     _ResourceID;
    public uint                     _IconID;
    public uint                     _DescTableID;
    public float                        _Scale;
    public eItemAppearType              _eItemAppearType;
    public int                      _ItemCount;
    public int                      _Price_GameMoney;
    public int                      _Price_Cristal;
    public int                      _Price_Cash;
    public string                       _EffectFileName                     = string.Empty;
    public List<uint>                   _EffectIDList                       = new List<uint>();
    public string                       _SoundFileName                      = string.Empty;
};

public class ExcelData_ItemData : ExcelData_Base
{
    List<ExcelData_ItemDataInfo>        _DataInfoList                       = new List<ExcelData_ItemDataInfo>();

    public ExcelData_ItemData()
    {
    }
    //------------------------------
    public override void Load(int ColumnCount, int RowCount, string[] Datas)
    {
        // A filled row consumes thirteen cells and a blank row skips ColumnCount, so the sheet
        // needs thirteen columns for rows to stay aligned.
        int Index = 0;
        for (int i = 0; i < RowCount; ++i)
        {
            if (Datas[Index] != string.Empty)
            {
                ExcelData_ItemDataInfo Info = new ExcelData_ItemDataInfo();
                Info._ID = Helper.ConvertStringToUint(Datas[Index++]);
                Info._ResourceID = Helper.ConvertStringToUint(Datas[Index++]);
                Info._IconID = Helper.ConvertStringToUint(Datas[Index++]);
                Info._DescTableID = Helper.ConvertStringToUint(Datas[Index++]);
                // Read here, between the description ID and the scale, to match the sheet rather
                // than the field order.
                Info._EffectFileName = Datas[Index++];
                Info._Scale = Helper.ConvertStringToFloat(Datas[Index++]);
                Info._eItemAppearType = Convert_ItemAppearType(Datas[Index++]);
                Info._ItemCount = Helper.ConvertStringToInt(Datas[Index++]);
                Info._Price_GameMoney = Helper.ConvertStringToInt(Datas[Index++]);
                Info._Price_Cristal = Helper.ConvertStringToInt(Datas[Index++]);
                Info._Price_Cash = Helper.ConvertStringToInt(Datas[Index++]);
                Helper.ConvertStringToUnitList(Datas[Index++], Info._EffectIDList);
                Info._SoundFileName = Datas[Index++];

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
    public ExcelData_ItemDataInfo FindItem(uint ID)
    {
        // A linear scan that returns the first match or null.
        ExcelData_ItemDataInfo Item = _DataInfoList.Find((Info) => { return Info._ID == ID; });
        return Item;
    }
    //------------------------------
    public int GetNumItemDataInfo()
    {
        return _DataInfoList.Count;
    }
    //------------------------------
    public ExcelData_ItemDataInfo GetItemDataInfo_byIndex(int Index)
    {
        // Out-of-range positions, negative ones included, return null instead of throwing.
        if(Index < 0 || Index > _DataInfoList.Count-1)
        {
            return null;
        }
        return _DataInfoList[Index];
    }
    //------------------------------
    public eItemAppearType Convert_ItemAppearType(string Data)
    {
        // An exact, case-sensitive match; for example, "SHOP" gives Shop, while "Shop" or an empty
        // cell gives None.
        if (Data == "DROP")
        {
            return eItemAppearType.eItemAppear_Drop;
        }
        else if (Data == "SHOP")
        {
            return eItemAppearType.eItemAppear_Shop;
        }
        else if (Data == "EVENT")
        {
            return eItemAppearType.eItemAppear_Event;
        }
        return eItemAppearType.eItemAppear_None;
    }
}
