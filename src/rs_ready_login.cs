/// <summary>
/// Carries no fields; Sync calls only SyncBegin, then SyncEnd.
/// </summary>
public class rs_ready_login : XProtocol
{
    public rs_ready_login()
    {
        m_Protocol = 16435;
    }

    public override void Sync()
    {
        SyncBegin();
        SyncEnd();
    }
}
