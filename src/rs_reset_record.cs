/// <summary>
/// Message -32766, one above rq_reset_record, with one signed result.
/// </summary>
public class rs_reset_record : XProtocol
{
    public sbyte result;
    public rs_reset_record()
    {
        m_Protocol = -32766;
    }

    public override void Sync()
    {
        SyncBegin();

        Sync(ref result);

        SyncEnd();
    }
}
