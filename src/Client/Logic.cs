using System.Collections.Generic;
using LoveDance.Client.Network.Item;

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
        /// At the game's start, before the player logs in.
        /// </summary>
        public static void Init()
        {
            s_Infos.Clear();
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
