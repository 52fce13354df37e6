/// <summary>
/// Carries no fields: Sync only calls SyncBegin, then SyncEnd.
/// </summary>
public class rs_game_start : XProtocol
{
    public rs_game_start()
    {
        m_Protocol = 23046;
    }

    public override void Sync()
    {
        SyncBegin();
        SyncEnd();
    }
}
