/*
 * Maintains one client TCP connection on which connect, send, receive and disconnect all run as
 * asynchronous Begin/End pairs. When a connect completes, a receive loop starts. Each completed
 * read is appended to a shared buffer and split into length-prefixed frames, and every complete
 * frame is handed to the callback set with SetPacketCallback. A peer close or an invalid frame
 * length starts a disconnect, whose completion raises the disconnect and forward events. A socket
 * error while receiving closes the socket and raises ReConnectEvent with the address stored in _IP
 * and _iPort.
 */
using System;
using System.Net.Sockets;
using UnityEngine;

public sealed class AsyncTCPSocket : CSocket
{
	public delegate void ForwardConnectEvent(string IP, int iPort);

	public delegate void DisconnectEvent();

	public delegate void PacketCallback(byte[] Buffer, int Offset, int Size);

	/// <summary>
	/// Holds received bytes that have not yet been parsed into frames; a frame that declares a
	/// length above 16384 is rejected.
	/// </summary>
	private byte[] m_Buffer = new byte[16384];

	/// <summary>
	/// Number of valid bytes held from index 0 of m_Buffer, kept across reads so a frame split over
	/// several reads can be completed.
	/// </summary>
	private int m_ReceivedSize;

	/// <summary>
	/// Start of the next unparsed frame within the valid bytes; it is back to 0 when each receive
	/// pass ends.
	/// </summary>
	private int m_FinalOffset;

	private int m_iReconnectCount;

	private AsyncTCPSocket.PacketCallback m_PacketCallbackFunc;

	public event AsyncTCPSocket.DisconnectEvent    ServerDisconnectEvent;

	public event AsyncTCPSocket.ForwardConnectEvent    ServerForwardEvent;

	public event AsyncTCPSocket.ForwardConnectEvent    ReConnectEvent;

	public string _IP { get; set; }

	public int _iPort { get; set; }

	public AsyncTCPSocket() : base(ProtocolType.Tcp)
	{
	}

	/// <summary>
	/// Does nothing if m_Socket is null, which is the case after ReConnect has run; otherwise
	/// completion continues in ConnectCallback.
	/// </summary>
	public override void Connect(string IP, int Port)
	{
		try
		{
			if (this.m_Socket != null)
			{
				this.m_Socket.BeginConnect(IP, Port, new AsyncCallback(this.ConnectCallback), this.m_Socket);
				Debug.Log("Current IP = " + IP);
				Debug.Log("Current Port = " + Port.ToString());
			}
		}
		catch (SocketException ex)
		{
			Debug.Log(ex.Message);
		}
	}

	/// <summary>
	/// Sends Size bytes from offset 0, and only while connected; otherwise the data is dropped
	/// without an error; SendCallback logs the completion.
	/// </summary>
	public override void Send(byte[] Buffer, int Size)
	{
		try
		{
			if (this.m_Socket.Connected)
			{
				this.m_Socket.BeginSend(Buffer, 0, Size, SocketFlags.None, new AsyncCallback(this.SendCallback), this.m_Socket);
			}
		}
		catch (SocketException ex)
		{
			Debug.Log(ex.Message);
		}
	}

	/// <summary>
	/// Reads into the free tail of m_Buffer, after any partial frame kept from earlier reads. It
	/// uses m_Listen, which ConnectCallback sets, so it must not run before a connect has
	/// completed.
	/// </summary>
	public override void Receive()
	{
		this.m_Listen.BeginReceive(this.m_Buffer, this.m_ReceivedSize, this.m_Buffer.Length - this.m_ReceivedSize, SocketFlags.None, new AsyncCallback(this.ReceiveCallback), this.m_Listen);
	}

	public override void Disconnect()
	{
		if (this.m_Socket != null)
		{
			if (this.m_Socket.Connected)
			{
				this.m_Socket.Shutdown(SocketShutdown.Both);
			}
			this.m_Socket.BeginDisconnect(true, new AsyncCallback(this.DisconnectCallback), this.m_Socket);
		}
	}

	public bool IsConnected()
	{
		return this.m_Socket.Connected;
	}

	public void SetPacketCallback(AsyncTCPSocket.PacketCallback Callback)
	{
		this.m_PacketCallbackFunc = Callback;
	}

	/// <summary>
	/// On success the connected socket becomes m_Listen and the receive loop starts; on failure it
	/// only logs and no receive is started.
	/// </summary>
	private void ConnectCallback(IAsyncResult AsyncResult)
	{
		Socket m_Socket = (Socket)AsyncResult.AsyncState;
		try
		{
			m_Socket.EndConnect(AsyncResult);
			this.m_Listen = m_Socket;
		}
		catch (SocketException ex)
		{
			Debug.Log(ex.Message);
			return;
		}
		this.Receive();
		Debug.Log("GameServer Connect");
		Debug.Log("Start to Receive");
	}

