/// <summary>
/// Carries one StageInfo, passed by reference through Sync between SyncBegin and SyncEnd.
/// </summary>
public class rs_set_user_stage_info : XProtocol
{
    public StageInfo stageInfo;

    public rs_set_user_stage_info()
    {
        m_Protocol = 23193;
    }

    public override void Sync()
    {
        SyncBegin();
        Sync(ref stageInfo);
        SyncEnd();
    }
}
