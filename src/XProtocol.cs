/*
 * Base class for protocol messages that both write and read their fields through one code path. A
 * subclass overrides Sync and calls SyncBegin, then one Sync overload per field, then SyncEnd.
 * ProcessPacket supplies the packet, and the packet's MDPacketType decides the direction: Send
 * writes each field value, and Receive overwrites each ref argument with the bytes read. A packet
 * has a 2-byte size at offset 0 and a 2-byte protocol id at offset 2, and the body from offset 4
 * is scrambled by XOR with SCRAMBLE.Data and guarded by a trailing checksum byte.
 */
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

public class XProtocol
{
	/// <summary>
	/// Set true by SyncBegin and false when a received checksum does not match; subclasses check it
	/// after syncing.
	/// </summary>
	protected bool m_Ok;

	private MDPacket m_Packet;

	public short m_Protocol { get; set; }

	public XProtocol()
	{
	}

	/// <summary>
	/// A null packet is ignored; otherwise the packet is kept as the target of every following Sync
	/// call.
	/// </summary>
	public void ProcessPacket(MDPacket Packet)
	{
		if (Packet == null)
		{
			return;
		}
		m_Packet = Packet;
		this.Sync();
	}

	public virtual void Sync()
	{
	}

	/// <summary>
	/// The message with its field values, as the session logs it ("Receive Protocol = ...").
	/// </summary>
	public override string ToString()
	{
		// Lists the type name and each public field as name=value; a collection is shown by its
		// count, so a three-item list appears as name=[3].
		string text = GetType().Name;
		foreach (System.Reflection.FieldInfo field in GetType().GetFields())
		{
			object value = field.GetValue(this);
			text += " " + field.Name + "=" + (value is System.Collections.ICollection ? "[" + ((System.Collections.ICollection)value).Count + "]" : value);
		}
		return text;
	}

	/// <summary>
	/// The only place where field data goes to or comes from the packet: on Send the bytes are
	/// written, on Receive the array is filled with the bytes read.
	/// </summary>
	private void SyncFunction(byte[] DataArray)
	{
		if (m_Packet.MDPacketType == MDPacket.Type.Send)
		{
			m_Packet.Write(DataArray);
		}
		else
		{
			m_Packet.Read(DataArray);
		}
	}

	/// <summary>
	/// m_Protocol must already hold the message id, because it seeds the scramble index: the first
	/// body byte uses index m_Protocol &amp; 0xFF, the next one index + 1, and so on, wrapping
	/// after 0xFF.
	/// </summary>
	protected void SyncBegin(bool NeedXor)
	{
		m_Ok = true;

		if (m_Packet.MDPacketType == MDPacket.Type.Receive && NeedXor) 
		{
			byte[] buffer = m_Packet.GetBuffer();
			int size = m_Packet.Size;
			short packetCheckSum = 0;
			int currSize = 4;
			int currProtocol = m_Protocol;

			// Unscrambles and sums every body byte except the last, which holds the checksum.
			while (currSize < size - 1)
			{
				buffer[currSize] = (byte)(buffer[currSize] ^ SCRAMBLE.Data[currProtocol++ & 0xFF]);
				packetCheckSum += buffer[currSize];
				currSize++;
			}

			buffer[currSize] = (byte)(buffer[currSize] ^ SCRAMBLE.Data[currProtocol & 0xFF]);
			// Only the low byte of the sum is compared: body bytes 0x80 and 0x90 sum to 0x110, so
			// the checksum byte must be 0x10.
			if ((byte)packetCheckSum != buffer[currSize])
			{
				m_Ok = false;
			}
		}
	}

