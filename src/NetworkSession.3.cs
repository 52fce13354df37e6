/*
 * Handles lobby responses for buying, stone selection, stone upgrade and hero selection.
 * LobbyNetworkInitialize maps each message id to a parser that raises one event, then subscribes a
 * private handler to that event. Each handler casts the parsed message, updates lists or ids on
 * AppInstance.Instance._MyInfo.UserInfo, and on most paths calls PacketUnLock on _ClientNetWork so
 * the matching request can be sent again. The method calls AddPacketHandler, so it needs
 * GameNetwork to exist; Initialize runs it after creating that client.
 */
using System;
using UnityEngine;
using System.Net.Sockets;

public partial class NetworkSession : MonoBehaviour
{
    public event RS_DELEGATE RS_BuyInfo;
    public event RS_DELEGATE RS_BuyItem;
    public event RS_DELEGATE RS_SelectStone;
    public event RS_DELEGATE RS_StoneUpgrade;
    public event RS_DELEGATE RS_SelectHero;
    public event RS_DELEGATE RS_BuyHero;

    /// <summary>
    /// Registration and subscription can come in either order, because each lambda reads its event
    /// field when a packet arrives, not when it is registered.
    /// </summary>
    public void LobbyNetworkInitialize()
    {
        // 클라로직 메세지 리슨
        AddPacketHandler(23075, (Callback) => OnRS_EventFunc<rs_buy_charinfo>(Callback, RS_BuyInfo));
        // -20193 is the id that rs_buyitem sets in its constructor.
        AddPacketHandler(-20193, (Callback) => OnRS_EventFunc<rs_buyitem>(Callback, RS_BuyItem));
        AddPacketHandler(23198, (Callback) => OnRS_EventFunc<rs_select_stone>(Callback, RS_SelectStone));
        AddPacketHandler(23204, (Callback) => OnRS_EventFunc<rs_stone_upragde>(Callback, RS_StoneUpgrade));
        AddPacketHandler(23077, (Callback) => OnRS_EventFunc<rs_select_character>(Callback, RS_SelectHero));


        // These subscriptions are added on every call, so calling LobbyNetworkInitialize twice
        // would run each handler twice per packet.
        RS_BuyInfo += new RS_DELEGATE(Rs_BuyCharInfo);
        RS_BuyItem += new RS_DELEGATE(Rs_BuyItem);
        RS_SelectStone += new RS_DELEGATE(Rs_SelectStone);
        RS_StoneUpgrade += new RS_DELEGATE(Rs_StoneUpgrade);
        RS_SelectHero += new RS_DELEGATE(Rs_SelectHero);
    }

    /// <summary>
    /// Reads none of the rs_buyitem fields and only releases the lock on -20194, the id of
    /// rq_buyitem.
    /// </summary>
    void Rs_BuyItem(XProtocol Protocol)
    {
        rs_buyitem proto = (rs_buyitem)Protocol;
        AppInstance.Instance._ClientNetWork.PacketUnLock(-20194);
    }

