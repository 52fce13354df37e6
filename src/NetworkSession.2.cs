/*
 * Registers the in-game handler that parses message 23200 as rs_stage_result and passes it to
 * subscribers of RS_Stage_Result.
 */
using UnityEngine;
using System.Net.Sockets;

public partial class NetworkSession : MonoBehaviour
{
    public event RS_DELEGATE RS_Stage_Result;

    public void InGameNetworkInitialize()
    {
        // 클라로직 메세지 리슨
        AddPacketHandler(23200, (Callback) => OnRS_EventFunc<rs_stage_result>(Callback, RS_Stage_Result));
    }
}
