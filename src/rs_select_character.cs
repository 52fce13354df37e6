/// <summary>
/// Carries result and id; Sync passes them in that order between SyncBegin and SyncEnd.
/// </summary>
public class rs_select_character : XProtocol
{
    public byte result;
    public uint id;

    public rs_select_character()
    {
        m_Protocol = 23077;
    }

    public override void Sync()
    {
        SyncBegin();
        Sync(ref result);
        Sync(ref id);
        SyncEnd();
    }
}
