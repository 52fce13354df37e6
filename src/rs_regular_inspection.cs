/*
 * Message 16385 with a tag string and three line strings, synced in field order.
 */
using System;


public class rs_regular_inspection : XProtocol
{
    public String strtag;
    public String line1;
    public String line2;
    public String line3;
    public rs_regular_inspection()
    {
        m_Protocol = 16385;
    }

    public override void Sync()
    {
        SyncBegin();
        Sync(ref strtag);
        Sync(ref line1);
        Sync(ref line2);
        Sync(ref line3);
        SyncEnd();
    }
}
