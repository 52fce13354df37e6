/// <summary>
/// Message 16386, carrying one reason byte.
/// </summary>
public class rs_force_disconnect : XProtocol
{
    public byte reason;
    public rs_force_disconnect()
    {
        m_Protocol = 16386;
    }

    public override void Sync()
    {
        SyncBegin();
        Sync(ref reason);
        SyncEnd();
    }
}
