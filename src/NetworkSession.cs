/*
 * Owns the game connection and routes messages in both directions. Initialize creates a
 * GameNetworkClient that survives scene loads and registers the shared handlers. It then runs the
 * login, scenario, in-game and lobby setups, and these need GameNetwork to exist first because
 * they all register through AddPacketHandler. Incoming packets reach OnRS_EventFunc, which builds
 * the message type, fills it from the packet and raises its event. Outgoing requests go through
 * OnRQ_PacketSend, which skips any id held in _LockPacketList; response handlers release those ids
 * with PacketUnLock.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Net.Sockets;

public sealed partial class NetworkSession : MonoBehaviour
{
    public delegate void RQ_DELEGATE(XProtocol Protocol, MDPacket Packet);
    public delegate void RQ_REF_DELEGATE(ref XProtocol Protocol, ref MDPacket Packet);
    /// <summary>
    /// Signature of every response event here: the handler gets the parsed message as XProtocol and
    /// casts it to its own type.
    /// </summary>
    public delegate void RS_DELEGATE(XProtocol Protocol);

    /// <summary>
    /// Assigned in Initialize; AddPacketHandler, OnRQ_PacketSend, GetCurrentIP and IsConnected all
    /// dereference it, so they need Initialize to have run.
    /// </summary>
    NetworkClient GameNetwork;
    /// <summary>
    /// Protocol ids whose requests OnRQ_PacketSend refuses; PacketLock adds at most one copy of an
    /// id and PacketUnLock removes it.
    /// </summary>
    List<Int16> _LockPacketList = new List<Int16>();

    public event RS_DELEGATE RS_UpdateFactor;
    public event RS_DELEGATE RS_UpdateShieldCount;

    public event RS_DELEGATE RS_Game_Start;
    public event RS_DELEGATE RS_User_Level_Update;
    public event RS_DELEGATE RS_User_Exp_Update;


    public void Initialize(bool simulation)
    {
        // Created on its own GameObject and passed to DontDestroyOnLoad, so the client stays alive
        // across scene loads.
        GameNetwork = new GameObject("GameNetWork").AddComponent<GameNetworkClient>();
        DontDestroyOnLoad((GameNetworkClient)GameNetwork);
        
        AddPacketHandler(18198, (Callback) => OnRS_EventFunc<rs_update_gamefactor>(Callback, RS_UpdateFactor));
        AddPacketHandler(18194, (Callback) => OnRS_EventFunc<rs_update_shieldcount>(Callback, RS_UpdateShieldCount));

        AddPacketHandler(23046, (Callback) => OnRS_EventFunc<rs_game_start>(Callback, RS_Game_Start));
        AddPacketHandler(23201, (Callback) => OnRS_EventFunc<rs_user_level_update>(Callback, RS_User_Level_Update));
        AddPacketHandler(23202, (Callback) => OnRS_EventFunc<rs_user_exp_update>(Callback, RS_User_Exp_Update));

        // All four setups call AddPacketHandler, so they must run after GameNetwork is assigned
        // above.
        LoginNetworkInitialize();
        ScenarioNetworkInitialize();
        InGameNetworkInitialize();
        LobbyNetworkInitialize();

        // Subscribing after registration still works, since each registered lambda reads its event
        // only when a packet arrives.
        RS_UpdateFactor += new RS_DELEGATE(Rs_Update_Game_Factor);
        RS_UpdateShieldCount += new RS_DELEGATE(Rs_Update_ShieldCount);
        RS_User_Level_Update += new RS_DELEGATE(Rs_User_LevelUpdate);
        RS_User_Exp_Update += new RS_DELEGATE(Rs_User_ExpUpdate);
    }

    /// <summary>
    /// Binds a message id to a parse function in GameNetwork's PacketHandler.
    /// </summary>
    public void AddPacketHandler(Int16 Protocol, MDPacketHandler.ProtocolFunc Func)
    {
        GameNetwork.PacketHandler.AddFunction(Protocol, Func);
    }

    /// <summary>
    /// Builds a fresh T for each packet, so nothing carries over between messages, and lets
    /// ProcessPacket fill it from the packet. With no subscribers Func is null, and the message is
    /// parsed but neither delivered nor logged.
    /// </summary>
    public void OnRS_EventFunc<T>(MDPacket Packet, RS_DELEGATE Func) where T : XProtocol, new()
    {
        T proto = new T();
        proto.ProcessPacket(Packet);
        if (Func != null)
        {
            Func(proto);
            Debug.Log("Receive Protocol = " + proto.ToString());
        }
    }

    /// <summary>
    /// Gives the caller a new message object and a new MDPacket, to be filled and passed to
    /// OnRQ_PacketSend.
    /// </summary>
    public bool OnRQ_PacketCreate<T>(out T Protocol, out MDPacket Packet) where T : XProtocol, new()
    {
        Protocol = new T();
        Packet = new MDPacket();

        if (Protocol == null || Packet == null)
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// Drops the request without notice when Packet is null or its id is locked. Sending adds no
    /// lock; an id stays free until PacketLock is called for it.
    /// </summary>
    public void OnRQ_PacketSend<T>(T Protocol, MDPacket Packet) where T : XProtocol
    {
        if (Packet == null)
        {
            return;
        }

        if (IsLock(Protocol.m_Protocol))
            return;

        // The message goes into the packet only after the lock check, so a refused request leaves
        // Packet untouched.
        Protocol.ProcessPacket(Packet);

        GameNetwork.Send(Packet);

        Debug.Log("Send Protocol = " + Protocol.ToString());
    }
    public void PacketLock(Int16 protocolID, bool wait = false) 
    {
        // Locking an id that is already locked does nothing, so the list holds each id at most
        // once.
        if (!_LockPacketList.Contains(protocolID))
        {
            _LockPacketList.Add(protocolID);
        }
    }
    public void PacketUnLock(Int16 protocolID) 
    {
        // Unlocking an id that is not locked does nothing; since ids are never duplicated, one
        // Remove fully clears the lock.
        if (_LockPacketList.Contains(protocolID))
        {
            _LockPacketList.Remove(protocolID);

        }
    }
    /// <summary>
    /// Uses a linear search and logs each locked id it finds, so a lock that is never released
    /// shows in the log on every retry.
    /// </summary>
    public bool IsLock(Int16 protoclID)
    {
        bool isLock = _LockPacketList.Contains(protoclID);

        if (isLock)
        {
            Debug.Log("Is Lock Protocol : " + protoclID);
        }
        return isLock;
    }

    public void Connect(string pIP, int iPort)
    {

    }

    public String GetCurrentIP()
    {
        return GameNetwork.GetCurrentIP();
    }

    public bool IsConnected()
    {
        return GameNetwork.IsConnected();
    }

    /// <summary>
    /// Copies seven counters from the message into UserInfoFactor; a message with ok equal to 0
    /// changes nothing.
    /// </summary>
    void Rs_Update_Game_Factor(XProtocol Protocol)
    {
        rs_update_gamefactor proto = (rs_update_gamefactor) Protocol;

        if (proto == null)
            return;

        if (proto.ok == 0)
            return;

        
        MyInfo myInfo = AppInstance.Instance._MyInfo;
        myInfo.UserInfoFactor.iCristalCount = proto.cristalcount;
        myInfo.UserInfoFactor.iStarCount = proto.starcount;
        myInfo.UserInfoFactor.iGameMoney = proto.gamemoney;
        myInfo.UserInfoFactor.iUpgradeStoneCount = proto.upgradestone;
        myInfo.UserInfoFactor.iCraftPoint = proto.craftPoint;
        myInfo.UserInfoFactor.iUpgradefailedCount = proto.upgradefailedCount;
        myInfo.UserInfoFactor.iUpgradeSuccCount = proto.upgradeSuccCount;
        
    }

    void Rs_Update_ShieldCount(XProtocol Protocol)
    {
        rs_update_shieldcount proto = (rs_update_shieldcount)Protocol;

        if (proto == null)
            return;

        // The server's recharge time and shield count overwrite the local values as they are sent.
        AppInstance.Instance._MyInfo.UserInfo.RechargeTime = proto.rechargeTime;
        AppInstance.Instance._MyInfo.UserInfoFactor.iShieldCount = proto.shieldcount;
        // Releases the lock on request 18195 (RQ_USE_SHIELDCOUNT) so it can be sent again.
        AppInstance.Instance._ClientNetWork.PacketUnLock(18195);
    }

    void Rs_User_LevelUpdate(XProtocol Protocol)
    {
        rs_user_level_update proto = (rs_user_level_update)Protocol;

        if (proto == null)
            return;

        // The level is replaced by the server's value; a null message changes nothing.
        AppInstance.Instance._MyInfo.UserInfo.level = proto.userlevel;
    }

    void Rs_User_ExpUpdate(XProtocol Protocol)
    {
        rs_user_exp_update proto = (rs_user_exp_update)Protocol;

        if (proto == null)
            return;

        // Exp is replaced by the server's value, not added to.
        AppInstance.Instance._MyInfo.UserInfo.Exp = proto.userexp;
    }
}
