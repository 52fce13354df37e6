/*
 * Sends one command string as message -14335; rs_admin_command uses -14334.
 */
using System;


public class rq_admin_command : XProtocol
{
    public String command;
    public rq_admin_command()
    {
        m_Protocol = -14335;
    }

    public override void Sync()
    {
        SyncBegin();
        Sync(ref command);
        SyncEnd();
    }
}