	/// <summary>
	/// Must run after all field Syncs, because the size field is taken from the packet's current
	/// size.
	/// </summary>
	protected void SyncEnd(bool NeedXor)
	{
		// Header values are written in BitConverter byte order, which the receive loop reads as
		// little-endian.
		byte[] bytes = BitConverter.GetBytes((short)m_Packet.Size);
		byte[] bytes2 = BitConverter.GetBytes(m_Protocol);
		m_Packet.WritePos(bytes, 0);
		m_Packet.WritePos(bytes2, 2);
		if (m_Packet.MDPacketType == MDPacket.Type.Send && NeedXor)
		{
			byte[] buffer = m_Packet.GetBuffer();
			int size = m_Packet.Size;
			short sum = 0;
			int num = 4;
			int num2 = (int)m_Protocol;
			// Sums each body byte before scrambling it, so the checksum covers the plain bytes,
			// the same ones the receive side sums after unscrambling.
			while (num < size)
			{
				sum += buffer[num];
				buffer[num] = (byte)(buffer[num] ^ SCRAMBLE.Data[num2++ & 0xFF]);
				num++;
			}
			// The checksum byte goes at position size, right after the body, scrambled with the
			// next index in the sequence.
			m_Packet.WritePos(new byte[] { (byte)(sum ^ SCRAMBLE.Data[num2 & 0xFF]) }, num);
			// The size field is written again so that it matches m_Packet.Size once the checksum
			// byte has been placed.
			m_Packet.WritePos(BitConverter.GetBytes((short)m_Packet.Size), 0);
		}
	}

	/// <summary>
	/// Client messages are scrambled; only the server-internal db_* messages pass false.
	/// </summary>
	protected void SyncBegin()
	{
		SyncBegin(true);
	}

	protected void SyncEnd()
	{
		SyncEnd(true);
	}

	/// <summary>
	/// Wire form is a 2-byte length without the terminator, then the UTF-8 bytes with a trailing
	/// zero: "hi" is sent as 02 00 68 69 00.
	/// </summary>
	protected void Sync(ref string Text)
	{
		if (m_Packet.MDPacketType == MDPacket.Type.Send)
		{
			Text += '\0';
			byte[] bytes = System.Text.Encoding.UTF8.GetBytes(Text);
			short num = (short)(bytes.Length - 1);
			byte[] bytes2 = BitConverter.GetBytes(num);
			m_Packet.Write(bytes2);
			m_Packet.Write(bytes);
		}
		else
		{
			short num2 = 0;
			byte[] array = BitConverter.GetBytes(num2);
			m_Packet.Read(array);
			num2 = BitConverter.ToInt16(array, 0);
			// Reads the length plus one byte for the terminator, then decodes only the length
			// bytes.
			byte[] array2 = new byte[num2 + 1];
			m_Packet.Read(array2);
			Text = System.Text.Encoding.UTF8.GetString(array2, 0, num2);
		}
	}
	/// <summary>
	/// Each scalar overload turns the value into its fixed-width BitConverter bytes, passes them
	/// through SyncFunction and converts them back. On Send the value comes back unchanged; on
	/// Receive it takes the bytes that were read.
	/// </summary>
	protected void Sync(ref sbyte Value)
	{
		byte[] array = new byte[1];
		array[0] = (byte)Value;
		this.SyncFunction(array);
		Value = (sbyte)array[0];
	}

	protected void Sync(ref short Value)
	{
		byte[] dataArray = BitConverter.GetBytes(Value);
		this.SyncFunction(dataArray);
		Value = BitConverter.ToInt16(dataArray, 0);
	}

	protected void Sync(ref int Value)
	{
		byte[] dataArray = BitConverter.GetBytes(Value);
		this.SyncFunction(dataArray);
		Value = BitConverter.ToInt32(dataArray, 0);
	}

	protected void Sync(ref long Value)
	{
		byte[] dataArray = BitConverter.GetBytes(Value);
		this.SyncFunction(dataArray);
		Value = BitConverter.ToInt64(dataArray, 0);
	}

	protected void Sync(ref double Value)
	{
		byte[] dataArray = BitConverter.GetBytes(Value);
		this.SyncFunction(dataArray);
		Value = BitConverter.Int64BitsToDouble(BitConverter.ToInt64(dataArray, 0));
	}

