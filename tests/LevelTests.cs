/*
 * Level-select tests seed save values through Host, start the level-select scene or the game,
 * drive it with presses, swipes and waits, and then read back sprites, texts, positions and Utils
 * fields. Map pages are checked as multiples of 19.2 units along the map container's x axis. The
 * waits after swipes and arrow presses let the map's movement finish before the position is read.
 */
using UnityEngine;
using Xunit;

public class LevelTests
{
    /// <summary>
    /// This is a property rather than a cached field, so it finds the map again after the second
    /// test reloads the level scene.
    /// </summary>
    static float mapX { get { return Host.Find("layer_map/data").transform.position.x; } }

    [Fact]
    public void LevelsUpToTheSavedOneAreOpenTheRestLocked()
    {
        // With m_saveMaxLevel 3, buttons debug1 to debug3 are open and debug4 is locked (sprite 0,
        // button disabled). Each shown number is its button index plus one, so debug1 shows "2"
        // and debug3 shows "4".
        Host.StartLevelSelect(("m_saveMaxLevel", 3), ("m_lastPlayLevel", 1));
        Assert.Equal(21, Host.Get<tk2dSprite>("layer_map/data/debug1/back").spriteId);
        Assert.Equal("2", Host.Get<tk2dTextMesh>("layer_map/data/debug1/data2").text);
        Assert.Equal(20, Host.Get<tk2dSprite>("layer_map/data/debug3/back").spriteId);
        Assert.Equal("4", Host.Get<tk2dTextMesh>("layer_map/data/debug3/data1").text);
        Assert.Equal(0, Host.Get<tk2dSprite>("layer_map/data/debug4/back").spriteId);
        Assert.False(Host.Get<tk2dButton>("layer_map/data/debug4").enabled);
        Assert.True(Host.Find("layer_map/data/tag2").activeSelf);
        Assert.True(Host.Find("layer_map/data/tag").activeSelf);

        // With m_lastPlayLevel equal to m_saveMaxLevel (both 3), tag is hidden, whereas with 1 it
        // was shown.
        Host.StartLevelSelect(("m_saveMaxLevel", 3), ("m_lastPlayLevel", 3));
        Assert.False(Host.Find("layer_map/data/tag").activeSelf);
    }

    [Fact]
    public void TheLastLevelsPageOpensAndArrowsAndSwipesStayWithinThePages()
    {
        // With m_lastPlayLevel 20, the map opens three pages in: 3 × 19.2 = 57.6.
        Host.StartLevelSelect(("m_saveMaxLevel", 30), ("m_lastPlayLevel", 20));
        Assert.Equal(-57.6f, mapX, 3);
        Assert.True(Host.Find("layer_ui/CC/btn_L").activeSelf);
        // Eight left swipes from page 3 would reach page 11, but the map stops at page 8 and btn_R
        // hides there.
        for (int i = 0; i < 8; i++) Host.Do("swipe Left");
        Host.Wait(0.6f);
        Assert.Equal(-8 * 19.2f, mapX, 3);
        Assert.False(Host.Find("layer_ui/CC/btn_R").activeSelf);
        // One arrow press and one right swipe each move back a page, so 8 → 6.
        Host.Do("press layer_ui/CC/btn_L", "swipe Right");
        Host.Wait(0.6f);
        Assert.Equal(-6 * 19.2f, mapX, 3);

        // The scene is reloaded with m_version V_1. After that, the same eight swipes stop one
        // page further on, at -9 × 19.2.
        Utils.m_instance.m_version = CUR_VERSION.V_1;
        Utils.m_instance.LoadLevelAsync("level");
        Host.Wait(0.5f);
        Assert.False(Host.Find("layer_map/data/64").activeSelf);
        Assert.Equal("x6", Host.Get<tk2dTextMesh>("TR/data/hp").text);
        for (int i = 0; i < 8; i++) Host.Do("swipe Left");
        Host.Wait(0.6f);
        Assert.Equal(-9 * 19.2f, mapX, 3);
        // Twelve presses are more than the nine pages back to the start, so the map stops at x 0
        // and btn_L hides on the first page.
        for (int i = 0; i < 12; i++) Host.Do("press layer_ui/CC/btn_L");
        Host.Wait(0.6f);
        Assert.Equal(0, mapX, 3);
        Assert.False(Host.Find("layer_ui/CC/btn_L").activeSelf);
    }

