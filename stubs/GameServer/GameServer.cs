// Stand-in for the game server: a plain in-process replacement, not the real server. It holds the
// player's state read from a player file (lines "item TYPE COUNT" and "star TYPE LEVEL FUSION"),
// and on connecting logs the player in through the client's own classes, as a login reply would.
using System;
using System.Collections.Generic;
using LoveDance.Client.Data.Common;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.StarLevel;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Item;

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
}
