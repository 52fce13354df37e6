/// <summary>
/// Message -32765 with no fields; Sync has nothing between SyncBegin and SyncEnd.
/// </summary>
public class rq_reset_rank_check : XProtocol
{
    public rq_reset_rank_check()
    {
        m_Protocol = -32765;
    }

    public override void Sync()
    {
        SyncBegin();

        SyncEnd();
    }
}
