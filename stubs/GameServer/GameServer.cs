// Stand-in for the game server: a plain in-process replacement, not the real server. It holds the
// player's state read from a player file (lines "item TYPE COUNT" and "star TYPE LEVEL FUSION"),
// and on connecting logs the player in through the client's own classes, as a login reply would.
// It answers the star-level requests: RequestFusion (error 4: fewer consume items than asked) and
// RequestStarLevelUp (error 1: no such item; error 2: its fusion count is 0).
using System;
using System.Collections.Generic;
using LoveDance.Client.Data.Common;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.StarLevel;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Network.StarLevel;

public class GameServer : INetConnection
{
    RoleItemData m_Bag = new RoleItemData();
    Dictionary<uint, ItemStarLevelInfo> m_Stars = new Dictionary<uint, ItemStarLevelInfo>();

    public GameServer(string[] playerFile)
    {
        foreach (string line in playerFile)
        {
            string[] words = line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 3 && words[0] == "item")
            {
                m_Bag.m_Items.Add(new CItemBase { ItemInfo = ItemDataMgr.GetByID(uint.Parse(words[1])), Count = int.Parse(words[2]) });
            }
            else if (words.Length == 4 && words[0] == "star")
            {
                m_Stars[uint.Parse(words[1])] = new ItemStarLevelInfo { m_StarLevel = byte.Parse(words[2]), m_FusionCount = uint.Parse(words[3]) };
            }
        }
    }

    /// <summary>
    /// Connects to the client's network layer, then logs the player in: the bag and the star levels.
    /// </summary>
    public void Connect()
    {
        MsgSender.Connection = this;
        foreach (CItemBase stack in m_Bag.m_Items)
        {
            CommonLogicData.MainPlayer.RoleItem.m_Items.Add(new CItemBase { ItemInfo = stack.ItemInfo, Count = stack.Count });
        }
        foreach (KeyValuePair<uint, ItemStarLevelInfo> star in m_Stars)
        {
            ItemStarLevelInfo info = StarLevelData.AddStarLevelInfo(star.Key);
            info.m_StarLevel = star.Value.m_StarLevel;
            info.m_FusionCount = star.Value.m_FusionCount;
        }
    }

    /// <summary>
    /// A request from the client; the answer goes back to the client's network layer.
    /// </summary>
    public void Send(GameMsgBase msg)
    {
        if (msg is GameMsg_C2S_RequestFusion)
        {
            NetObserver.OnMsgReceived(Fusion((GameMsg_C2S_RequestFusion)msg));
        }
        else if (msg is GameMsg_C2S_RequestStarLevelUp)
        {
            NetObserver.OnMsgReceived(StarLevelUp((GameMsg_C2S_RequestStarLevelUp)msg));
        }
    }

    GameMsgBase Fusion(GameMsg_C2S_RequestFusion request)
    {
        GameMsg_S2C_RequestFusionRes res = new GameMsg_S2C_RequestFusionRes { m_ItemId = request.m_ItemId, m_CostCount = request.m_CostCount };
        if (m_Bag.GetAllItemTotalCount(StarLevelMgr.ConsumeItemId) < request.m_CostCount)
        {
            res.m_ErrorType = 4;
            return res;
        }
        m_Bag.RemoveItem(StarLevelMgr.ConsumeItemId, request.m_CostCount);
        if (!m_Stars.ContainsKey(request.m_ItemId))
        {
            m_Stars[request.m_ItemId] = new ItemStarLevelInfo();
        }
        m_Stars[request.m_ItemId].m_FusionCount += request.m_CostCount;
        res.m_CurCost = m_Stars[request.m_ItemId].m_FusionCount;
        return res;
    }

    GameMsgBase StarLevelUp(GameMsg_C2S_RequestStarLevelUp request)
    {
        GameMsg_S2C_RequestStarLevelUpRes res = new GameMsg_S2C_RequestStarLevelUpRes { m_ItemId = request.m_ItemId };
        ItemStarLevelInfo star;
        if (m_Bag.GetAllItemTotalCount(request.m_ItemId) == 0)
        {
            res.m_ErrorType = 1;
        }
        else if (!m_Stars.TryGetValue(request.m_ItemId, out star) || star.m_FusionCount == 0)
        {
            res.m_ErrorType = 2;
        }
        else
        {
            star.m_StarLevel++;
            star.m_FusionCount = 0;
            res.m_CurStar = star.m_StarLevel;
        }
        return res;
    }
}
