/// <summary>
/// Carries one uint, userexp, synced alone between SyncBegin and SyncEnd.
/// </summary>
public class rs_user_exp_update : XProtocol
{
    public uint userexp;

    public rs_user_exp_update()
    {
        m_Protocol = 23202;
    }

    public override void Sync()
    {
        SyncBegin();
        Sync(ref userexp);
        SyncEnd();
    }
}
