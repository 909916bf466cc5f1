/*
 * Checks the goods list built from the player file: each stack gets its own entry, with entry n at
 * child n of the list. A click on an entry opens a message box with the item's name and intro.
 */
using System.Collections.Generic;
using LoveDance.Client.Data.Common;
using LoveDance.Client.Network.Item;
using UnityEngine;
using Xunit;

public class GoodsTests
{
    /// <summary>
    /// The two Star Dust lines stay separate stacks, so entry 4 shows 30, not 50.
    /// </summary>
    static readonly string[] Player = { "item 1001 1", "item 2001 20", "item 1002 1", "item 2001 30" };

    static T Part<T>(Scene scene, int entry, string field)
    {
        return Scene.Get<T>(scene.Goods.transform.GetChild(entry).gameObject.GetComponent<Glob_DragGood>(), field);
    }

    [Fact]
    public void EntriesShowTheStacksAndAClickShowsTheItemsNameAndIntro()
    {
        Scene scene = new Scene(Player);
        UITexture icon = Scene.Get<UITexture>(Part<GlobUI_GoodsItem>(scene, 1, "m_GoodsItem"), "m_Icon");
        Assert.Equal("dress", icon.mainTexture.name);
        Assert.Equal(new Vector3(64, 80, 1), icon.transform.localScale);
        Assert.Equal("30", Scene.Get<UILabel>(Part<GlobUI_GoodsItem>(scene, 4, "m_GoodsItem"), "m_Count").text);

        scene.Run("goods 3");
        Assert.Equal("Denim Jacket: A sturdy blue jacket.", Scene.Get<UILabel>(scene.Box, "m_Content").text);
        scene.Run("ok");
        Assert.False(scene.Box.gameObject.activeSelf);
    }

    [Fact]
    public void TheContentIsLinkedOnlyToADraggablePanel()
    {
        Scene scene = new Scene(Player);
        UIDraggablePanel panel = scene.Goods.transform.parent.gameObject.GetComponent<UIDraggablePanel>();
        Assert.Same(panel, Part<UIDragPanelContents>(scene, 1, "m_Content").draggablePanel);

        // Initialising again with the grid itself as the controller keeps entry 1's earlier panel
        // link and gives the added fifth entry no panel.
        List<CItemBase> items = new List<CItemBase>(CommonLogicData.MainPlayer.RoleItem.m_Items);
        items.Add(items[0]);
        scene.Goods.InitGrid(scene.Goods, items);

        Assert.Same(panel, Part<UIDragPanelContents>(scene, 1, "m_Content").draggablePanel);
        Assert.Null(Part<UIDragPanelContents>(scene, 5, "m_Content").draggablePanel);
    }

    [Fact]
    public void AClickOnAnEntryWhoseDataIsNoItemDoesNothing()
    {
        Scene scene = new Scene(Player);
        // There is a single entry whose data is a string. Clicking it opens no box, and entry 2,
        // left over from the longer list, is hidden.
        scene.Goods.InitGrid(scene.Goods.transform.parent.gameObject.GetComponent<UIDraggablePanel>(), new object[] { "no item" });

        scene.Run("goods 1");

        Assert.False(scene.Box.gameObject.activeSelf);
        Assert.False(scene.Goods.transform.GetChild(2).gameObject.activeSelf);
    }
}
