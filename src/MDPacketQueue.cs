/*
 * First-in, first-out queue of MDPacket objects built from buffer slices; check Empty before
 * Dequeue, because Queue.Dequeue throws on an empty queue.
 */
using System;
using System.Collections;
using System.Collections.Generic;

public class MDPacketQueue
{
	private Queue<MDPacket> m_Queue = new Queue<MDPacket>();

	public bool Empty
	{
		get
		{
			return this.m_Queue.Count == 0;
		}
	}

	public MDPacketQueue()
	{
	}

	public MDPacket Dequeue()
	{
		return this.m_Queue.Dequeue();
	}

	public void Enqueue(byte[] Buffer, int Offset, int Size)
	{
		this.m_Queue.Enqueue(new MDPacket(Buffer, Offset, Size));
	}
}
