/*
 * Opens the star-level window through the Scene helper and checks the bag of stacks that can gain
 * stars, the chosen item's two levels, fusing Star Dust into its progress, raising a level, help
 * and closing. The default player owns 50 Star Dust, the Silk Dress and the Denim Jacket, which is
 * at 1 star with 5 fused.
 */
using UnityEngine;
using Xunit;

public class StarLevelTests
{
    static Scene Open(params string[] player)
    {
        Scene scene = new Scene(player.Length > 0 ? player : new[] { "item 1001 1", "item 2001 50", "item 1002 1", "star 1002 1 5" });
        scene.Run("open");
        scene.Run("click OnClickOpenStarBag");
        return scene;
    }

    static T Part<T>(Scene scene, string field)
    {
        return Scene.Get<T>(scene.Window, field);
    }

    static string Text(object owner, string field)
    {
        return Scene.Get<UILabel>(owner is Scene ? ((Scene)owner).Window : owner, field).text;
    }

    /// <summary>
    /// A part may be a game object or a component; activeInHierarchy also counts a part under a
    /// hidden parent as hidden.
    /// </summary>
    static bool Shown(Scene scene, string field)
    {
        object part = Part<object>(scene, field);
        return (part is GameObject ? (GameObject)part : ((Component)part).gameObject).activeInHierarchy;
    }

    static int Lit(GameObject[] stars)
    {
        return System.Array.FindAll(stars, star => star.activeSelf).Length;
    }

    /// <summary>
    /// Feeds an amount as typed text: it opens the quantity dialog, types the amount and confirms
    /// it.
    /// </summary>
    static void Fuse(Scene scene, string count)
    {
        scene.Run("click OnClickFusion");
        scene.Run("type " + count);
        scene.Run("click OnConfirmClick");
    }

    [Fact]
    public void OpeningShowsNothingSelectedAndTheOwnedConsumeItems()
    {
        // The Star Dust stacks of 20 and 30 are added up to the 50 the window shows.
        Scene scene = new Scene(new[] { "item 1001 1", "item 2001 20", "item 2001 30" });
        scene.Run("open");

        Assert.True(Shown(scene, "m_JiaoHao"));
        Assert.False(Shown(scene, "m_ProgressObj") || Shown(scene, "m_LeftDes") || Shown(scene, "m_LeftItemIcon") || Shown(scene, "m_BagCtrl"));
        Assert.False(Part<UIImageButton>(scene, "m_FusionBtn").isEnabled || Part<UIImageButton>(scene, "m_StarLevelUpBtn").isEnabled);
        Assert.Equal("Star Dust owned: 50", Text(scene, "m_OwnItemNumber"));
    }

    [Fact]
    public void TheBagListsTheStarLevelableStacksWithTheirStarsAndTips()
    {
        // Star Dust's is the only stack kept out of the bag, so slots 0 to 5 hold the jacket, the
        // dress, the hat, the dress twice and the hat, behind the child that Slot skips.
        Scene scene = Open("item 1002 1", "item 1001 1", "item 2001 5", "item 1003 1", "item 1001 1", "item 1001 1", "item 1003 1", "star 1002 1 0");

        Assert.Equal(7, scene.Bag.transform.childCount);
        Assert.Equal("dress", Scene.Get<UITexture>(Scene.Get<GlobUI_GoodsItem>(Slot(scene, 1), "m_Item"), "m_Icon").mainTexture.name);
        // The jacket lights three star frames and the dress five. The active stars follow the
        // file: 1 for the jacket, and none for the dress, which has no star line.
        Assert.Equal(3, Lit(Scene.Get<GameObject[]>(Slot(scene, 0), "m_StarGroup")));
        Assert.Equal(1, Lit(Scene.Get<GameObject[]>(Slot(scene, 0), "m_ActiveStarGroup")));
        Assert.Equal(5, Lit(Scene.Get<GameObject[]>(Slot(scene, 1), "m_StarGroup")));
        Assert.Equal(0, Lit(Scene.Get<GameObject[]>(Slot(scene, 1), "m_ActiveStarGroup")));
        foreach (int slot in new[] { 0, 1, 5 })
        {
            scene.Run("slot " + slot + " OnClickDetail");
            ItemTips_ViewCtrl tips = Scene.Get<ItemTips_ViewCtrl>(Slot(scene, slot), "m_TipsViewCtrl");
            // Slots 0 and 5 show their intro on the right label and slot 1 on the left; the other
            // label of each stays hidden.
            UILabel shown = Scene.Get<UILabel>(tips, slot % 5 == 0 ? "m_RightTips" : "m_LeftTips");
            Assert.True(shown.gameObject.activeSelf);
            Assert.Equal(Slot(scene, slot).CurItemBase.ItemInfo.m_strIntro, shown.text);
            Assert.False(Scene.Get<UILabel>(tips, slot % 5 == 0 ? "m_LeftTips" : "m_RightTips").gameObject.activeSelf);
        }

        scene = new Scene(new[] { "item 1001 1", "star 1001 4 0" });
        StarLevelBagItem prefab = Scene.Get<GameObject>(scene.Bag, "m_ItemPrefab").GetComponent<StarLevelBagItem>();
        // The prefab's active stars are cut to three before the bag is built, so each slot copied
        // from it has three, and level 4 lights only those three.
        Scene.Set(prefab, "m_ActiveStarGroup", Scene.Get<GameObject[]>(prefab, "m_ActiveStarGroup")[..3]);
        scene.Run("open");
        scene.Run("click OnClickOpenStarBag");
        Assert.Equal(3, Lit(Scene.Get<GameObject[]>(Slot(scene, 0), "m_ActiveStarGroup")));
    }

