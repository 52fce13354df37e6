/// <summary>
/// Fieldless message; its constructor sets only the protocol id.
/// </summary>
public class rs_stage_result : XProtocol
{
    public rs_stage_result()
    {
        m_Protocol = 23200;
    }

    public override void Sync()
    {
        SyncBegin();
        SyncEnd();
    }
}
