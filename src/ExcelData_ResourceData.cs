/*
 * Loads resource records and routes each one into a lookup table chosen by its resource type. Anim
 * event, direction, face texture and particle rows are keyed by file name in their own
 * dictionaries, and every other type is keyed by ID in the main one. Each Find method checks only
 * its own table and returns null when the key is absent, so the caller must pick the method that
 * matches the row's type.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Load reads the resource type but does not keep it here; only the table a record lands in shows
/// its type.
/// </summary>
public class ExcelData_ResourceDataInfo
{
    public uint                    _ID;
    public string                       _FilePath                       = string.Empty;
    public string                       _FileName                       = string.Empty;
    /// <summary>
    /// Defaults to 1, but Load always overwrites it from the sheet.
    /// </summary>
    public int                      _Version                        = 1;
};

public class ExcelData_ResourceData : ExcelData_Base
{
    /// <summary>
    /// Holds only rows whose type is not one of the four routed below, keyed by ID.
    /// </summary>
    public Dictionary<uint, ExcelData_ResourceDataInfo>             _DataInfoTable                  = new Dictionary<uint, ExcelData_ResourceDataInfo>();
    /// <summary>
    /// The four name-keyed tables are public, so callers can also read them directly.
    /// </summary>
    public Dictionary<string, ExcelData_ResourceDataInfo>           _DataInfoTable_ForAnimEvent     = new Dictionary<string, ExcelData_ResourceDataInfo>();
    public Dictionary<string, ExcelData_ResourceDataInfo>           _DataInfoTable_ForDirection     = new Dictionary<string, ExcelData_ResourceDataInfo>();
    public Dictionary<string, ExcelData_ResourceDataInfo>           _DataInfoTable_FaceTex          = new Dictionary<string, ExcelData_ResourceDataInfo>();
    public Dictionary<string, ExcelData_ResourceDataInfo>           _DataInfoTable_Particle         = new Dictionary<string, ExcelData_ResourceDataInfo>();

    //------------------------------
    public override void Load(int ColumnCount, int RowCount, string[] Datas)
    {
        // A filled row consumes five cells in the order ID, type, path, name, version, and a blank
        // row skips ColumnCount.
        int Index = 0;
        for (int i = 0; i < RowCount; ++i)
        {
            if (Datas[Index] != string.Empty)
            {
                ExcelData_ResourceDataInfo Info = new ExcelData_ResourceDataInfo();
                Info._ID = Helper.ConvertStringToUint(Datas[Index++]);
                ResourceType eResource = Helper.ConvertStringToEnum<ResourceType>(Datas[Index++]);
                Info._FilePath = Datas[Index++];
                Info._FileName = Datas[Index++];
                Info._Version = Helper.ConvertStringToInt(Datas[Index++]);

                // Routing decides the key. Two rows of the same routed type with the same file
                // name throw from Dictionary.Add, while IDs only need to be unique among unrouted
                // rows. For example, a Particle row is found only through
                // FindResourceDataInfo_ForParticle by its file name, never through
                // FindResourceDataInfo by its ID.
                switch (eResource)
                {
                    case ResourceType.AnimEvent:
                        {
                            _DataInfoTable_ForAnimEvent.Add(Info._FileName, Info);
                        }
                        break;
                    case ResourceType.Direction:
                        {
                            _DataInfoTable_ForDirection.Add(Info._FileName, Info);
                        }
                        break;
                    case ResourceType.FaceTex:
                        {
                            _DataInfoTable_FaceTex.Add(Info._FileName, Info);
                        }
                        break;
                    case ResourceType.Particle:
                        {
                            _DataInfoTable_Particle.Add(Info._FileName, Info);
                        }
                        break;
                    default:
                        {
                            _DataInfoTable.Add(Info._ID, Info);
                        }
                        break;
                }
            }
            else
            {
                Index += ColumnCount;
                continue;
            }
        }
    }
    //------------------------------
    public ExcelData_ResourceDataInfo FindResourceDataInfo(uint id)
    {
        // Finds only rows that went through the default branch; routed rows return null here.
        if (_DataInfoTable.ContainsKey(id) == true)
        {
            return _DataInfoTable[id];
        }
        return null;
    }
    //------------------------------
    public ExcelData_ResourceDataInfo FindResourceDataInfo_ForAnimEvent(string AnimEventFileName)
    {
        // Like the other three name lookups, this is keyed by file name alone, so the path plays
        // no part in the match.
        if (_DataInfoTable_ForAnimEvent.ContainsKey(AnimEventFileName) == true)
        {
            return _DataInfoTable_ForAnimEvent[AnimEventFileName];
        }
        return null;
    }
    public ExcelData_ResourceDataInfo FindResourceDataInfo_ForDirection(string DirectionFileName)
    {
        if (_DataInfoTable_ForDirection.ContainsKey(DirectionFileName) == true)
        {
            return _DataInfoTable_ForDirection[DirectionFileName];
        }
        return null;
    }
    public ExcelData_ResourceDataInfo FindResourceDataInfo_ForFaceTex(string FaceTexFileName)
    {
        if (_DataInfoTable_FaceTex.ContainsKey(FaceTexFileName) == true)
        {
            return _DataInfoTable_FaceTex[FaceTexFileName];
        }
        return null;
    }
    public ExcelData_ResourceDataInfo FindResourceDataInfo_ForParticle(string particleFileName)
    {
        if (_DataInfoTable_Particle.ContainsKey(particleFileName))
        {
            return _DataInfoTable_Particle[particleFileName];
        }
        return null;
    }
}
