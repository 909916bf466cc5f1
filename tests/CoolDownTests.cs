/*
 * Drives the countdown window through the Scene helper: Run sends a command and Wait lets time
 * pass. The checks read the number sprite's name and scale and the window's activity.
 */
using UnityEngine;
using Xunit;

// The engine stand-in and the game's data are shared by the whole process: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class CoolDownTests
{
    [Fact]
    public void CountsDownOneIntervalApartAtEachSpritesSizeThenHides()
    {
        Scene scene = new Scene(new string[0]);
        Scene.Set(scene.CoolDown, "m_Interval", 0.3f);
        UISprite num = Scene.Get<UISprite>(scene.CoolDown, "m_Num");
        Assert.False(scene.CoolDown.gameObject.activeSelf);

        scene.Run("countdown");
        Assert.Equal("num3", num.spriteName);
        Assert.Equal(new Vector3(32, 36, 1), num.transform.localScale);
        // This is half of the 0.3 s interval set above, so num3 must still show.
        scene.Wait(0.15f);
        Assert.Equal("num3", num.spriteName);
        scene.Wait(0.3f);
        Assert.Equal("num2", num.spriteName);
        Assert.Equal(new Vector3(28, 34, 1), num.transform.localScale);
        scene.Wait(0.3f);
        Assert.Equal("num1", num.spriteName);
        Assert.True(scene.CoolDown.gameObject.activeSelf);
        // The waits add up to 0.45 s for num2 and 0.75 s for num1; at 1.05 s, past the third
        // interval, the window is hidden.
        scene.Wait(0.3f);
        Assert.False(scene.CoolDown.gameObject.activeSelf);
    }

    [Fact]
    public void WithNoAtlasTheNumberIsHidden()
    {
        Scene scene = new Scene(new string[0]);
        UISprite num = Scene.Get<UISprite>(scene.CoolDown, "m_Num");
        num.atlas = null;

        scene.Run("countdown");

        Assert.True(scene.CoolDown.gameObject.activeSelf);
        Assert.False(num.gameObject.activeSelf);
    }
}
