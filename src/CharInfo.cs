/// <summary>
/// Packed layout of 4 + 1 + 4 + 4 + 1 + 1 = 15 bytes, copied field by field into ClientCharInfo.
/// </summary>
[System.Serializable]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
public struct CharInfo
{
	public uint charindex;
	public byte level;
	public uint iExp;
	public uint iSlot;
	public byte iEquipslot;
	public byte byChangeClassCount;
}
