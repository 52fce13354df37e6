/// <summary>
/// Message 16415. passcode is fixed at 32 entries, so Sync covers exactly 32 signed bytes before
/// newuser.
/// </summary>
public class rs_login_info_ok : XProtocol
{
    public sbyte[] passcode = new sbyte[32];
    public byte newuser;
    public rs_login_info_ok()
    {
        m_Protocol = 16415;
    }

    public override void Sync()
    {
        SyncBegin();
        for(int i = 0; i < passcode.Length; ++i){
            Sync(ref passcode[i]);
        }
        Sync(ref newuser);
        SyncEnd();
    }
}
