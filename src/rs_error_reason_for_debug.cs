/*
 * Message 11265 with a file string, an unsigned line and a reason string, synced in that order.
 */
using System;


public class rs_error_reason_for_debug : XProtocol
{
    public String file;
    public uint line;
    public String reason;
    public rs_error_reason_for_debug()
    {
        m_Protocol = 11265;
    }

    public override void Sync()
    {
        SyncBegin();
        Sync(ref file);
        Sync(ref line);
        Sync(ref reason);
        SyncEnd();
    }
}
