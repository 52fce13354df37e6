/// <summary>
/// User record of a long id, a uint high score and three byte ids, 15 bytes packed.
/// </summary>
[System.Serializable]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
public struct dbuserinfo
{
	public long userid;
	public uint highscore;
	public byte avatarid;
	public byte petid1;
	public byte petid2;
}
