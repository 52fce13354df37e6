/*
 * Login request 16414 that syncs key, userkey and nickname in that order.
 */
using System;


public class rq_login_info : XProtocol
{
    public ushort[] key;
    public long userkey;
    public String nickname;
    public rq_login_info()
    {
        m_Protocol = 16414;
    }

    public override void Sync()
    {
        SyncBegin();
        // key has no default size and no count is synced, so its length alone decides how many
        // values go out.
        for(int i = 0; i < key.Length; ++i){
            Sync(ref key[i]);
        }
        Sync(ref userkey);
        Sync(ref nickname);
        SyncEnd();
    }
}
