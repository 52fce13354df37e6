/*
 * Message 16397, one above rs_authorized: a signed code, then msg and url strings.
 */
using System;


public class rs_authorized_failed : XProtocol
{
    public sbyte code;
    public String msg;
    public String url;
    public rs_authorized_failed()
    {
        m_Protocol = 16397;
    }

    public override void Sync()
    {
        SyncBegin();
        Sync(ref code);
        Sync(ref msg);
        Sync(ref url);
        SyncEnd();
    }
}
