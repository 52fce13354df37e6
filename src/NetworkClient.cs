/// <summary>
/// The connection NetworkSession talks through (GameNetworkClient).
/// </summary>
public interface NetworkClient
{
	MDPacketHandler PacketHandler { get; }

	void Send(MDPacket Packet);

	string GetCurrentIP();

	bool IsConnected();
}