    [Fact]
    public void PickingAnItemShowsItsLevelsProgressStarsBonusesAndButtons()
    {
        Scene scene = Open();
        // Slot 0 is the Silk Dress at 0 stars with nothing fused. The left side shows its current
        // level, the right side the next, and only fusion can be pressed.
        scene.Run("slot 0 OnClickItem");

        Assert.False(Shown(scene, "m_BagCtrl") || Shown(scene, "m_JiaoHao"));
        Assert.Equal("dress", Part<UITexture>(scene, "m_LeftItemIcon").mainTexture.name);
        Assert.Equal("Silk Dress (0 stars)", Text(scene, "m_LeftName"));
        Assert.Equal("Silk Dress (1 stars)", Text(scene, "m_RightName"));
        Assert.Equal("0/38", Text(scene, "m_Progresslbl"));
        Assert.Equal(5, Lit(Part<GameObject[]>(scene, "m_LeftStarGroup")));
        Assert.Equal(0, Lit(Part<GameObject[]>(scene, "m_LeftActiveStarGroup")));
        Assert.Equal(1, Lit(Part<GameObject[]>(scene, "m_RightActiveStarGroup")));
        Assert.Equal("Bonus 0", Text(scene, "m_LeftAdd"));
        Assert.Equal("Bonus 4.5%", Text(scene, "m_RightAdd"));
        Assert.True(Part<UIImageButton>(scene, "m_FusionBtn").isEnabled);
        Assert.False(Part<UIImageButton>(scene, "m_StarLevelUpBtn").isEnabled);
    }

    [Fact]
    public void FusionFeedsTheItemWithinTheLimitAndShowsEachRefusal()
    {
        Scene scene = Open();
        scene.Run("slot 0 OnClickItem");
        scene.Run("click OnClickFusion");
        // The dialog starts at 38, the amount the dress still needs.
        Assert.Equal("38", Scene.Get<UIInput>(Part<ItemBagMutipleUse>(scene, "m_MutipleUse"), "m_Input").text);

        Fuse(scene, "8");
        Assert.Equal("8/38", Text(scene, "m_Progresslbl"));
        Assert.Equal("Star Dust owned: 42", Text(scene, "m_OwnItemNumber"));
        Assert.Equal("Fusion succeeded.", Scene.Get<UILabel>(scene.Box, "m_Content").text);
        Assert.False(Shown(scene, "m_MutipleUse"));
        // The 8 already fused plus 31 makes 39, one more than the 38 needed, so the amount is
        // refused.
        Fuse(scene, "31");
        Assert.Equal("That is more than the cloth still needs.", Scene.Get<UILabel>(scene.Box, "m_Content").text);
        scene.Run("ok");
        Fuse(scene, "0");
        Assert.False(scene.Box.gameObject.activeSelf);
        // 8 plus 30 fills the 38, so level-up is enabled and fusion disabled.
        Fuse(scene, "30");
        Assert.True(Part<UIImageButton>(scene, "m_StarLevelUpBtn").isEnabled);
        Assert.False(Part<UIImageButton>(scene, "m_FusionBtn").isEnabled);

        scene = Open("item 1001 1", "item 2001 5");
        scene.Run("slot 0 OnClickItem");
        // Asking for 6 with only 5 owned is refused; nothing is fused and the dialog closes.
        Fuse(scene, "6");
        Assert.Equal("You don't have enough Star Dust.", Scene.Get<UILabel>(scene.Box, "m_Content").text);
        Assert.Equal("0/38", Text(scene, "m_Progresslbl"));
        Assert.False(Shown(scene, "m_MutipleUse"));

        scene = Open("item 1001 1");
        scene.Run("slot 0 OnClickItem");
        // With no Star Dust the dialog does not open and the refusal shows at once.
        scene.Run("click OnClickFusion");
        Assert.False(Shown(scene, "m_MutipleUse"));
        Assert.Equal("You don't have enough Star Dust.", Scene.Get<UILabel>(scene.Box, "m_Content").text);
    }

