using System;

/// <summary>
/// One framed packet: bytes 0-1 the Int16 size (header included), bytes 2-3 the Int16 protocol
/// id, the body from byte 4. The cursor starts at the body; a scrambled packet's last byte is
/// its checksum (XProtocol). One spare byte past Size is kept.
/// </summary>
public class MDPacket
{
	public enum Type
	{
		Send,
		Receive,
	}

	private byte[] m_Buffer;
	private int m_Size;
	private int m_Pos;

	public Type MDPacketType { get; private set; }

	public int Size { get { return m_Size; } }

	public MDPacket()
	{
		MDPacketType = Type.Send;
		m_Buffer = new byte[256];
		m_Size = 4;
		m_Pos = 4;
	}

	/// <summary>
	/// Copies the bytes: the socket clears its buffer right after handing them over.
	/// </summary>
	public MDPacket(byte[] Buffer, int Offset, int Size)
	{
		MDPacketType = Type.Receive;
		m_Buffer = new byte[Math.Max(Size, 4) + 1];
		Array.Copy(Buffer, Offset, m_Buffer, 0, Size);
		m_Size = Size;
		m_Pos = 4;
	}

	public byte[] GetBuffer()
	{
		return m_Buffer;
	}

	public void Write(byte[] Data)
	{
		WritePos(Data, m_Pos);
		m_Pos += Data.Length;
	}

	public void Read(byte[] Data)
	{
		Array.Copy(m_Buffer, m_Pos, Data, 0, Data.Length);
		m_Pos += Data.Length;
	}

	public void WritePos(byte[] Data, int Pos)
	{
		if (Pos + Data.Length + 1 > m_Buffer.Length)
		{
			Array.Resize(ref m_Buffer, Math.Max(m_Buffer.Length * 2, Pos + Data.Length + 1));
		}
		Array.Copy(Data, 0, m_Buffer, Pos, Data.Length);
		m_Size = Math.Max(m_Size, Pos + Data.Length);
	}
}
