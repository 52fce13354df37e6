/*
 * Registers message 23193 as rs_set_user_stage_info and subscribes RsSetUserStageInfo. That
 * handler wraps the stage data in a ClientStageInfo and hands it to MyInfo.SetStageInfo.
 */
using UnityEngine;
using System.Net.Sockets;

public partial class NetworkSession : MonoBehaviour
{

    public event RS_DELEGATE RS_SET_USER_STAGE_INFO;
    public event RS_DELEGATE RS_UPDATE_SHIELDCOUNT;

    public void ScenarioNetworkInitialize()
    {
        // 클라로직 메세지 리슨
        AddPacketHandler(23193, (Callback) => OnRS_EventFunc<rs_set_user_stage_info>(Callback, RS_SET_USER_STAGE_INFO));

        RS_SET_USER_STAGE_INFO += new RS_DELEGATE(RsSetUserStageInfo);
    }

    void RsSetUserStageInfo(XProtocol protocol)
    {
        rs_set_user_stage_info proto = (rs_set_user_stage_info)protocol;

        // A null message is ignored and no stage is set.
        if (proto == null)
            return;

        ClientStageInfo stageInfo = new ClientStageInfo(proto.stageInfo);
        AppInstance.Instance._MyInfo.SetStageInfo(stageInfo);
    }
}
