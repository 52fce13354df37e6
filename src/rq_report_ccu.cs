/// <summary>
/// Reports one unsigned ccu count as message 514.
/// </summary>
public class rq_report_ccu : XProtocol
{
    public uint ccu;
    public rq_report_ccu()
    {
        m_Protocol = 514;
    }

    public override void Sync()
    {
        SyncBegin();
        Sync(ref ccu);
        SyncEnd();
    }
}
