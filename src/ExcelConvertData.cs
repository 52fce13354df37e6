/*
 * Stores one converted spreadsheet as a Unity asset: the row and column counts as text plus a flat
 * array of cell strings, all replaced together by SetDatas.
 */
using UnityEngine;

public class ExcelConvertData : ScriptableObject
{
    public string[]                 _Datas;
    public string                   _strColumnCount;
    public string                   _strRowCount;

    //------------------------------
    public void SetDatas(string strColumnCount, string strRowCount, string[] content)
    {
        _strColumnCount = strColumnCount;
        _strRowCount = strRowCount;
        _Datas = content;
    }
}
