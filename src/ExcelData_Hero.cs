/*
 * Converts a hero sheet into records keyed by ID. Load reads twenty-four cells per filled row in a
 * fixed column order. It converts IDs, numbers and enum names through Helper, fills the list
 * fields in place and copies the two ball effect names as raw text. Rows whose first cell is empty
 * are skipped, and FindItem returns null for an unknown ID.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The fields are declared in the same order Load reads the cells.
/// </summary>
public class ExcelData_HeroDataInfo
{
    public uint                     _ID;
    public uint                     _DescTableID;
    public eHeroGradeType               _eHeroGradeType;
    public uint                     _ResourceID;
    public float                        _Scale;
    public uint                     _LinkItemID;
    public uint                     _IconResourceID;
    public uint                     _IconTalkResourceID;
    /// <summary>
    /// Starts empty so Load can fill it in place; the two skill lists work the same way.
    /// </summary>
    public List<uint>                   _MissionList                    = new List<uint>();
    public int                      _BuyGold;
    public int                      _BuyCristal;
    public int                      _HP;
    /// <summary>
    /// Attack and spin values are floats here, while HP and the buy prices are integers.
    /// </summary>
    public float                        _AttackValue;
    public float                        _SpinValue;
    public float                        _SpinTime;
    public List<uint>                   _ActiveSkillList                = new List<uint>();
    public int                      _ActiveSkillUseCount;
    public uint                     _IconResourceID_ActiveSkill;
    public uint                     _DescTableID_ActiveSkill;
    public List<uint>                   _AttackSkillList                = new List<uint>();
    public uint                     _IconResourceID_AttackSkill;
    public uint                     _DescTableID_AttackSkill;
    /// <summary>
    /// Both ball effect names default to empty text, but Load overwrites them with the cell text
    /// even when the cell is empty.
    /// </summary>
    public string                   _Ball_AttackEffect              = string.Empty;
    public string                   _Ball_CriticalEffect            = string.Empty;
};

public class ExcelData_HeroData : ExcelData_Base
{
    Dictionary<uint, ExcelData_HeroDataInfo>        _DataInfoTable                      = new Dictionary<uint, ExcelData_HeroDataInfo>();

    public ExcelData_HeroData()
    {
    }
    //------------------------------
    public override void Load(int ColumnCount, int RowCount, string[] Datas)
    {
        // Rows stay aligned only when the sheet has exactly twenty-four columns, since a filled
        // row consumes exactly that many cells and a blank row skips ColumnCount.
        int Index = 0;
        for (int i = 0; i < RowCount; ++i)
        {
            if (Datas[Index] != string.Empty)
            {
                ExcelData_HeroDataInfo Info = new ExcelData_HeroDataInfo();
                Info._ID = Helper.ConvertStringToUint(Datas[Index++]);
                Info._DescTableID = Helper.ConvertStringToUint(Datas[Index++]);
                // Helper parses the grade cell as an enum name.
                Info._eHeroGradeType = Helper.ConvertStringToEnum<eHeroGradeType>(Datas[Index++]);
                Info._ResourceID = Helper.ConvertStringToUint(Datas[Index++]);
                Info._Scale = Helper.ConvertStringToFloat(Datas[Index++]);
                Info._LinkItemID = Helper.ConvertStringToUint(Datas[Index++]);
                Info._IconResourceID = Helper.ConvertStringToUint(Datas[Index++]);
                Info._IconTalkResourceID = Helper.ConvertStringToUint(Datas[Index++]);
                // One cell is converted into the whole mission list.
                Helper.ConvertStringToUnitList(Datas[Index++], Info._MissionList);
                Info._BuyGold = Helper.ConvertStringToInt(Datas[Index++]);
                Info._BuyCristal = Helper.ConvertStringToInt(Datas[Index++]);
                Info._HP = Helper.ConvertStringToInt(Datas[Index++]);
                Info._AttackValue = Helper.ConvertStringToFloat(Datas[Index++]);
                Info._SpinValue = Helper.ConvertStringToFloat(Datas[Index++]);
                Info._SpinTime = Helper.ConvertStringToFloat(Datas[Index++]);
                // The active skill list is followed by its use count, icon ID and description ID.
                // The attack skill block below has the same shape without the count.
                Helper.ConvertStringToUnitList(Datas[Index++], Info._ActiveSkillList);
                Info._ActiveSkillUseCount = Helper.ConvertStringToInt(Datas[Index++]);
                Info._IconResourceID_ActiveSkill = Helper.ConvertStringToUint(Datas[Index++]);
                Info._DescTableID_ActiveSkill = Helper.ConvertStringToUint(Datas[Index++]);
                Helper.ConvertStringToUnitList(Datas[Index++], Info._AttackSkillList);
                Info._IconResourceID_AttackSkill = Helper.ConvertStringToUint(Datas[Index++]);
                Info._DescTableID_AttackSkill = Helper.ConvertStringToUint(Datas[Index++]);
                Info._Ball_AttackEffect = Datas[Index++];
                Info._Ball_CriticalEffect = Datas[Index++];

                // A repeated hero ID throws from Dictionary.Add.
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
    public ExcelData_HeroDataInfo FindItem(uint ID)
    {
        if (_DataInfoTable.ContainsKey(ID) == true)
        {
            return _DataInfoTable[ID];
        }

        return null;
    }
}
