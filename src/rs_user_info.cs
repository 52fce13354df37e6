/*
 * Message with the user's level, experience, recharge time, selected ids and four lists; Sync
 * passes the seven scalars, then the four lists, in declaration order between SyncBegin and
 * SyncEnd.
 */
using System.Collections.Generic;

public class rs_user_info : XProtocol
{
    public uint level;
    public uint Exp;
    public long RechargeTime;
    public uint selectcharid;
    public uint selectslotid;
    public uint selectstoneid;
    public uint initWorldID;
    /// <summary>
    /// The lists are created here, so each starts empty rather than null before Sync first runs.
    /// </summary>
    public List<uint> selectunitlist = new List<uint>();
    public List<CharInfo> charlist = new List<CharInfo>();
    public List<CharInfo> stonelist = new List<CharInfo>();
    public List<CharInfo> unitlist = new List<CharInfo>();

    public rs_user_info()
    {
        m_Protocol = 23073;
    }

    public override void Sync()
    {
        SyncBegin();
        Sync(ref level);
        Sync(ref Exp);
        Sync(ref RechargeTime);
        Sync(ref selectcharid);
        Sync(ref selectslotid);
        Sync(ref selectstoneid);
        Sync(ref initWorldID);
        Sync(ref selectunitlist);
        Sync(ref charlist);
        Sync(ref stonelist);
        Sync(ref unitlist);
        SyncEnd();
    }
}
