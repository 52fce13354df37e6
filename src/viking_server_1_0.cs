/// <summary>
/// Message 256 with no fields; Sync holds only SyncBegin and SyncEnd.
/// </summary>
public class viking_server_1_0 : XProtocol
{
    public viking_server_1_0()
    {
        m_Protocol = 256;
    }

    public override void Sync()
    {
        SyncBegin();
        SyncEnd();
    }
}
