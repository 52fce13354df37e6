/*
 * Loads animation rows into a list in table order and then serves them by index. The three empty
 * subclasses give the same loader distinct types but add no members.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

/**
 * @file		ExcelData_AnimData.cs
 * @brief		Animation 정보
 */

public class ExcelData_AnimDataInfo
{
	public int									_AnimPlayOrder						= 0;						// 재생순서
	public string								_AnimType							= string.Empty;				// 어떤 FSM 인지 (Main, Enemy, Trap)
	public string								_AnimName							= string.Empty;				// 재생시킬 Name
}

public class ExcelData_AnimData : ExcelData_Base 
{
	List<ExcelData_AnimDataInfo >				_DataInfoList						= new List<ExcelData_AnimDataInfo>();	// 리스트로 들고 있자

	public override void						Load(Int32 ColumnCount, Int32 RowCount, string[] Datas)
	{
		Int32		DataIndex	= 0;
		for(int RowIndex=0; RowIndex<RowCount; RowIndex++)
		{
			if(Datas[DataIndex] != string.Empty)
			{
				ExcelData_AnimDataInfo DataInfo = new ExcelData_AnimDataInfo();

				// The cells are read as type, name, then play order, which differs from the order
				// the fields are declared in.
				DataInfo._AnimType													= Datas[DataIndex++];
				DataInfo._AnimName													= Datas[DataIndex++];
				DataInfo._AnimPlayOrder												= Helper.ConvertStringToInt(Datas[DataIndex++]);
				_DataInfoList.Add(DataInfo);
			}
			else
			{
				// Empty rows are skipped by a whole row of cells, so they add no entry and the
				// list indices stay contiguous.
				DataIndex															+= ColumnCount;
			}
		}
	}

	// -------------------------------------------------------
	public int									GetNumAnimInfo()
	{
		return ( _DataInfoList.Count );
	}

	public ExcelData_AnimDataInfo				GetAnimInfo_byIndex(int Index)
	{
		// Valid indices are 0 to Count-1. With three entries, index 3 returns null, and with an
		// empty list every index returns null.
		if(Index < 0 || Index > _DataInfoList.Count-1)
		{
			return ( null );
		}

		return ( _DataInfoList[Index] );
	}
	// -------------------------------------------------------
}

public class ExcelData_AnimData_Main : ExcelData_AnimData
{
}

public class ExcelData_AnimData_Enemy : ExcelData_AnimData
{
}

public class ExcelData_AnimData_Trap : ExcelData_AnimData
{
}
