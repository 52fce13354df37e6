/// <summary>
/// Stage record; Pack = 1 makes it 21 bytes, with no padding inserted after starcount.
/// </summary>
[System.Serializable]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
public struct StageInfo
{
	public uint stageid;
	public byte starcount;
	public uint hiscore;
	public long openTime;
	public uint playcount;
}
