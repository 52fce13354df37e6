/// <summary>
/// Message -32767 with no fields, so the id alone is the content.
/// </summary>
public class rq_reset_record : XProtocol
{
    public rq_reset_record()
    {
        m_Protocol = -32767;
    }

    public override void Sync()
    {
        SyncBegin();

        SyncEnd();
    }
}
