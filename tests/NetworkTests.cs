/*
 * Tests the client's network layer: protocol messages turned into packet bytes and read back,
 * framing of TCP reads on a loopback listener, and the packet handlers that update MyInfo and the
 * request locks. Each test starts from a reset engine, with the shared static server port set so
 * that a session finds no server. Dispose restores that port. Encode is the shared path: a message
 * writes itself into an empty MDPacket, and a fresh message reads the bytes back through the same
 * ProcessPacket call. Receive passes the bytes to the client's registered handler in the same way.
 * WaitFor polls for up to five seconds and then asserts.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;
using Xunit;

// Issue 13: the TCP game-server session. Packet framing (MDPacket, MDPacketQueue, AsyncTCPSocket),
// a message's round trip through XProtocol and SCRAMBLE, and the handlers changing MyInfo.
[Collection("Engine")]
public class NetworkTests : IDisposable
{
	/// <summary>
	/// Field initializers run before the constructor body, so this captures the real port before
	/// the constructor overwrites the static.
	/// </summary>
	readonly int _Port = GameNetworkClient._ServerPort;

	public NetworkTests()
	{
		EngineHost.Reset();
		GameNetworkClient._ServerPort = 1;			// nothing listens there
	}

	public void Dispose()
	{
		// The port is static and shared by every test in the collection, so it must be put back
		// after each one.
		GameNetworkClient._ServerPort = _Port;
	}

	static byte[] Encode(XProtocol proto)
	{
		MDPacket packet = new MDPacket();
		proto.ProcessPacket(packet);
		// GetBuffer returns the whole backing array, so only the first Size bytes form the packet.
		return packet.GetBuffer().Take(packet.Size).ToArray();
	}

	static void WaitFor(Func<bool> done, bool runFrames = false)
	{
		Stopwatch watch = Stopwatch.StartNew();
		while (!done() && watch.ElapsedMilliseconds < 5000)
		{
			// Frames are stepped only when the condition changes inside engine updates, such as
			// the session's connection state.
			if (runFrames)
				EngineHost.Frame();
			Thread.Sleep(10);
		}
		// The condition is checked once more, so a timeout fails the assertion instead of hanging
		// the test.
		Assert.True(done());
	}

	[Fact]
	public void Message_RoundTrip_IsScrambled_AndReadsBackEveryField()
	{
		rs_user_info sent = new rs_user_info { level = 5, Exp = 120, RechargeTime = -3, selectcharid = 1001001005, selectslotid = 1, selectstoneid = 1003001010 };
		sent.selectunitlist.Add(2);
		sent.charlist.Add(new CharInfo { charindex = 1001001005, level = 3, iExp = 70000, iSlot = 1, byChangeClassCount = 2 });
		sent.stonelist.Add(new CharInfo { charindex = 1003001010, level = 4 });
		byte[] bytes = Encode(sent);
		// If level were written plainly, the four bytes after the size and id would read 5, 0, 0,
		// 0.
		Assert.NotEqual(new byte[] { 5, 0, 0, 0 }, bytes.Skip(4).Take(4).ToArray());

		rs_user_info read = new rs_user_info();
		read.ProcessPacket(new MDPacket(bytes, 0, bytes.Length));
		Assert.Equal((5u, 120u, -3L, 1001001005u, 1u, 1003001010u), (read.level, read.Exp, read.RechargeTime, read.selectcharid, read.selectslotid, read.selectstoneid));
		Assert.Equal(new uint[] { 2 }, read.selectunitlist);
		CharInfo hero = Assert.Single(read.charlist);
		// iEquipslot is never set, so this checks that its default 0 also survives the round trip.
		Assert.Equal((1001001005u, (byte)3, 70000u, 1u, (byte)0, (byte)2), (hero.charindex, hero.level, hero.iExp, hero.iSlot, hero.iEquipslot, hero.byChangeClassCount));
		Assert.Equal((1003001010u, (byte)4), (read.stonelist[0].charindex, read.stonelist[0].level));
		Assert.Empty(read.unitlist);
	}

	/// <summary>
	/// Exposes the base class's m_Ok flag, which the read sets from its checksum check.
	/// </summary>
	class Checked : rs_authorized { public bool Ok { get { return m_Ok; } } }

	// The checksum byte is the last one counted in the size, and a body summing past 255 passes its check.
	[Fact]
	public void ScrambledPacket_CarriesItsChecksum_AndStringsReadBackWhole()
	{
		byte[] bytes = Encode(new rs_authorized { noticeurl = "http://notice", homeurl = "home", major = 1, minor = 2, imageurl = "img" });
		// The Int16 size at offset 0 counts the whole encoded packet.
		Assert.Equal(bytes.Length, BitConverter.ToInt16(bytes, 0));
		Checked read = new Checked();
		read.ProcessPacket(new MDPacket(bytes, 0, bytes.Length));
		Assert.True(read.Ok);
		Assert.Equal(("http://notice", "home", (byte)2, "img"), (read.noticeurl, read.homeurl, read.minor, read.imageurl));
	}

	// Framing by the size in the header, the id after it, and packets copied out of the socket's
	// buffer (it clears it after each callback, before these are read).
	[Fact]
	public void Socket_SplitPacket_AndTwoPacketsInOneRead_ComeOutWhole()
	{
		// Port 0 lets the OS pick a free port, which is then read back from LocalEndpoint.
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		MDPacketQueue queue = new MDPacketQueue();
		AsyncTCPSocket socket = new AsyncTCPSocket();
		socket.SetPacketCallback(queue.Enqueue);
		socket.Connect("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
		using (Socket server = listener.AcceptSocket())
		{
			byte[] first = Encode(new rs_update_shieldcount { rechargeTime = 1, shieldcount = 7 });
			// Sending three bytes and then pausing makes the client see a partial packet and wait
			// for the rest.
			server.Send(first, 0, 3, SocketFlags.None);
			Thread.Sleep(100);
			server.Send(first, 3, first.Length - 3, SocketFlags.None);
			// Both packets go out in one send, so a single read can hold two packets that must be
			// split by their sizes.
			server.Send(Encode(new rs_game_start()).Concat(Encode(new rs_user_exp_update { userexp = 44 })).ToArray());

			MDPacket[] packets = new MDPacket[3];
			for (int i = 0; i < 3; i++)
			{
				// Packets arrive through the socket's callback, so each one is awaited before it
				// is dequeued.
				WaitFor(() => !queue.Empty);
				packets[i] = queue.Dequeue();
			}
			// The ids read back in order show that the packets stay whole and keep their order.
			Assert.Equal(new short[] { 18194, 23046, 23202 }, packets.Select(p => new MDProtocol(p.GetBuffer()).Cmd));
			rs_update_shieldcount shield = new rs_update_shieldcount();
			shield.ProcessPacket(packets[0]);
			rs_user_exp_update exp = new rs_user_exp_update();
			exp.ProcessPacket(packets[2]);
			Assert.Equal((1L, 7, 44u), (shield.rechargeTime, shield.shieldcount, exp.userexp));
		}
		socket.Disconnect();
		listener.Stop();
	}

	/// <summary>
	/// The session needs the app singleton and a MyInfo with a test account before Initialize runs.
	/// </summary>
	static NetworkSession StartSession()
	{
		AppInstance.CreateInstance();
		AppInstance app = AppInstance.Instance;
		app._MyInfo = new MyInfo { UserInfoFactor = new UserInfo_Factor() };
		app._MyInfo.TestAccountInfo();
		app._ClientNetWork = new GameObject("NetworkSession").AddComponent<NetworkSession>();
		app._ClientNetWork.Initialize(false);
		return app._ClientNetWork;
	}

	static void Receive(XProtocol proto)
	{
		byte[] bytes = Encode(proto);
		// The client is found by its object name, which the session creates. The handler for the
		// message's own protocol id is called directly, so no socket is involved.
		GameNetworkClient client = GameObject.Find("GameNetWork").GetComponent<GameNetworkClient>();
		client.PacketHandler.GetFunction(proto.m_Protocol)(new MDPacket(bytes, 0, bytes.Length));
	}

	[Fact]
	public void Handlers_ShieldReplyUnlocksItsRequest_StageReplyStoresTheStage_WithNoServer()
	{
		NetworkSession session = StartSession();		// no server: the game must play on without one
		MyInfo myInfo = AppInstance.Instance._MyInfo;

		session.PacketLock(PROTOCOL.RQ_USE_SHIELDCOUNT);
		Receive(new rs_update_shieldcount { rechargeTime = 99, shieldcount = 7 });
		Assert.Equal((7, 99L), (myInfo.UserInfoFactor.iShieldCount, myInfo.UserInfo.RechargeTime));
		Assert.False(session.IsLock(PROTOCOL.RQ_USE_SHIELDCOUNT));
		session.PacketLock(PROTOCOL.RQ_SELECT_CHARACTER);
		Receive(new rs_select_character { result = 1, id = 1001001005 });	// refused: may be asked again
		Assert.False(session.IsLock(PROTOCOL.RQ_SELECT_CHARACTER));

		rs_user_stage_info stages = new rs_user_stage_info();
		stages.stageInfo.Add(new StageInfo { stageid = 1, hiscore = 10 });
		Receive(stages);
		// The update overwrites stage 1's hiscore, changing it from 10 to 500.
		Receive(new rs_set_user_stage_info { stageInfo = new StageInfo { stageid = 1, hiscore = 500 } });
		Assert.Equal(500u, myInfo.GetStageInfo(1).hiscore);
		Assert.True(session.IsLogin);

		EngineHost.Frame();						// Start: connects, is refused, logs it
		WaitFor(() => Refusals() == 1);
		EngineHost.RunSeconds(30f);					// the client retries every 30 s
		WaitFor(() => Refusals() == 2);
		Assert.False(session.IsConnected());
	}

	static int Refusals()
	{
		// The count is taken under a lock on the log list, so a line added during the count cannot
		// break the enumeration.
		lock (EngineHost.Log)
			return EngineHost.Log.Count(line => line.Contains("refused"));
	}

	[Fact]
	public void Game_ConnectsToLoopbackServer_AndAppliesWhatItSends()
	{
		TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		// The client must point at the listener before the session starts.
		GameNetworkClient._ServerPort = ((IPEndPoint)listener.LocalEndpoint).Port;
		NetworkSession session = StartSession();
		// The first frame runs the client's Start, which connects. AcceptSocket blocks until that
		// connection arrives.
		EngineHost.Frame();
		using (Socket server = listener.AcceptSocket())
		{
			WaitFor(() => session.IsConnected(), true);
			server.Send(Encode(new rs_user_level_update { userlevel = 12 }));
			// Frames keep running so the received packet is handled and level changes to 12.
			WaitFor(() => AppInstance.Instance._MyInfo.UserInfo.level == 12, true);
		}
		listener.Stop();
	}
}
