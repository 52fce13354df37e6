/// <summary>
/// Item entry in which itemcode is an array reference and the other three fields are plain values.
/// </summary>
[System.Serializable]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
public struct cashiteminfo
{
	public byte[] itemcode;
	public float price;
	public sbyte itemtype;
	public int amount;
}
