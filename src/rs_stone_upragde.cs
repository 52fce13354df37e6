/// <summary>
/// Carries stoneid and level; Sync passes them in that order between SyncBegin and SyncEnd.
/// </summary>
public class rs_stone_upragde : XProtocol
{
    public uint stoneid;
    public byte level;

    public rs_stone_upragde()
    {
        m_Protocol = 23204;
    }

    public override void Sync()
    {
        SyncBegin();
        Sync(ref stoneid);
        Sync(ref level);
        SyncEnd();
    }
}