	private void SendCallback(IAsyncResult AsyncResult)
	{
		int num = this.m_Socket.EndSend(AsyncResult);
		Debug.Log("Completed to send packet : " + num + "bytes");
	}

	/// <summary>
	/// Frame format: two little-endian length bytes that count the whole frame, header included,
	/// followed by the payload. The loop handles every complete frame held in the buffer and keeps
	/// any incomplete tail for the next read.
	/// </summary>
	private void ReceiveCallback(IAsyncResult AsyncResult)
	{
		try
		{
			Socket socket = (Socket)AsyncResult.AsyncState;
			int received = socket.EndReceive(AsyncResult);
			this.m_ReceivedSize += received;
			Debug.Log("Received total : " + this.m_ReceivedSize + "bytes");
			// EndReceive returns 0 when the peer has closed the connection, so the connection is
			// shut down instead of reading again.
			if (received == 0 || this.m_ReceivedSize == 0)
			{
				this.Disconnect();
				return;
			}
			if (this.m_ReceivedSize >= 2)
			{
				while (this.m_ReceivedSize - this.m_FinalOffset >= 2)
				{
					// Example: bytes 05 00 give a length of 5, meaning a 2-byte header plus 3
					// payload bytes.
					int num = (int)this.m_Buffer[this.m_FinalOffset] | (int)this.m_Buffer[this.m_FinalOffset + 1] << 8;
					if (num < 2 || num > this.m_Buffer.Length)
					{
						Debug.Log("Invalid packet size : " + num + "bytes");
						this.Disconnect();
						return;
					}
					// The frame is not complete yet, so parsing stops and the next read appends
					// the rest.
					if (num > this.m_ReceivedSize - this.m_FinalOffset)
					{
						Debug.Log("Remain bytes : " + (num - this.m_ReceivedSize) + "bytes");
						break;
					}
					if (this.m_PacketCallbackFunc != null)
					{
						this.m_PacketCallbackFunc(this.m_Buffer, this.m_FinalOffset, num);
						Debug.Log("Create Packet : " + num + "bytes");
						// The frame bytes are zeroed once the callback returns, so the callback
						// must take what it needs before returning.
						Array.Clear(this.m_Buffer, this.m_FinalOffset, num);
					}
					this.m_FinalOffset += num;
					if (this.m_FinalOffset == this.m_ReceivedSize)
					{
						this.m_ReceivedSize = 0;
						this.m_FinalOffset = 0;
						break;
					}
				}
				// Moves the leftover partial frame to the front. Example: 7 bytes held, a 3-byte
				// frame consumed, next length 5 > 4 remaining; the 4 bytes move to index 0,
				// m_ReceivedSize becomes 4, and the next read starts at offset 4.
				if (this.m_FinalOffset > 0)
				{
					int remain = this.m_ReceivedSize - this.m_FinalOffset;
					if (remain > 0)
					{
						Array.Copy(this.m_Buffer, this.m_FinalOffset, this.m_Buffer, 0, remain);
					}
					this.m_ReceivedSize = remain;
					this.m_FinalOffset = 0;
				}
			}
			this.Receive();
		}
		catch (SocketException ex)
		{
			Debug.Log(ex.Message);
			// Socket errors during receive are handed to ReConnect and are not rethrown.
			this.ReConnect();
		}
	}

	/// <summary>
	/// Acts only when ReConnectEvent has a subscriber. The socket is closed and the field is
	/// cleared first, so handlers get the stored _IP and _iPort and cannot reuse this socket.
	/// </summary>
	public void ReConnect()
	{
		if (this.ReConnectEvent != null)
		{
			this.m_Socket.Close();
			this.m_Socket = null;
			this.ReConnectEvent(this._IP, this._iPort);
		}
	}

	/// <summary>
	/// Raises ServerDisconnectEvent whether or not EndDisconnect succeeds. ServerForwardEvent, if
	/// subscribed, then gets the stored address after the socket is closed.
	/// </summary>
	private void DisconnectCallback(IAsyncResult AsyncResult)
	{
		Socket m_Socket = (Socket)AsyncResult.AsyncState;
		try
		{
			m_Socket.EndDisconnect(AsyncResult);
			Debug.Log("Disconnected");
		}
		catch (SocketException ex)
		{
			Debug.Log(ex.Message);
		}
		if (this.ServerDisconnectEvent != null)
		{
			this.ServerDisconnectEvent();
		}
		if (this.ServerForwardEvent != null)
		{
			m_Socket.Close();
			m_Socket = null;
			this.ServerForwardEvent(this._IP, this._iPort);
		}
	}
}