    /// <summary>
    /// Adds the bought entry to the list that matches InfoType, then releases the -20194 lock on
    /// every path, including unknown types.
    /// </summary>
    void Rs_BuyCharInfo(XProtocol Protocol)
    {
        rs_buy_charinfo packet = (rs_buy_charinfo)Protocol;

        MyInfo myInfo = AppInstance.Instance._MyInfo;
        switch ((eITEM_TYPE)packet.InfoType)
        {
            case eITEM_TYPE.eITEM_TYPE_CHARACTER:
                {
                    // Characters are matched by charindex, so a repeat purchase leaves charlist
                    // unchanged and logs nothing.
                    ClientCharInfo charInfo = AppInstance.Instance._MyInfo.UserInfo.charlist.Find(item => item.charindex == packet.CharData.charindex);
                    if (charInfo == null)
                    {
                        ClientCharInfo unitInfo = new ClientCharInfo(packet.CharData);
                        AppInstance.Instance._MyInfo.UserInfo.charlist.Add(unitInfo);
                    }
                    break;
                }
            // Items and runes change no local list here.
            case eITEM_TYPE.eITEM_TYPE_ITEM:
                break;
            case eITEM_TYPE.eITEM_TYPE_RUNE:
                break;
            case eITEM_TYPE.eITEM_TYPE_STONE:
                {
                    // Stones reuse ClientCharInfo and are matched by the same charindex field as
                    // characters.
                    ClientCharInfo stoneInfo = myInfo.UserInfo.stonelist.Find(item => item.charindex == packet.CharData.charindex);
                    if (stoneInfo == null)
                    {
                        ClientCharInfo stone = new ClientCharInfo(packet.CharData);
                        myInfo.UserInfo.stonelist.Add(stone);
                    }
                    else
                        Debug.Log("이미 있는 스톤을 구입했다. ");

                    break;
                }
            case eITEM_TYPE.eITEM_TYPE_UNIT:
                {
                    // Units are appended without a duplicate check.
                    ClientCharInfo unit = new ClientCharInfo(packet.CharData);
                    myInfo.UserInfo.unitlist.Add(unit);

                    // Rebuilds the selection from scratch: the first four units at most get slots
                    // 1 to 4 in list order, and those slot numbers form selectunitlist. With six
                    // units, units 0 to 3 get iSlot 1 to 4 and selectunitlist is [1, 2, 3, 4];
                    // with two units it is [1, 2]. Units past the fourth keep their old iSlot.
                    myInfo.UserInfo.selectunitlist.Clear();
                    for (int i = 0; i < 4; i++)
                    {
                        // Stops early when there are fewer than four units, so the index never
                        // goes past the list.
                        if (i >= myInfo.UserInfo.unitlist.Count)
                            break;

                        ClientCharInfo curUnitInfo = myInfo.UserInfo.unitlist[i];
                        curUnitInfo.iSlot = (uint)i + 1;
                        myInfo.UserInfo.selectunitlist.Add(curUnitInfo.iSlot);
                    }
                    break;
                }
            default:
                Debug.LogWarning("서버에서 잘못 내려 주었다");
                break;
        }
        AppInstance.Instance._ClientNetWork.PacketUnLock(-20194);
    }

    /// <summary>
    /// Stores the chosen stone id only when result is 0, but unlocks 23197 either way so a failed
    /// choice can be retried.
    /// </summary>
    void Rs_SelectStone(XProtocol Protocol)
    {
        rs_select_stone proto = (rs_select_stone)Protocol;
        if (proto.result == 0)
        {
            AppInstance.Instance._MyInfo.UserInfo.selectstoneid = proto.stoneid;
        }
        AppInstance.Instance._ClientNetWork.PacketUnLock(23197);
    }

    /// <summary>
    /// Stores the chosen character id, then copies that character's slot into selectslotid; lock
    /// 23076 is released on every path except a null message.
    /// </summary>
    void Rs_SelectHero(XProtocol Protocol)
    {
        rs_select_character Data = (rs_select_character)Protocol;
        if (Data == null)
            return;

        // A result of 1 is a failure: the request is unlocked so it can be sent again.
        if (Data.result == 1)
        {
            AppInstance.Instance._ClientNetWork.PacketUnLock(23076);
            return;
        }

        // selectcharid is set before the lookup, so when the id is missing from charlist the id
        // still changes while selectslotid keeps its old value.
        AppInstance.Instance._MyInfo.UserInfo.selectcharid = Data.id;

        ClientCharInfo charinfo = AppInstance.Instance._MyInfo.UserInfo.charlist.Find(CharInfo => CharInfo.charindex == Data.id);
        if (charinfo == null)
        {
            AppInstance.Instance._ClientNetWork.PacketUnLock(23076);
            return;
        }

        AppInstance.Instance._MyInfo.UserInfo.selectslotid = charinfo.iSlot;
        AppInstance.Instance._ClientNetWork.PacketUnLock(23076);
    }

    /// <summary>
    /// Overwrites the stone's level with the packet's level rather than adding to it, and unlocks
    /// 23203 whether or not the stone was found.
    /// </summary>
    void Rs_StoneUpgrade(XProtocol Protocol)
    {
        rs_stone_upragde packet = (rs_stone_upragde)Protocol;
        MyInfo myInfo = AppInstance.Instance._MyInfo;

        // packet.stoneid is compared with charindex, the same key Rs_BuyCharInfo uses for stones.
        ClientCharInfo stoneinfo = myInfo.UserInfo.stonelist.Find(item => item.charindex == packet.stoneid);
        if (stoneinfo != null)
        {
            stoneinfo.level = packet.level;
        }
        else
        {
            Debug.LogWarning("구매 하지 않은 스톤이 업그레이드 되었다 으잉? ");
        }

        AppInstance.Instance._ClientNetWork.PacketUnLock(23203);

    }
}