	protected void Sync(ref byte Value)
	{
		byte[] array = new byte[1];
		array[0] = Value;
		this.SyncFunction(array);
		Value = array[0];
	}

	protected void Sync(ref ushort Value)
	{
		byte[] dataArray = BitConverter.GetBytes(Value);
		this.SyncFunction(dataArray);
		Value = BitConverter.ToUInt16(dataArray, 0);
	}

	protected void Sync(ref uint Value)
	{
		byte[] dataArray = BitConverter.GetBytes(Value);
		this.SyncFunction(dataArray);
		Value = BitConverter.ToUInt32(dataArray, 0);
	}

	protected void Sync(ref ulong Value)
	{
		byte[] dataArray = BitConverter.GetBytes(Value);
		this.SyncFunction(dataArray);
		Value = BitConverter.ToUInt64(dataArray, 0);
	}

	/// <summary>
	/// The list overloads write a 2-byte prefix holding the byte count, not the item count: three
	/// ints give a prefix of 12 followed by 12 bytes. On Receive the prefix is divided by the
	/// element size. Since the prefix is a short, at most 32767 bytes of items fit.
	/// </summary>
	protected void Sync(ref List<sbyte> ValueList)
	{
		if (m_Packet.MDPacketType == MDPacket.Type.Send)
		{
			short num = (short)((ValueList.Count * 1));
			this.Sync(ref num);
			for (int i = 0; i < ValueList.Count; i++)
			{
				sbyte value = ValueList[i];
				this.Sync(ref value);
			}
		}
		else
		{
			ValueList = new List<sbyte>();
			short num2 = 0;
			byte[] array = BitConverter.GetBytes(num2);
			this.SyncFunction(array);
			num2 = BitConverter.ToInt16(array, 0);
			int num3 = (int)num2 / 1;
			byte[] array2 = new byte[1];
			for (int i = 0; i < num3; i++)
			{
				this.SyncFunction(array2);
				ValueList.Add((sbyte)array2[0]);
			}
		}
	}

	protected void Sync(ref List<short> ValueList)
	{
		if (m_Packet.MDPacketType == MDPacket.Type.Send)
		{
			short num = (short)((ValueList.Count * 2));
			this.Sync(ref num);
			for (int i = 0; i < ValueList.Count; i++)
			{
				short value = ValueList[i];
				this.Sync(ref value);
			}
		}
		else
		{
			ValueList = new List<short>();
			short num2 = 0;
			byte[] array = BitConverter.GetBytes(num2);
			this.SyncFunction(array);
			num2 = BitConverter.ToInt16(array, 0);
			int num3 = (int)num2 / 2;
			short num4 = 0;
			for (int i = 0; i < num3; i++)
			{
				array = BitConverter.GetBytes(num4);
				this.SyncFunction(array);
				num4 = BitConverter.ToInt16(array, 0);
				ValueList.Add(num4);
			}
		}
	}

	protected void Sync(ref List<int> ValueList)
	{
		if (m_Packet.MDPacketType == MDPacket.Type.Send)
		{
			short num = (short)((ValueList.Count * 4));
			this.Sync(ref num);
			for (int i = 0; i < ValueList.Count; i++)
			{
				int value = ValueList[i];
				this.Sync(ref value);
			}
		}
		else
		{
			ValueList = new List<int>();
			short num2 = 0;
			byte[] array = BitConverter.GetBytes(num2);
			this.SyncFunction(array);
			num2 = BitConverter.ToInt16(array, 0);
			int num3 = (int)num2 / 4;
			int num4 = 0;
			for (int i = 0; i < num3; i++)
			{
				array = BitConverter.GetBytes(num4);
				this.SyncFunction(array);
				num4 = BitConverter.ToInt32(array, 0);
				ValueList.Add(num4);
			}
		}
	}

