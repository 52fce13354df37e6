/// <summary>
/// Carries rechargeTime as a long and shieldcount as an int; Sync handles them in that order.
/// </summary>
public class rs_update_shieldcount : XProtocol
{
    public long rechargeTime;
    public int shieldcount;

    public rs_update_shieldcount()
    {
        m_Protocol = 18194;
    }

    public override void Sync()
    {
        SyncBegin();
        Sync(ref rechargeTime);
        Sync(ref shieldcount);
        SyncEnd();
    }
}
