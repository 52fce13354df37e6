/*
 * Message 16396, registered in LoginNetworkInitialize: three URL strings, with the major and minor
 * bytes synced between homeurl and imageurl.
 */
using System;


public class rs_authorized : XProtocol
{
    public String noticeurl;
    public String homeurl;
    public byte major;
    public byte minor;
    public String imageurl;

    public rs_authorized()
    {
        m_Protocol = 16396;
    }

    public override void Sync()
    {
        SyncBegin();
        Sync(ref noticeurl);
        Sync(ref homeurl);
        Sync(ref major);
        Sync(ref minor);
        Sync(ref imageurl);
        SyncEnd();
    }
}
