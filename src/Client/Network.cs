using LoveDance.Client.Common;
using LoveDance.Client.Data.Item;

namespace LoveDance.Client.Network
{
    /// <summary>
    /// The client's connection to the game server.
    /// </summary>
    public interface INetConnection
    {
    }

    public static class MsgSender
    {
        public static INetConnection Connection;
    }
}

namespace LoveDance.Client.Network.Item
{
    /// <summary>
    /// A stack of an item in the player's bag.
    /// </summary>
    public class CItemBase : IItemBriefInfo
    {
        public CItemInfo m_ItemInfo;
        public int m_nMatune;

        public int Count { get; set; }

        public CItemInfo ItemInfo
        {
            get { return m_ItemInfo; }
            set { m_ItemInfo = value; }
        }

        public uint ItemType
        {
            get { return m_ItemInfo == null ? 0 : m_ItemInfo.m_nType; }
        }

        public int Matune
        {
            get { return m_nMatune; }
        }
    }
}
