/// <summary>
/// Message -32764, one above rq_reset_rank_check, with one signed result.
/// </summary>
public class rs_reset_rank_check : XProtocol
{
    public sbyte result;
    public rs_reset_rank_check()
    {
        m_Protocol = -32764;
    }

    public override void Sync()
    {
        SyncBegin();

        Sync(ref result);

        SyncEnd();
    }
}
