using System.Collections.Generic;
using LoveDance.Client.Data.Common;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Network;
using LoveDance.Client.Network.Item;
using LoveDance.Client.Network.StarLevel;

namespace LoveDance.Client.Logic
{
    public class PlayerBase
    {
        public RoleItemData RoleItem = new RoleItemData();
    }

    /// <summary>
    /// The player's bag: the stacks of items the player holds.
    /// </summary>
    public class RoleItemData
    {
        public List<CItemBase> m_Items = new List<CItemBase>();

        public uint GetAllItemTotalCount(uint type)
        {
            uint total = 0;
            foreach (CItemBase item in m_Items)
            {
                if (item.ItemType == type)
                {
                    total += (uint)item.Count;
                }
            }
            return total;
        }

        /// <summary>
        /// Takes that many items of the type out of its stacks, first stack first.
        /// </summary>
        public void RemoveItem(uint type, uint count)
        {
            foreach (CItemBase item in m_Items.ToArray())
            {
                if (item.ItemType == type && count > 0)
                {
                    uint taken = count < item.Count ? count : (uint)item.Count;
                    item.Count -= (int)taken;
                    count -= taken;
                    if (item.Count == 0)
                    {
                        m_Items.Remove(item);
                    }
                }
            }
        }
    }
}

namespace LoveDance.Client.Logic.StarLevel
{
    public class ItemStarLevelInfo
    {
        public byte m_StarLevel;
        public uint m_FusionCount;
    }

    /// <summary>
    /// The player's star levels by item type.
    /// </summary>
    public static class StarLevelData
    {
        static Dictionary<uint, ItemStarLevelInfo> s_Infos = new Dictionary<uint, ItemStarLevelInfo>();

        /// <summary>
        /// At the game's start, before the player logs in and before any window adds its own
        /// processors, so the data is up to date when those run.
        /// </summary>
        public static void Init()
        {
            s_Infos.Clear();
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestFusionRes, OnRequestFusionRes);
            NetObserver.AddNetMsgProcessor(GameMsgType.MSG_S2C_RequestStarLevelUpRes, OnRequestStarLevelUpRes);
        }

        static void OnRequestFusionRes(GameMsgBase Msg)
        {
            GameMsg_S2C_RequestFusionRes msg = (GameMsg_S2C_RequestFusionRes)Msg;
            if (msg.m_ErrorType == 0)
            {
                AddStarLevelInfo(msg.m_ItemId).m_FusionCount = msg.m_CurCost;
                CommonLogicData.MainPlayer.RoleItem.RemoveItem(StarLevelMgr.ConsumeItemId, msg.m_CostCount);
            }
        }

        static void OnRequestStarLevelUpRes(GameMsgBase Msg)
        {
            GameMsg_S2C_RequestStarLevelUpRes msg = (GameMsg_S2C_RequestStarLevelUpRes)Msg;
            if (msg.m_ErrorType == 0)
            {
                ItemStarLevelInfo info = AddStarLevelInfo(msg.m_ItemId);
                info.m_StarLevel = msg.m_CurStar;
                info.m_FusionCount = 0;
            }
        }

        /// <summary>
        /// Null for an item never fed.
        /// </summary>
        public static ItemStarLevelInfo GetStarLevelInfoByID(uint itemId)
        {
            ItemStarLevelInfo info;
            s_Infos.TryGetValue(itemId, out info);
            return info;
        }

        /// <summary>
        /// The item's info, made where there was none.
        /// </summary>
        public static ItemStarLevelInfo AddStarLevelInfo(uint itemId)
        {
            if (!s_Infos.ContainsKey(itemId))
            {
                s_Infos[itemId] = new ItemStarLevelInfo();
            }
            return s_Infos[itemId];
        }
    }
}
