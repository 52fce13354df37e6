/// <summary>
/// Three byte-array fields, each holding a reference, so the array contents lie outside the struct.
/// </summary>
[System.Serializable]
[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Sequential, Pack = 1)]
public struct abilityparam
{
	public byte[] ability1;
	public byte[] ability2;
	public byte[] ability3;
}
