/*
 * Holds client-side copies of server records and runs the game-server connection. The `Client*`
 * and `RS_Client*` classes copy each field of a received server struct, building new lists and new
 * entry objects. `GameNetworkClient`, a Unity component, connects in Start and lets the socket put
 * incoming packets on a queue. Update drains that queue on the main thread and sends each packet
 * to the handler registered for its command. The same Update retries a dropped connection after a
 * delay and moves the state from Connecting to Online.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ClientCharInfo
{
	public ClientCharInfo(CharInfo Data)
	{
		charindex = Data.charindex;
		level = Data.level;
		iExp = Data.iExp;
		iSlot = Data.iSlot;
		iEquipslot = Data.iEquipslot;
		byChangeClassCount = Data.byChangeClassCount;
	}
	public ClientCharInfo()
	{
		charindex         = 0;
		level         = 0;
		iExp         = 0;
		iSlot         = 0;
		iEquipslot         = 0;
		byChangeClassCount         = 0;
	}
	public UInt32 charindex;
	public Byte level;
	public UInt32 iExp;
	public UInt32 iSlot;
	public Byte iEquipslot;
	public byte byChangeClassCount;
};
public class ClientStageInfo
{
	public ClientStageInfo(StageInfo Data)
	{
		stageid = Data.stageid;
		starcount = Data.starcount;
		hiscore = Data.hiscore;
		openTime = Data.openTime;
		playcount = Data.playcount;
	}
	public ClientStageInfo()
	{
		stageid      = 0;
		starcount      = 0;
		hiscore      = 0;
		openTime      = 0;
		playcount      = 0;
	}
	public UInt32 stageid;
	public Byte starcount;
	public UInt32 hiscore;
	public Int64 openTime;
	public UInt32 playcount;
};
public class ClientBuy_ItemData
{
	public ClientBuy_ItemData(Buy_ItemData Data)
	{
		Item_Type = Data.Item_Type;
		Buy_Type = Data.Buy_Type;
		Value = Data.Value;
		Param = Data.Param;
	}
	public Byte Item_Type;
	public Byte Buy_Type;
	public UInt32 Value;
	public UInt32 Param;
};
public class RS_ClientUser_Info
{
	public RS_ClientUser_Info(rs_user_info Data)
	{
		level = Data.level;
		Exp = Data.Exp;
		RechargeTime = Data.RechargeTime;
		selectcharid = Data.selectcharid;
		selectslotid = Data.selectslotid;
		selectstoneid = Data.selectstoneid;
		initWorldID = Data.initWorldID;
		// New lists are built and filled item by item from the server struct, so later changes to
		// `Data` do not reach these lists.
		selectunitlist = new List<UInt32>();
		charlist = new List<ClientCharInfo>();
		stonelist = new List<ClientCharInfo>();
		unitlist = new List<ClientCharInfo>();

		foreach(var  list in Data.selectunitlist)
		{
			selectunitlist.Add(list);
		}

		foreach(var  list in Data.charlist)
		{
			ClientCharInfo item = new ClientCharInfo(list);
			charlist.Add(item);
		}

		foreach(var  list in Data.stonelist)
		{
			ClientCharInfo item = new ClientCharInfo(list);
			stonelist.Add(item);
		}

		foreach(var  list in Data.unitlist)
		{
			ClientCharInfo item = new ClientCharInfo(list);
			unitlist.Add(item);
		}
	}
	public RS_ClientUser_Info()
	{
		level         = 0;
		Exp         = 0;
		RechargeTime         = 0;
		selectcharid         = 0;
		selectslotid         = 0;
		selectstoneid         = 0;
		initWorldID         = 0;
		selectunitlist = new List<UInt32>();
		charlist = new List<ClientCharInfo>();
		stonelist = new List<ClientCharInfo>();
		unitlist = new List<ClientCharInfo>();
	}
	public UInt32 level;
	public UInt32 Exp;
	public Int64 RechargeTime;
	public UInt32 selectcharid;
	public UInt32 selectslotid;
	public UInt32 selectstoneid;
	public UInt32 initWorldID;
	public List<UInt32> selectunitlist;
	public List<ClientCharInfo> charlist;
	public List<ClientCharInfo> stonelist;
	public List<ClientCharInfo> unitlist;
};

public class RS_ClientStage_Info
{
	public RS_ClientStage_Info(rs_user_stage_info Data)
	{
		stageInfo = new List<ClientStageInfo>();
		foreach(var item in Data.stageInfo)
		{
			ClientStageInfo stage = new ClientStageInfo(item);
			stageInfo.Add(stage);
		}

	}

	public List<ClientStageInfo> stageInfo;
};

public class GameNetworkClient : MonoBehaviour,NetworkClient
{
	enum NetworkState
	{
			Disconnect,
			Connecting,
			Connected,
			Online,
	};
	/// <summary>
	/// Moves from Connecting to Connected to Online in Update. Connect, `OnReConnect` and
	/// `OnForward` each set it back to Connecting.
	/// </summary>
	NetworkState						m_NetworkState;
		
	/// <summary>
	/// Replaced by `OnReConnect` and `OnForward`. Each new socket needs the same event handlers and
	/// packet callback attached again.
	/// </summary>
	AsyncTCPSocket						m_Socket = new AsyncTCPSocket();
	/// <summary>
	/// The same queue is handed to every new socket, so packets keep reaching Update after a
	/// reconnect or forward.
	/// </summary>
	MDPacketQueue						m_MDPacketQueue = new MDPacketQueue();
	MDPacketHandler						m_PacketHandler = new MDPacketHandler();
	/// <summary>
	/// Countdown to the next retry. Start sets it to the full delay, so the first retry cannot come
	/// earlier than that.
	/// </summary>
	private float 						m_fDelayTime = 0.0f;
	private float 						m_fReCounnetDelayTime = 30.0f;
	/// <summary>
	/// Reconnects since the last time Connecting reached Connected. Update resets it to 0 at that
	/// point.
	/// </summary>
	public int _ReConnectCount
	{
		get; set;
	}
	public	MDPacketHandler				PacketHandler	{	get { 	return m_PacketHandler;		}	}
	// The game server's address, a setting (stubs/GameServer listens there; port from GAME_SERVER_PORT).
	public static string				_ServerIP = "127.0.0.1";
	/// <summary>
	/// The port comes from the `GAME_SERVER_PORT` environment variable, with a default when it is
	/// unset. A value that is not an integer makes `int.Parse` throw when the static fields are set
	/// up.
	/// </summary>
	public static int					_ServerPort = int.Parse(Environment.GetEnvironmentVariable("GAME_SERVER_PORT") ?? "20200");
		
	/// <summary>
	/// Handlers are attached before Connect, so nothing the socket raises during connecting is
	/// missed.
	/// </summary>
	void								Start()
	{		
		m_Socket.ServerDisconnectEvent += Disconnect;		
		m_Socket.SetPacketCallback(m_MDPacketQueue.Enqueue);
		m_Socket.ReConnectEvent += OnReConnect;
		
		m_fDelayTime = m_fReCounnetDelayTime;
		Connect();
	}
			
	void								OnDestroy()		
	{
		m_Socket.ServerDisconnectEvent -= Disconnect;	
		m_NetworkState = NetworkState.Disconnect;		
		m_Socket.ReConnectEvent -= OnReConnect;
		if(m_Socket.IsConnected()) 
		{ 
			m_Socket.Disconnect(); 
			m_Socket.Close(); 
		}		
	}
		
	void								Update()
	{
		// Every queued packet is handled in the same frame. A command with no registered function
		// is dropped.
		while(!m_MDPacketQueue.Empty)	
		{
			MDPacket packet = m_MDPacketQueue.Dequeue();
			MDProtocol protocol = new MDProtocol(packet.GetBuffer());
			
			// 메시지 처리
			MDPacketHandler.ProtocolFunc func = m_PacketHandler.GetFunction(protocol.Cmd);
			if(func != null) 
			{  
				func(packet);                                               
			}
		}

		// The countdown also runs while connected. After 50 seconds online, a drop is retried on
		// the next frame and then every 30.
		m_fDelayTime -= Time.deltaTime;

		// 접속이 끊어졌을때 재접속
		if (m_Socket != null && !m_Socket.IsConnected() && m_fDelayTime <= 0.0f)
		{
			m_fDelayTime = m_fReCounnetDelayTime;
			m_Socket.ReConnect();
		}

		// 접속
		switch(m_NetworkState)
		{
		case NetworkState.Connecting:
			if(m_Socket != null && m_Socket.IsConnected())
			{
				// Connected lasts exactly one frame before the next Update switches to Online.
				m_NetworkState = NetworkState.Connected;
				_ReConnectCount = 0;


				Debug.Log("Connected to Gameserver");
			}
			break;
		case NetworkState.Connected:
			m_NetworkState = NetworkState.Online;

			Debug.Log("Connect Succ");
			
			break;
		case NetworkState.Online:		
			break;
		}					
	}

	public string GetCurrentIP()
	{
		return m_Socket._IP;
	}
		
	public bool							IsConnected()
	{ 
		return m_Socket.IsConnected() ? true : false; 
	}
		
	public void							Send(MDPacket Packet)
	{		
		m_Socket.Send(Packet.GetBuffer(), Packet.Size);	
	}
	
	public void							Connect()
	{
		m_Socket._iPort = _ServerPort;
		m_Socket._IP = _ServerIP;
		m_Socket.Connect(m_Socket._IP, m_Socket._iPort);
		m_NetworkState = NetworkState.Connecting;
	}
	
	/// <summary>
	/// Drops the current connection and stores a new endpoint. It also subscribes `OnForward`, so
	/// the move happens when the socket raises `ServerForwardEvent`.
	/// </summary>
	public void                     Connected(string IP , int iPort)
	{
		m_Socket.Disconnect();
		m_Socket._IP = IP;
		m_Socket._iPort = iPort;
		m_Socket.ServerForwardEvent += OnForward;
	}
	
	public void							Disconnect()
	{
	}
	private void						CallBackDisconnect()
	{
		Application.Quit();
	}
	/// <summary>
	/// Closes the old socket and builds a fresh one, sharing the queue and handlers. It then
	/// connects to the given endpoint and counts one more reconnect.
	/// </summary>
	public void							OnReConnect( string IP, int iPort )
	{
		m_Socket.Close();
		m_Socket = null;
		m_Socket = new AsyncTCPSocket();
		m_Socket.ServerDisconnectEvent += Disconnect;		
		m_Socket.SetPacketCallback(m_MDPacketQueue.Enqueue);
		m_Socket.ReConnectEvent += OnReConnect;

		m_Socket.Connect(IP, iPort);
		m_Socket._IP = IP;
		m_Socket._iPort = iPort;
		_ReConnectCount++;
		m_NetworkState = NetworkState.Connecting;
	}


	/// <summary>
	/// Works like `OnReConnect`, but `_ReConnectCount` stays unchanged.
	/// </summary>
	public void							OnForward( string IP, int iPort )
	{
		m_Socket.Close();
		m_Socket = null;
		m_Socket = new AsyncTCPSocket();
		m_Socket.ServerDisconnectEvent += Disconnect;		
		m_Socket.SetPacketCallback(m_MDPacketQueue.Enqueue);
		m_Socket.ReConnectEvent += OnReConnect;
	
		m_Socket.Connect(IP, iPort);
		m_Socket._IP = IP;
		m_Socket._iPort = iPort;
		m_NetworkState = NetworkState.Connecting;
	}
};
public class messagedata
{
	public UInt32 messageid;
	public Byte msgindex;
	public Byte type;
	public short amount;
};