    [Fact]
    public void AnOpenLevelStartsForOneLifeThenTheGame()
    {
        // Pressing the open button debug2 stores 2 as m_lastPlayLevel and writes the lives count
        // to PlayerPrefs straight away, before the 1.5 s wait that ends in the game scene.
        Host.StartLevelSelect(("m_saveMaxLevel", 3));
        Host.Do("press layer_map/data/debug2");
        Assert.Equal(5, Utils.m_instance.m_save_hpData);
        Assert.Equal(5, PlayerPrefs.GetInt("m_save_hpData"));
        Assert.Equal(2, Utils.m_instance.m_lastPlayLevel);
        Assert.NotNull(Host.Find("level/levelbutton(Clone)"));
        Host.Wait(1.5f);
        Assert.Equal("game", PlayerLoop.sceneName);
        Assert.Equal(2, Utils.m_instance.m_cruPlayLevel);
        Assert.Null(Host.Find("layer_map/data"));
    }

    [Fact]
    public void WithNoLifeLeftATipAndTheShopOpenInstead()
    {
        // With m_save_hpData 0, pressing an open level logs a toTip call and opens the shop
        // instead, and the scene stays on level.
        Host.StartLevelSelect(("m_saveMaxLevel", 3), ("m_save_hpData", 0));
        Host.Do("press layer_map/data/debug1");
        Host.Wait(1.5f);
        Assert.Contains("activity: toTip 体力不足", Host.Log);
        Assert.NotNull(Host.Find("_data/shop(Clone)"));
        Assert.Equal("level", PlayerLoop.sceneName);
    }

    [Fact]
    public void TheTutorialReplaysLevelOne()
    {
        Host.StartLevelSelect(("m_saveMaxLevel", 3));
        // btn_teach loads the game on level index 0 with m_rePlayTeach set, even though level 3 is
        // saved.
        Host.Do("press btn_teach");
        Host.Wait(0.5f);
        Assert.Equal("game", PlayerLoop.sceneName);
        Assert.Equal(0, Utils.m_instance.m_cruPlayLevel);
        Assert.True(Utils.m_instance.m_rePlayTeach);
        Assert.NotNull(Host.Find("layer_map/data/map1/hero"));
    }

    [Fact]
    public void TheLevelSelectTutorialRaisesEachButtonItTalksAboutThenChecksRewards()
    {
        // StartGame with m_xuyanState 1 lands on level select, and m_cinemaState true shows that
        // its tutorial is running.
        Host.StartGame(("m_xuyanState", 1), ("m_save_playTime", 100f));
        Assert.True(Utils.m_instance.m_cinemaState);
        string[] buttons = { "RT/data/btn_setting", "BC/data/playtime", "BC/data/btn_shop", "BC/data/btn_buyTip", "BC/data/btn_buyreward" };
        // Each step expects the current button raised to z -14 and the previous one back at 0,
        // then waits 3 s and taps btn_tap to move on.
        for (int i = 0; i < buttons.Length; i++)
        {
            Assert.Equal(-14, Host.Find("layer_ui/" + buttons[i]).transform.position.z);
            if (i > 0) Assert.Equal(0, Host.Find("layer_ui/" + buttons[i - 1]).transform.position.z);
            Host.Wait(3);
            Host.Do("press btn_tap");
        }
        // After the fifth tap, the last button drops back, both flags flip, analytics event cinema
        // 33 is logged and the play-time reward list opens.
        Assert.Equal(0, Host.Find("layer_ui/BC/data/btn_buyreward").transform.position.z);
        Assert.True(Utils.m_instance.m_save_playLevelTeach);
        Assert.False(Utils.m_instance.m_cinemaState);
        Assert.Contains("umeng: event cinema 33", Host.Log);
        Assert.NotNull(Host.Find("playtime(Clone)"));
    }
}
