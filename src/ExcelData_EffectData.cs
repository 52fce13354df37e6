/*
 * Turns a flat array of sheet cells into effect records keyed by ID. Load walks the array row by
 * row with one running index. It converts each cell through Helper or the private converters and
 * stores the record in a dictionary that FindItem reads. A row whose first cell is empty is
 * skipped as a whole. The Stone, Item, Hero and Enemy subclasses add no members, so they differ
 * from this loader only by type.
 */
using UnityEngine;
using System.Collections.Generic;

public class ExcelData_EffectData : ExcelData_Base
{
    /// <summary>
    /// Holds one record per ID; Dictionary.Add in Load throws on a repeated ID, so IDs in the sheet
    /// must be unique.
    /// </summary>
    Dictionary<uint, ExcelData_EffectDataInfo>          _DataInfoTable                      = new Dictionary<uint, ExcelData_EffectDataInfo>();

    public ExcelData_EffectData()
    {
    }
    //------------------------------
    public override void Load(int ColumnCount, int RowCount, string[] Datas)
    {
        // Datas is row-major, so cell (row r, column c) sits at r * ColumnCount + c. A filled row
        // consumes exactly the 21 cells read below, and a blank row skips ColumnCount cells, so
        // rows stay aligned only when the sheet has 21 columns in this order.
        int Index = 0;
        for (int i = 0; i < RowCount; ++i)
        {
            if(Datas[Index] != string.Empty)
            {
                ExcelData_EffectDataInfo Info = new ExcelData_EffectDataInfo();
                Info._ID = Helper.ConvertStringToUint(Datas[Index++]);
                Info._Level_Limit = Helper.ConvertStringToInt(Datas[Index++]);
                Info._eGameEffectKind = Helper.ConvertStringToEnum<eGameEffectKind>(Datas[Index++]);
                Info._eGameEffectType = Helper.ConvertStringToEnum<eGameEffectType>(Datas[Index++]);
                Info._eGameEffectTarget = Helper.ConvertStringToEnum<eGameEffectTarget>(Datas[Index++]);
                Info._eGameEffectCalcuResultType = Helper.ConvertStringToEnum<eGameEffectApplyType>(Datas[Index++]);
                Info._eGameEffectCalcuTargetType = Helper.ConvertStringToEnum<eGameEffectApplyType>(Datas[Index++]);
                // A target type that parses to None falls back to the result type; for example, a
                // result cell parsing to X with a None target gives X for both.
                if (Info._eGameEffectCalcuTargetType == eGameEffectApplyType.None)
                {
                    Info._eGameEffectCalcuTargetType = Info._eGameEffectCalcuResultType;
                }
                // The calculation and substitution cells hold operator symbols, so they go through
                // the local converters below instead of enum-name parsing.
                Info._eGameEffectCalculationType = Convert_GameEffectCalculationType(Datas[Index++]);
                Info._EffectValue = Helper.ConvertStringToFloat(Datas[Index++]);
                Info._eGameEffectSubstitutionType = Convert_GameEffectSubstitutionType(Datas[Index++]);
                Info._EffectRandomValue = Helper.ConvertStringToFloat(Datas[Index++]);
                Info._KeepEffectValue = Helper.ConvertStringToFloat(Datas[Index++]);
                // Both the keep time and the appear delay accept the text "Infinity", which
                // Convert_Time turns into -1.
                Info._KeepTime = Convert_Time(Datas[Index++]);
                Info._AppearDelay = Convert_Time(Datas[Index++]);
                Info._AttackMinDistance = Helper.ConvertStringToFloat(Datas[Index++]);
                Info._AttackLength = Helper.ConvertStringToFloat(Datas[Index++]);
                Info._AttackRange = Helper.ConvertStringToFloat(Datas[Index++]);
                Info._ProjectileSpeed = Helper.ConvertStringToFloat(Datas[Index++]);
                Info._ProjectileShotParticle = Datas[Index++];
                Info._ProjectileParticle = Datas[Index++];
                Info._ProjectileDamageParticle = Datas[Index++];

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
    public ExcelData_EffectDataInfo FindItem(uint ID)
    {
        // Returns null for an unknown ID instead of throwing.
        if (_DataInfoTable.ContainsKey(ID) == true)
        {
            return _DataInfoTable[ID];
        }
        return null;
    }
    //------------------------------
    private eGameEffectCalculationType Convert_GameEffectCalculationType(string Data)
    {
        // This is an exact match on a single symbol, and anything else gives None; for example,
        // "*" gives Multiple while " *" gives None.
        if (Data == "+")
        {
            return eGameEffectCalculationType.Plus;
        }
        else if (Data == "-")
        {
            return eGameEffectCalculationType.Minus;
        }
        else if (Data == "*")
        {
            return eGameEffectCalculationType.Multiple;
        }
        else if (Data == "/")
        {
            return eGameEffectCalculationType.Divide;
        }
        else if (Data == "%")
        {
            return eGameEffectCalculationType.Percent;
        }
        return eGameEffectCalculationType.None;
    }
    //------------------------------
    private eGameEffectSubstitutionType Convert_GameEffectSubstitutionType(string Data)
    {
        // Uses the same symbols as the calculation column, but "=" means plain replacement and the
        // others mean replace then apply the operator; "%" has no mapping here and gives None.
        if (Data == "=")
        {
            return eGameEffectSubstitutionType.Replace;
        }
        else if (Data == "+")
        {
            return eGameEffectSubstitutionType.PlusAfterReplace;
        }
        else if (Data == "-")
        {
            return eGameEffectSubstitutionType.MinusAfterReplace;
        }
        else if (Data == "*")
        {
            return eGameEffectSubstitutionType.MultipleAfterReplace;
        }
        else if (Data == "/")
        {
            return eGameEffectSubstitutionType.DivideAfterReplace;
        }
        return eGameEffectSubstitutionType.None;
    }
    //------------------------------
    private float Convert_Time(string Data)
    {
        // "Infinity" maps to -1, which looks the same as a cell that literally holds -1; any other
        // text goes to Helper's float parser, so "2.5" is handed on unchanged.
        if (Data == "Infinity")
        {
            return -1.0f;
        }
        return Helper.ConvertStringToFloat(Data);
    }
}

//-------------------------------------------------------------
public class ExcelData_EffectData_Stone : ExcelData_EffectData
{
}

//-------------------------------------------------------------
public class ExcelData_EffectData_Item : ExcelData_EffectData
{
}

//-------------------------------------------------------------
public class ExcelData_EffectData_Hero : ExcelData_EffectData
{
}

//-------------------------------------------------------------
public class ExcelData_EffectData_Enemy : ExcelData_EffectData
{
}
