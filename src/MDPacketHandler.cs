/*
 * Maps 16-bit protocol ids to handler delegates. AddFunction keeps the first handler registered
 * for an id and ignores later ones, and GetFunction returns null for an id with no handler.
 */
using System;
using System.Collections.Generic;

public class MDPacketHandler
{
	public delegate void ProtocolFunc(MDPacket Packet);

	public class EventFunc
	{
		public event MDPacketHandler.ProtocolFunc eventFunc;
	}

	private Dictionary<short, MDPacketHandler.ProtocolFunc> m_Map = new Dictionary<short, MDPacketHandler.ProtocolFunc>();

	public MDPacketHandler()
	{
	}

	public void AddFunction(short Protocol, MDPacketHandler.ProtocolFunc Func)
	{
		if (!this.m_Map.ContainsKey(Protocol))
		{
			this.m_Map.Add(Protocol, Func);
		}
	}

	public void RemoveFunction(short Protocol)
	{
		this.m_Map.Remove(Protocol);
	}

	public MDPacketHandler.ProtocolFunc GetFunction(short Protocol)
	{
		MDPacketHandler.ProtocolFunc result = null;
		if (this.m_Map.ContainsKey(Protocol))
		{
			result = this.m_Map[Protocol];
		}
		return result;
	}
}
