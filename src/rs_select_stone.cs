/// <summary>
/// Carries result and stoneid; Sync passes them in that order between SyncBegin and SyncEnd.
/// </summary>
public class rs_select_stone : XProtocol
{
    public byte result;
    public uint stoneid;

    public rs_select_stone()
    {
        m_Protocol = 23198;
    }

    public override void Sync()
    {
        SyncBegin();
        Sync(ref result);
        Sync(ref stoneid);
        SyncEnd();
    }
}
