/*
 * Builds achievement records from a flat array of table cells, one row at a time. Each record is
 * stored twice: once by its ID and once in a per-type list. Lookups go through these two tables
 * afterwards, and any missing key returns null.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/**
 * @file		ExcelData_Achieve.cs
 * @brief		업적 엑셀 데이터 파싱
 */

public class ExcelData_AchieveInfo
{
	public string								_ID															= string.Empty;
	public string								_Message													= string.Empty;
	public eAchievementType						_eAchievementType											= eAchievementType.None;
	public int									_ConditionValue												= 0;
	public eConditionCheckType					_eConditionCheckType										= eConditionCheckType.None;
	public int									_Reward														= 0;
	/// <summary>
	/// Load never sets this field, so it stays false on every loaded record.
	/// </summary>
	public bool									_IsAchieve													= false;
}

public class ExcelData_Achieve : ExcelData_Base 
{
	Dictionary<string, ExcelData_AchieveInfo >		_DataInfoTable_byID				= new Dictionary<string, ExcelData_AchieveInfo>();
	/// <summary>
	/// Each list keeps records in the order their rows appear in the table.
	/// </summary>
	Dictionary<eAchievementType, List<ExcelData_AchieveInfo> >	_DataInfoTable_byType	= new Dictionary<eAchievementType, List<ExcelData_AchieveInfo>>();

	public override void							Load(Int32 ColumnCount, Int32 RowCount, string[] Datas)
	{
		Int32		DataIndex	= 0;
		for(int RowIndex=0; RowIndex<RowCount; RowIndex++)
		{
			// A row whose first cell is empty is skipped as a whole by ColumnCount cells;
			// otherwise its six cells are read in order.
			if(Datas[DataIndex] != string.Empty)
			{
				ExcelData_AchieveInfo		DataInfo = new ExcelData_AchieveInfo();

				DataInfo._ID														= Datas[DataIndex++];
				DataInfo._Message													= Datas[DataIndex++];
				DataInfo._eAchievementType											= Helper.ConvertStringToEnum<eAchievementType>(Datas[DataIndex++]);
				DataInfo._ConditionValue											= Helper.ConvertStringToInt(Datas[DataIndex++]);
				DataInfo._eConditionCheckType										= Convert_ConditionCheckType(Datas[DataIndex++]);
				DataInfo._Reward													= Helper.ConvertStringToInt(Datas[DataIndex++]);

				// By ID
				_DataInfoTable_byID.Add(DataInfo._ID,DataInfo);

				// By Type
				List<ExcelData_AchieveInfo>		DataInfoList = null;
				if(_DataInfoTable_byType.ContainsKey(DataInfo._eAchievementType) == true)
				{
					DataInfoList													= _DataInfoTable_byType[DataInfo._eAchievementType];
				}
				else
				{
					DataInfoList													= new List<ExcelData_AchieveInfo>();
					_DataInfoTable_byType.Add(DataInfo._eAchievementType,DataInfoList);
				}
				DataInfoList.Add(DataInfo);
			}
			else
			{
				// For example, with ColumnCount 7, an empty row moves the index from 14 to 21,
				// onto the next row's first cell.
				DataIndex														+= ColumnCount;
			}
		}
	}

	// -------------------------------------------------------
	// External Function
	public ExcelData_AchieveInfo					FindAchieveInfo_byID(string ID)
	{
		if(_DataInfoTable_byID.ContainsKey(ID) == true)
		{
			return ( _DataInfoTable_byID[ID] );
		}

		return ( null );
	}

	/// <summary>
	/// The returned list is the one held in the table, so any change a caller makes shows in later
	/// lookups.
	/// </summary>
	public List<ExcelData_AchieveInfo>				FindAchieveInfoList_byType(eAchievementType type)
	{
		if(_DataInfoTable_byType.ContainsKey(type) == true)
		{
			return ( _DataInfoTable_byType[type] );
		}

		return ( null );
	}

	// -------------------------------------------------------

	eConditionCheckType								Convert_ConditionCheckType(string Data)
	{
		// Matching is exact: ">= " with a trailing space, or any other text, falls through to
		// None.
		if(Data == "=")			return ( eConditionCheckType.Same );
		if(Data == ">")			return ( eConditionCheckType.Greater );
		if(Data == "<")			return ( eConditionCheckType.Smaller );
		if(Data == ">=")		return ( eConditionCheckType.GreaterOrSame );
		if(Data == "<=")		return ( eConditionCheckType.SmallerOrSame );

		return ( eConditionCheckType.None );
	}
}
