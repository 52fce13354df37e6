/*
 * Message carrying a list of StageInfo, created empty so it is not null before Sync runs.
 */
using System.Collections.Generic;

public class rs_user_stage_info : XProtocol
{
    public List<StageInfo> stageInfo = new List<StageInfo>();

    public rs_user_stage_info()
    {
        m_Protocol = 23190;
    }

    public override void Sync()
    {
        SyncBegin();
        Sync(ref stageInfo);
        SyncEnd();
    }
}