	protected void Sync(ref List<long> ValueList)
	{
		if (m_Packet.MDPacketType == MDPacket.Type.Send)
		{
			short num = (short)((ValueList.Count * 8));
			this.Sync(ref num);
			for (int i = 0; i < ValueList.Count; i++)
			{
				long value = ValueList[i];
				this.Sync(ref value);
			}
		}
		else
		{
			ValueList = new List<long>();
			short num2 = 0;
			byte[] array = BitConverter.GetBytes(num2);
			this.SyncFunction(array);
			num2 = BitConverter.ToInt16(array, 0);
			int num3 = (int)num2 / 8;
			long num4 = 0L;
			for (int i = 0; i < num3; i++)
			{
				array = BitConverter.GetBytes(num4);
				this.SyncFunction(array);
				num4 = BitConverter.ToInt64(array, 0);
				ValueList.Add(num4);
			}
		}
	}

	protected void Sync(ref List<byte> ValueList)
	{
		if (m_Packet.MDPacketType == MDPacket.Type.Send)
		{
			short num = (short)((ValueList.Count * 1));
			this.Sync(ref num);
			for (int i = 0; i < ValueList.Count; i++)
			{
				byte value = ValueList[i];
				this.Sync(ref value);
			}
		}
		else
		{
			ValueList = new List<byte>();
			short num2 = 0;
			byte[] array = BitConverter.GetBytes(num2);
			this.SyncFunction(array);
			num2 = BitConverter.ToInt16(array, 0);
			int num3 = (int)num2 / 1;
			byte[] array2 = new byte[1];
			for (int i = 0; i < num3; i++)
			{
				this.SyncFunction(array2);
				ValueList.Add(array2[0]);
			}
		}
	}

	protected void Sync(ref List<ushort> ValueList)
	{
		if (m_Packet.MDPacketType == MDPacket.Type.Send)
		{
			short num = (short)((ValueList.Count * 2));
			this.Sync(ref num);
			for (int i = 0; i < ValueList.Count; i++)
			{
				ushort value = ValueList[i];
				this.Sync(ref value);
			}
		}
		else
		{
			ValueList = new List<ushort>();
			short num2 = 0;
			byte[] array = BitConverter.GetBytes(num2);
			this.SyncFunction(array);
			num2 = BitConverter.ToInt16(array, 0);
			int num3 = (int)num2 / 2;
			ushort num4 = 0;
			for (int i = 0; i < num3; i++)
			{
				array = BitConverter.GetBytes(num4);
				this.SyncFunction(array);
				num4 = BitConverter.ToUInt16(array, 0);
				ValueList.Add(num4);
			}
		}
	}

	protected void Sync(ref List<uint> ValueList)
	{
		if (m_Packet.MDPacketType == MDPacket.Type.Send)
		{
			short num = (short)((ValueList.Count * 4));
			this.Sync(ref num);
			for (int i = 0; i < ValueList.Count; i++)
			{
				uint value = ValueList[i];
				this.Sync(ref value);
			}
		}
		else
		{
			ValueList = new List<uint>();
			short num2 = 0;
			byte[] array = BitConverter.GetBytes(num2);
			this.SyncFunction(array);
			num2 = BitConverter.ToInt16(array, 0);
			int num3 = (int)num2 / 4;
			uint num4 = 0u;
			for (int i = 0; i < num3; i++)
			{
				array = BitConverter.GetBytes(num4);
				this.SyncFunction(array);
				num4 = BitConverter.ToUInt32(array, 0);
				ValueList.Add(num4);
			}
		}
	}

