/// <summary>
/// Message 513 that syncs gameid, a 32-bit ip, port and maxuser in that order, one id below
/// rq_report_ccu.
/// </summary>
public class rq_server_open : XProtocol
{
    public ushort gameid;
    public uint ip;
    public ushort port;
    public uint maxuser;
    public rq_server_open()
    {
        m_Protocol = 513;
    }

    public override void Sync()
    {
        SyncBegin();
        Sync(ref gameid);
        Sync(ref ip);
        Sync(ref port);
        Sync(ref maxuser);
        SyncEnd();
    }
}