    [Fact]
    public void LevelUpShowsTheNewLevelAtOnceAndTheTipAfterTheEffect()
    {
        // The dress starts with all 38 fused, so level-up can be pressed right away.
        Scene scene = Open("item 1001 1", "star 1001 0 38");
        Part<ParticleSystem>(scene, "m_ScuessEffext").startLifetime = 0.3f;
        scene.Run("slot 0 OnClickItem");
        scene.Run("click OnClickStarLevelUp");

        // The new level and the next cost of 50 show at once, while the blocker stays up and the
        // box waits for the effect to end.
        Assert.Equal("Silk Dress (1 stars)", Text(scene, "m_LeftName"));
        Assert.Equal("0/50", Text(scene, "m_Progresslbl"));
        Assert.True(Shown(scene, "m_EffectBlocking"));
        Assert.False(scene.Box.gameObject.activeSelf);
        // 0.4 s outlasts the 0.3 s lifetime set above, so the effect is over.
        scene.Wait(0.4f);
        Assert.False(Shown(scene, "m_EffectBlocking"));
        Assert.Equal("Silk Dress rose from 0 to 1 stars.", Scene.Get<UILabel>(scene.Box, "m_Content").text);

        // The message goes straight to the window, past the button; with nothing fused since the
        // rise, it is refused.
        scene.Window.SendMessage("OnClickStarLevelUp");
        Assert.Equal("Feed the cloth before raising its star level.", Scene.Get<UILabel>(scene.Box, "m_Content").text);

        scene = Open("item 1001 1", "star 1001 0 38");
        // Without an effect the tip shows at once.
        Scene.Set(scene.Window, "m_ScuessEffext", null);
        scene.Run("slot 0 OnClickItem");
        scene.Run("click OnClickStarLevelUp");
        Assert.Equal("Silk Dress rose from 0 to 1 stars.", Scene.Get<UILabel>(scene.Box, "m_Content").text);
    }

    [Fact]
    public void HelpShowsTheRulesAndCloseClearsTheSelection()
    {
        Scene scene = Open();
        scene.Run("slot 0 OnClickItem");
        scene.Run("click OnClickHelp");
        Assert.StartsWith("Feed Star Dust", Text(Scene.Get<Glob_HelpCtrl>(scene.Window, "m_HelpCtrl"), "m_Content"));

        scene.Run("click OnClickClose");
        Assert.False(scene.Window.gameObject.activeSelf);
        // Closing also clears the chosen item's id and the left icon.
        Assert.Equal(0u, Scene.Get<uint>(scene.Window, "m_CurSelectID"));
        Assert.Null(Part<UITexture>(scene, "m_LeftItemIcon").mainTexture);
    }

    [Fact]
    public void FlatBonusesRoundUpAndTheMaxLevelDisablesBoth()
    {
        // The jacket is at 2 stars with 9 of 30 fused, and its flat bonuses show as whole numbers.
        Scene scene = Open("item 1002 1", "star 1002 2 9");
        scene.Run("slot 0 OnClickItem");
        Assert.Equal("Bonus 15", Text(scene, "m_LeftAdd"));
        Assert.Equal("Bonus 23", Text(scene, "m_RightAdd"));
        Assert.Equal("9/30", Text(scene, "m_Progresslbl"));

        // The hat at 5 stars is at its top level: the right side repeats level 5, the max tip
        // replaces the progress and both buttons are off.
        scene = Open("item 1003 1", "star 1003 5 0");
        scene.Run("slot 0 OnClickItem");
        Assert.Equal("Straw Hat (5 stars)", Text(scene, "m_RightName"));
        Assert.Equal("Bonus 30%", Text(scene, "m_RightAdd"));
        Assert.True(Shown(scene, "m_MaxTips"));
        Assert.False(Shown(scene, "m_ProgressObj"));
        Assert.False(Part<UIImageButton>(scene, "m_FusionBtn").isEnabled || Part<UIImageButton>(scene, "m_StarLevelUpBtn").isEnabled);
    }

    /// <summary>
    /// Slot n is child n+1 of the bag; child 0 is skipped.
    /// </summary>
    static StarLevelBagItem Slot(Scene scene, int index)
    {
        return scene.Bag.transform.GetChild(index + 1).gameObject.GetComponent<StarLevelBagItem>();
    }
}
