using System;

/// <summary>
/// Reads the protocol id (Int16 at offset 2) of a packet's bytes.
/// </summary>
public class MDProtocol
{
	public short Cmd { get; private set; }

	public MDProtocol(byte[] Buffer)
	{
		Cmd = BitConverter.ToInt16(Buffer, 2);
	}
}
