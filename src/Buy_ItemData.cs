/// <summary>
/// Packed layout of 1 + 1 + 4 + 4 = 10 bytes, copied field by field into ClientBuy_ItemData.
/// </summary>
[System.Serializable]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
public struct Buy_ItemData
{
	public byte Item_Type;
	public byte Buy_Type;
	public uint Value;
	public uint Param;
}