	protected void Sync(ref List<ulong> ValueList)
	{
		if (m_Packet.MDPacketType == MDPacket.Type.Send)
		{
			short num = (short)((ValueList.Count * 8));
			this.Sync(ref num);
			for (int i = 0; i < ValueList.Count; i++)
			{
				ulong value = ValueList[i];
				this.Sync(ref value);
			}
		}
		else
		{
			ValueList = new List<ulong>();
			short num2 = 0;
			byte[] array = BitConverter.GetBytes(num2);
			this.SyncFunction(array);
			num2 = BitConverter.ToInt16(array, 0);
			int num3 = (int)num2 / 8;
			ulong num4 = 0uL;
			for (int i = 0; i < num3; i++)
			{
				array = BitConverter.GetBytes(num4);
				this.SyncFunction(array);
				num4 = BitConverter.ToUInt64(array, 0);
				ValueList.Add(num4);
			}
		}
	}

	protected void Sync(ref List<string> ValueList)
	{
		if (m_Packet.MDPacketType == MDPacket.Type.Send)
		{
		}
		else
		{
			ValueList = new List<string>();
			short num = 0;
			byte[] array = BitConverter.GetBytes(num);
			this.SyncFunction(array);
			num = BitConverter.ToInt16(array, 0);
			int num2 = (int)num / 8;
			// Unlike the other list overloads, this prefix is read as a count of strings, and each
			// string is read in the length-prefixed string form.
			for (int i = 0; i < (int)num; i++)
			{
				string text = string.Empty;
				this.Sync(ref text);
				ValueList.Add(text);
			}
		}
	}

	/// <summary>
	/// Item size is the unmanaged layout size from Marshal.SizeOf; the prefix counts bytes, as in
	/// the fixed-type overloads.
	/// </summary>
	protected void Sync<T>(ref List<T> ValueList)
	{
		if (m_Packet.MDPacketType == MDPacket.Type.Send)
		{
			short num = (short)(ValueList.Count * Marshal.SizeOf(typeof(T)));
			this.Sync(ref num);
			for (int i = 0; i < ValueList.Count; i++)
			{
				T value = ValueList[i];
				this.Sync<T>(ref value);
			}
		}
		else
		{
			short num2 = 0;
			byte[] array = BitConverter.GetBytes(num2);
			this.SyncFunction(array);
			num2 = BitConverter.ToInt16(array, 0);
			int num3 = (int)num2 / Marshal.SizeOf(typeof(T));
			ValueList = new List<T>();
			T item = default(T);
			for (int i = 0; i < num3; i++)
			{
				this.Sync<T>(ref item);
				ValueList.Add(item);
			}
		}
	}

	/// <summary>
	/// Marshals the value to raw bytes, runs them through SyncFunction, and marshals the result
	/// back into the ref argument.
	/// </summary>
	protected void Sync<T>(ref T Value)
	{
		byte[] bytes = this.GetBytes(Value);
		this.SyncFunction(bytes);
		Value = (T)((object)this.ToValue(bytes, typeof(T)));
	}

	/// <summary>
	/// Copies the unmanaged layout of Obj into a new array through a temporary native buffer, which
	/// is freed before the array is returned.
	/// </summary>
	protected byte[] GetBytes(object Obj)
	{
		int num = Marshal.SizeOf(Obj);
		IntPtr intPtr = Marshal.AllocHGlobal(num);
		Marshal.StructureToPtr(Obj, intPtr, false);
		byte[] array = new byte[num];
		Marshal.Copy(intPtr, array, 0, num);
		Marshal.FreeHGlobal(intPtr);
		return array;
	}

	/// <summary>
	/// Copies the bytes into native memory, marshals them into an instance of Type, and returns
	/// null when the marshaled size differs from the array length.
	/// </summary>
	protected object ToValue(byte[] DataArray, Type Type)
	{
		IntPtr intPtr = Marshal.AllocHGlobal(DataArray.Length);
		Marshal.Copy(DataArray, 0, intPtr, DataArray.Length);
		object result = Marshal.PtrToStructure(intPtr, Type);
		Marshal.FreeHGlobal(intPtr);
		if (Marshal.SizeOf(result) != DataArray.Length)
		{
			return null;
		}
		return result;
	}
}
