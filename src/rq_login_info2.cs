/*
 * Same as rq_login_info, plus a hashkey string after nickname, under id 16413.
 */
using System;


public class rq_login_info2 : XProtocol
{
    public ushort[] key;
    public long userkey;
    public String nickname;
    public String hashkey;
    public rq_login_info2()
    {
        m_Protocol = 16413;
    }

    public override void Sync()
    {
        SyncBegin();
        // key must be created before Sync; only its elements are synced, with no count.
        for(int i = 0; i < key.Length; ++i){
            Sync(ref key[i]);
        }
        Sync(ref userkey);
        Sync(ref nickname);
        Sync(ref hashkey);
        SyncEnd();
    }
}
