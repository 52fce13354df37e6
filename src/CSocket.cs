/*
 * Base for the socket wrappers: the constructor creates an IPv4 stream socket of the given
 * protocol with keep-alive on, while m_Listen is left for subclasses to set.
 */
using System;
using System.Net.Sockets;

public abstract class CSocket
{
	protected Socket m_Socket;
	protected Socket m_Listen;

	protected CSocket(ProtocolType Type)
	{
		this.m_Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, Type);
		this.m_Socket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.KeepAlive, true);
	}

	public abstract void Connect(string IP, int Port);

	public abstract void Send(byte[] Buffer, int Length);

	public abstract void Receive();

	public abstract void Disconnect();

	public void Close()
	{
		if (this.m_Socket != null)
		{
			this.m_Socket.Close();
		}
	}
}
