/// <summary>
/// Carries one uint, userlevel, synced alone between SyncBegin and SyncEnd.
/// </summary>
public class rs_user_level_update : XProtocol
{
    public uint userlevel;

    public rs_user_level_update()
    {
        m_Protocol = 23201;
    }

    public override void Sync()
    {
        SyncBegin();
        Sync(ref userlevel);
        SyncEnd();
    }
}
