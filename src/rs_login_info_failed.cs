/// <summary>
/// Message 16416 with one signed result; rs_login_info_ok uses 16415.
/// </summary>
public class rs_login_info_failed : XProtocol
{
    public sbyte result;
    public rs_login_info_failed()
    {
        m_Protocol = 16416;
    }

    public override void Sync()
    {
        SyncBegin();
        Sync(ref result);
        SyncEnd();
    }
}
