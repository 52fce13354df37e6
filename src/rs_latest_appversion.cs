/// <summary>
/// Message 16398 with major, minor and buildno as signed bytes, where rq_welcome3 sends unsigned
/// ones.
/// </summary>
public class rs_latest_appversion : XProtocol
{
    public sbyte major;
    public sbyte minor;
    public sbyte buildno;
    public rs_latest_appversion()
    {
        m_Protocol = 16398;
    }

    public override void Sync()
    {
        SyncBegin();
        Sync(ref major);
        Sync(ref minor);
        Sync(ref buildno);
        SyncEnd();
    }
}
