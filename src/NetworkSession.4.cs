/*
 * Handles the login exchange. It registers parsers for the welcome, forward, authorized, ready,
 * login-ok, user info and stage info messages, and subscribes local handlers only to the last two.
 * Rs_UserInfo replaces the whole UserInfo object on _MyInfo; Rs_UserStageInfo replaces
 * UserStageInfo and sets IsLogin.
 */
using UnityEngine;
using System.Net.Sockets;

public partial class NetworkSession : MonoBehaviour
{
    public event RS_DELEGATE RS_Welcome;
    public event RS_DELEGATE RS_Login_Forward;
    public event RS_DELEGATE RS_Authorized;
    public event RS_DELEGATE RS_Ready_Login;
    public event RS_DELEGATE RS_Login_Info_Ok;
    public event RS_DELEGATE RS_Set_Stage_Info;
    public event RS_DELEGATE RS_User_Info;
    public event RS_DELEGATE RS_User_Stage_Info;
    /// <summary>
    /// Set to true when stage info arrives; nothing in this code sets it back to false.
    /// </summary>
    public bool IsLogin { get; set; }

    public void LoginNetworkInitialize()
    {
        // The five events registered here get no subscriber in this method; with no subscriber,
        // OnRS_EventFunc parses the message and drops it.
        AddPacketHandler(16394, (Callback) => OnRS_EventFunc<rs_welcome>(Callback, RS_Welcome));
        AddPacketHandler(16417, (Callback) => OnRS_EventFunc<rs_login_forward>(Callback, RS_Login_Forward));
        AddPacketHandler(16396, (Callback) => OnRS_EventFunc<rs_authorized>(Callback, RS_Authorized));
        AddPacketHandler(16435, (Callback) => OnRS_EventFunc<rs_ready_login>(Callback, RS_Ready_Login));
        AddPacketHandler(16415, (Callback) => OnRS_EventFunc<rs_login_info_ok>(Callback, RS_Login_Info_Ok));
        AddPacketHandler(23190, (Callback) => OnRS_EventFunc<rs_user_stage_info>(Callback, RS_User_Stage_Info));

        AddPacketHandler(23073, (Callback) => OnRS_EventFunc<rs_user_info>(Callback, RS_User_Info));

        RS_User_Info += new RS_DELEGATE(Rs_UserInfo);
        RS_User_Stage_Info += new RS_DELEGATE(Rs_UserStageInfo);
    }

    void Rs_UserInfo(XProtocol protocol)
    {
        rs_user_info proto = (rs_user_info)protocol;

        if (proto == null)
            return;

        RS_ClientUser_Info user = new RS_ClientUser_Info(proto);
        // Replaces the object rather than updating it, so lists such as charlist hold only what
        // this message carries, and references to the old object stop being current.
        AppInstance.Instance._MyInfo.UserInfo = user;
    }

    void Rs_UserStageInfo(XProtocol Protocol)
    {
        rs_user_stage_info proto = (rs_user_stage_info)Protocol;

        if (proto == null)
            return;

        RS_ClientStage_Info user = new RS_ClientStage_Info(proto);
        AppInstance.Instance._MyInfo.UserStageInfo = user;
        // IsLogin depends only on stage info, so it becomes true even if no rs_user_info has
        // arrived.
        IsLogin = true;
    }
}
