/// <summary>
/// Reward entry with two bytes and a uint; Pack = 1 makes it six bytes.
/// </summary>
[System.Serializable]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
public struct RewardInfo
{
	public byte rewardtype;
	public byte index;
	public uint amount;
}
