/*
 * Loads a two-column sheet of IDs and text into a dictionary keyed by integer ID, and returns the
 * text record for an ID or null when it is absent.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExcelData_GUI_TextDataInfo
{
    public int                      _ID;
    public string                       _Text                               = string.Empty;
};

public class ExcelData_GUI_TextData : ExcelData_Base
{
    Dictionary<int, ExcelData_GUI_TextDataInfo>         _DataInfoTable                      = new Dictionary<int, ExcelData_GUI_TextDataInfo>();

    public ExcelData_GUI_TextData()
    {
    }
    //------------------------------
    public override void Load(int ColumnCount, int RowCount, string[] Datas)
    {
        // Unlike the sibling loaders, this reads every row with no blank-row check and ignores
        // ColumnCount, taking exactly two cells per row; a repeated ID throws from Dictionary.Add.
        int Index = 0;
        for (int i = 0; i < RowCount; ++i)
        {
            ExcelData_GUI_TextDataInfo Info = new ExcelData_GUI_TextDataInfo();
            Info._ID = Helper.ConvertStringToInt(Datas[Index++]);
            Info._Text = Datas[Index++];

            _DataInfoTable.Add(Info._ID, Info);
        }
    }
    //------------------------------
    public ExcelData_GUI_TextDataInfo FindTextDataInfo(int ID)
    {
        if (_DataInfoTable.ContainsKey(ID) == true)
        {
            return _DataInfoTable[ID];
        }
        return null;
    }
}
