/// <summary>
/// Fieldless message; only the protocol id set at construction tells it apart.
/// </summary>
public class rs_login_forward : XProtocol
{
    public rs_login_forward()
    {
        m_Protocol = 16417;
    }

    public override void Sync()
    {
        SyncBegin();
        SyncEnd();
    }
}
