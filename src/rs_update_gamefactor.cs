/// <summary>
/// Carries a byte ok followed by seven int counters; Sync passes all eight by reference in
/// declaration order between SyncBegin and SyncEnd, and a field added without its own Sync call is
/// not passed through.
/// </summary>
public class rs_update_gamefactor : XProtocol
{
    public byte ok;
    public int cristalcount;
    public int starcount;
    public int gamemoney;
    public int upgradestone;
    public int craftPoint;
    public int upgradefailedCount;
    public int upgradeSuccCount;

    public rs_update_gamefactor()
    {
        m_Protocol = 18198;
    }

    public override void Sync()
    {
        SyncBegin();
        Sync(ref ok);
        Sync(ref cristalcount);
        Sync(ref starcount);
        Sync(ref gamemoney);
        Sync(ref upgradestone);
        Sync(ref craftPoint);
        Sync(ref upgradefailedCount);
        Sync(ref upgradeSuccCount);
        SyncEnd();
    }
}
