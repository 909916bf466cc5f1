/*
 * Carries requests and replies between the client and the game server. MsgSender.SendMsg makes a
 * request of type T, lets the caller fill it and hands it to Connection, and replies come back
 * through NetObserver.OnMsgReceived, which runs every processor registered for the message's
 * m_MsgType. The processors are static shared state, and Clear drops all of them, so processors
 * must be registered after it; GameStart.Init calls Clear before StarLevelData.Init. Each message
 * class passes its own type to the base constructor, which is what dispatch goes by.
 */
using System.Collections.Generic;
using LoveDance.Client.Common;
using LoveDance.Client.Data.Item;

namespace LoveDance.Client.Network
{
    public enum GameMsgType
    {
        MSG_C2S_RequestFusion,
        MSG_S2C_RequestFusionRes,
        MSG_C2S_RequestStarLevelUp,
        MSG_S2C_RequestStarLevelUpRes,
    }

    public class GameMsgBase
    {
        public GameMsgType m_MsgType;

        public GameMsgBase(GameMsgType type)
        {
            m_MsgType = type;
        }
    }

    /// <summary>
    /// The client's connection to the game server; what the server answers comes back through
    /// NetObserver.OnMsgReceived.
    /// </summary>
    public interface INetConnection
    {
        void Send(GameMsgBase msg);
    }

    public static class MsgSender
    {
        /// <summary>
        /// Must be set before the first SendMsg, or the Send call throws NullReferenceException.
        /// </summary>
        public static INetConnection Connection;

        /// <summary>
        /// Makes the message, lets fill set it and sends it; the reply of that type comes back later.
        /// </summary>
        public static void SendMsg<T>(Callback<T> fill, GameMsgType reply) where T : GameMsgBase, new()
        {
            T msg = new T();
            fill(msg);
            Connection.Send(msg);
        }
    }

    public static class NetObserver
    {
        /// <summary>
        /// One list per type, kept in registration order.
        /// </summary>
        static Dictionary<GameMsgType, List<Callback<GameMsgBase>>> s_Processors = new Dictionary<GameMsgType, List<Callback<GameMsgBase>>>();

        public static void Clear()
        {
            s_Processors.Clear();
        }

        public static void AddNetMsgProcessor(GameMsgType type, Callback<GameMsgBase> processor)
        {
            if (!s_Processors.ContainsKey(type))
            {
                s_Processors[type] = new List<Callback<GameMsgBase>>();
            }
            // Nothing stops duplicates: a processor added twice runs twice per message.
            s_Processors[type].Add(processor);
        }

        /// <summary>
        /// Hands a message that arrived to the processors of its type, in the order they were added.
        /// </summary>
        public static void OnMsgReceived(GameMsgBase msg)
        {
            if (s_Processors.ContainsKey(msg.m_MsgType))
            {
                // ToArray takes a snapshot, so a processor may add processors without breaking the
                // loop; any it adds first run on the next message.
                foreach (Callback<GameMsgBase> processor in s_Processors[msg.m_MsgType].ToArray())
                {
                    processor(msg);
                }
            }
        }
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
            // 0 when no CItemInfo is attached.
            get { return m_ItemInfo == null ? 0 : m_ItemInfo.m_nType; }
        }

        public int Matune
        {
            get { return m_nMatune; }
        }
    }
}

namespace LoveDance.Client.Network.StarLevel
{
    public class GameMsg_C2S_RequestFusion : GameMsgBase
    {
        public uint m_ItemId;
        public uint m_CostCount;

        public GameMsg_C2S_RequestFusion() : base(GameMsgType.MSG_C2S_RequestFusion)
        {
        }
    }

    public class GameMsg_S2C_RequestFusionRes : GameMsgBase
    {
        public byte m_ErrorType;
        public uint m_ItemId;
        public uint m_CostCount;
        public uint m_CurCost;

        public GameMsg_S2C_RequestFusionRes() : base(GameMsgType.MSG_S2C_RequestFusionRes)
        {
        }
    }

    public class GameMsg_C2S_RequestStarLevelUp : GameMsgBase
    {
        public uint m_ItemId;

        public GameMsg_C2S_RequestStarLevelUp() : base(GameMsgType.MSG_C2S_RequestStarLevelUp)
        {
        }
    }

    public class GameMsg_S2C_RequestStarLevelUpRes : GameMsgBase
    {
        public byte m_ErrorType;
        public uint m_ItemId;
        public byte m_CurStar;

        public GameMsg_S2C_RequestStarLevelUpRes() : base(GameMsgType.MSG_S2C_RequestStarLevelUpRes)
        {
        }
    }
}
