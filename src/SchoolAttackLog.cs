/// <summary>
/// School attack record whose five fields occupy 24 contiguous bytes with no padding under Pack =
/// 1.
/// </summary>
[System.Serializable]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
public struct SchoolAttackLog
{
	public int id;
	public int schoolid;
	public long userid;
	public int score;
	public int regdate;
}
