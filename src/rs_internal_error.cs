/// <summary>
/// Message 11266 with two shorts, code then param.
/// </summary>
public class rs_internal_error : XProtocol
{
    public short code;
    public short param;
    public rs_internal_error()
    {
        m_Protocol = 11266;
    }

    public override void Sync()
    {
        SyncBegin();
        Sync(ref code);
        Sync(ref param);
        SyncEnd();
    }
}
