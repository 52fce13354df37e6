/*
 * Returns one response string as message -14334, one above rq_admin_command.
 */
using System;


public class rs_admin_command : XProtocol
{
    public String response;
    public rs_admin_command()
    {
        m_Protocol = -14334;
    }

    public override void Sync()
    {
        SyncBegin();
        Sync(ref response);
        SyncEnd();
    }
}
