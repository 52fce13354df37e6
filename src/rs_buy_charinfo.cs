/// <summary>
/// Sets its protocol id in the constructor; Sync handles InfoType, then CharData, between SyncBegin
/// and SyncEnd.
/// </summary>
public class rs_buy_charinfo : XProtocol
{
    public byte InfoType;
    public CharInfo CharData;

    public rs_buy_charinfo()
    {
        m_Protocol = 23075;
    }

    public override void Sync()
    {
        SyncBegin();
        Sync(ref InfoType);
        Sync(ref CharData);
        SyncEnd();
    }
}
