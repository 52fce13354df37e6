/// <summary>
/// Welcome request 16392 with only os, major and minor, and no passcode or country code.
/// </summary>
public class rq_welcome_lite : XProtocol
{
    public byte os;
    public byte major;
    public byte minor;
    public rq_welcome_lite()
    {
        m_Protocol = 16392;
    }

    public override void Sync()
    {
        SyncBegin();
        Sync(ref os);
        Sync(ref major);
        Sync(ref minor);
        SyncEnd();
    }
}
