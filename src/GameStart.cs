using System;
using System.IO;
using LoveDance.Client.Data.Common;
using LoveDance.Client.Data.Item;
using LoveDance.Client.Data.StaticData;
using LoveDance.Client.Data.Tips;
using LoveDance.Client.Logic;
using LoveDance.Client.Logic.StarLevel;
using LoveDance.Client.Network;

/// <summary>
/// The game's start: loads the static data from data/ and sets up the client's data before any
/// window opens.
/// </summary>
public static class GameStart
{
    public static void Init()
    {
        string dir = Path.Combine(AppContext.BaseDirectory, "data");
        ItemDataMgr.Load(Path.Combine(dir, "items.txt"));
        StarLevelMgr.Load(Path.Combine(dir, "starlevel.txt"));
        SystemTips.Load(Path.Combine(dir, "tips.txt"));
        CommonLogicData.MainPlayer = new PlayerBase();
        NetObserver.Clear();
        StarLevelData.Init();
    }
}
