/// <summary>
/// Welcome request 16395. passcode and countryCode get no size here, so the caller must create them
/// before Sync. Sync writes their elements with no count, around os, major and minor.
/// </summary>
public class rq_welcome : XProtocol
{
    public sbyte[] passcode;
    public byte os;
    public byte major;
    public byte minor;
    public byte[] countryCode;
    public rq_welcome()
    {
        m_Protocol = 16395;
    }

    public override void Sync()
    {
        SyncBegin();
        for(int i = 0; i < passcode.Length; ++i){
            Sync(ref passcode[i]);
        }
        Sync(ref os);
        Sync(ref major);
        Sync(ref minor);
        for(int i = 0; i < countryCode.Length; ++i){
            Sync(ref countryCode[i]);
        }
        SyncEnd();
    }
}
