/*
 * Extended welcome request 16387. It adds buildno after minor, and after countryCode two CRC
 * values, userid and four device strings.
 */
using System;


public class rq_welcome3 : XProtocol
{
    public sbyte[] passcode;
    public byte os;
    public byte major;
    public byte minor;
    public byte buildno;
    public byte[] countryCode;
    public uint apkcrc;
    public uint apkxorcrc;
    public long userid;
    public String phonetype;
    public String osversion;
    public String mac;
    public String imei;
    public rq_welcome3()
    {
        m_Protocol = 16387;
    }

    public override void Sync()
    {
        SyncBegin();
        // passcode and countryCode have no default size and no count is synced, so both arrays
        // must be created at the expected length before Sync.
        for(int i = 0; i < passcode.Length; ++i){
            Sync(ref passcode[i]);
        }
        Sync(ref os);
        Sync(ref major);
        Sync(ref minor);
        Sync(ref buildno);
        for(int i = 0; i < countryCode.Length; ++i){
            Sync(ref countryCode[i]);
        }
        Sync(ref apkcrc);
        Sync(ref apkxorcrc);
        Sync(ref userid);
        Sync(ref phonetype);
        Sync(ref osversion);
        Sync(ref mac);
        Sync(ref imei);
        SyncEnd();
    }
}
