using System;
using UnityEngine;
using System.Collections.Generic;

/**
 * @file		ExcelData_BallData.cs
 * @brief		Ball 정보 엑셀파싱
 */
public class ExcelData_BallDataInfo
{
	public uint									_ID																		= 0;							// Ball uniqueID
	public bool									_IsUse																	= false;						// 지금 사용중인지
	public uint									_ModelResourceID														= 0;							// 모델링 리소스ID
  	public float								_Scale																	= 0.0f;							// 크기 비율
	public uint									_IconResourceID															= 0;							// 아이콘 리소스ID
	public uint									_DescTableID															= 0;							// 설명 StringTable ID
	public int									_Buy_GameMoney															= 0;							// 구입가격_게임머니
	public int									_Buy_Cristal															= 0;							// 구입가격_크리스탈
	public float								_AttackValue															= 0.0f;							// 기초 공격력
	public float								_Speed																	= 0.0f;							// 탄속 (m/s)
	public List<uint>							_EffectIDList															= new List<uint>();				// 각 Level 별 적용 효과 uniqueID 리스트
	public uint									_EffectDescID															= 0;							// EffectDesc 테이블ID
	public uint									_EffectIconID															= 0;							// EffectDesc 아이콘
	public uint									_SetEffectID															= 0;							// 적용 세트효과 ID
	public uint									_SetEffectIconID														= 0;							// 세트 효과 아이콘 ID
	public uint									_SetDescID																= 0;							// 세트효과 정보  StringTable ID
	public uint									_SetHeroID																= 0;							// 세트 히어로 ID (SetEffect 세팅에 같이 사용)
	public string								_CriticalEffect															= string.Empty;					// 치명타시 출력될 이펙트(GameObject Name)
	public string								_AttackEffect															= string.Empty;					// 공격시 출력될 이펙트(GameObject Name), 단 치명타나 치명타시 소지 이펙트가 있으면 출력되지 않는다.
	public string								_CriticalAttackEffect													= string.Empty;					// 치명타공격시 출력될 이펙트(GameObject Name), 단 치명타시 공격 이펙트가 우선
	public eHeroGradeType						_Grade																	= eHeroGradeType.SS;			// 등급
}

public class ExcelData_BallData : ExcelData_Base 
{
	Dictionary<uint, ExcelData_BallDataInfo >	_DataInfoTable				= new Dictionary<uint, ExcelData_BallDataInfo>();

	public override void						Load(Int32 ColumnCount, Int32 RowCount, string[] Datas)
	{
		Int32		DataIndex	= 0;
		for(int RowIndex=0; RowIndex<RowCount; RowIndex++)
		{
			// A filled row consumes 21 cells, matching the reads below. A blank first cell skips
			// ColumnCount cells, so the sheet must be 21 columns wide.
			if(Datas[DataIndex] != string.Empty)
			{
				ExcelData_BallDataInfo	DataInfo				= new ExcelData_BallDataInfo();

				DataInfo._ID										= Helper.ConvertStringToUint(Datas[DataIndex++]);
				DataInfo._IsUse										= Helper.ConvertStringToBool(Datas[DataIndex++]);
				DataInfo._ModelResourceID							= Helper.ConvertStringToUint(Datas[DataIndex++]);
				DataInfo._Scale										= Helper.ConvertStringToFloat(Datas[DataIndex++]);
				DataInfo._IconResourceID							= Helper.ConvertStringToUint(Datas[DataIndex++]);
				DataInfo._DescTableID								= Helper.ConvertStringToUint(Datas[DataIndex++]);
				DataInfo._Buy_GameMoney								= Helper.ConvertStringToInt(Datas[DataIndex++]);
				DataInfo._Buy_Cristal								= Helper.ConvertStringToInt(Datas[DataIndex++]);
				DataInfo._AttackValue								= Helper.ConvertStringToFloat(Datas[DataIndex++]);
				DataInfo._Speed										= Helper.ConvertStringToFloat(Datas[DataIndex++]);
				// The helper receives the list created with this info, so each row gets its own
				// effect list.
				Helper.ConvertStringToUnitList(Datas[DataIndex++], DataInfo._EffectIDList);
				DataInfo._EffectDescID								= Helper.ConvertStringToUint(Datas[DataIndex++]);
				DataInfo._EffectIconID								= Helper.ConvertStringToUint(Datas[DataIndex++]);
				DataInfo._SetEffectID								= Helper.ConvertStringToUint(Datas[DataIndex++]);
				DataInfo._SetEffectIconID							= Helper.ConvertStringToUint(Datas[DataIndex++]);
				DataInfo._SetDescID									= Helper.ConvertStringToUint(Datas[DataIndex++]);
				DataInfo._SetHeroID									= Helper.ConvertStringToUint(Datas[DataIndex++]);
				DataInfo._CriticalEffect							= Datas[DataIndex++];
				DataInfo._AttackEffect								= Datas[DataIndex++];
				DataInfo._CriticalAttackEffect						= Datas[DataIndex++];
				DataInfo._Grade										= Helper.ConvertStringToEnum<eHeroGradeType>(Datas[DataIndex++]);

				// Rows with _IsUse false are still parsed, which keeps the index aligned, but they
				// are never stored. Among stored rows a repeated ID throws on Add.
				if(DataInfo._IsUse == true)
				{
					_DataInfoTable.Add(DataInfo._ID, DataInfo);
				}
			}
			else
			{
				DataIndex											+= ColumnCount;
			}
		}
	}

	// -------------------------------------------------------
	// External Function
	public ExcelData_BallDataInfo				FindItem(uint ID)
	{
		if(_DataInfoTable.ContainsKey(ID) == true)
		{
			return ( _DataInfoTable[ID] );
		}

		return ( null );
	}
	// -------------------------------------------------------
}
