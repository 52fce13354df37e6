/// <summary>
/// Message 16394, registered for RS_Welcome. key is fixed at two entries, so Sync covers exactly
/// two ushorts, then stringindex.
/// </summary>
public class rs_welcome : XProtocol
{
    public ushort[] key = new ushort[2];
    public sbyte stringindex;

    public rs_welcome()
    {
        m_Protocol = 16394;
    }

    public override void Sync()
    {
        SyncBegin();
        for(int i = 0; i < key.Length; ++i){
            Sync(ref key[i]);
        }
        Sync(ref stringindex);
        SyncEnd();
    }
}
