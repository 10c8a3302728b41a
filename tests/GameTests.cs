using UnityEngine;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Touches all three level one torches, which wins the level.
    /// </summary>
    static void lightAll()
    {
        Host.Do("touch hero map1/huoju", "touch hero stand/huoju", "touch hero teach/huoju");
    }

    [Fact]
    public void HeroesWalkAndFallAndTheTorchesTheyTouchLightUntilTheLevelIsWon()
    {
        // Starting at 6 lives, the later 5 shows that going on to the next level costs one life.
        Host.StartLevelOne(("m_save_hpData", 6));
        Assert.Equal("x3", Host.Get<tk2dTextMesh>("TL/data/hj").text);
        Assert.Equal("x6", Host.Get<tk2dTextMesh>("TR/data/hp").text);
        Vector3 start = Host.Find("map1/hero").transform.position;
        Host.Wait(1);
        Vector3 now = Host.Find("map1/hero").transform.position;
        // One second of walking moves the hero about 2 units right, matching move speed 2, while
        // it also falls.
        Assert.InRange(now.x - start.x, 1.9f, 2.1f);
        Assert.True(now.y < start.y);

        // Lighting a torch takes one from the count of 3 and starts the fire loop. Touching the
        // same torch again is logged as no contact.
        Host.Do("touch hero map1/huoju");
        Assert.Equal("x2", Host.Get<tk2dTextMesh>("TL/data/hj").text);
        Assert.True(Host.Find("map1/huoju/fire").activeSelf);
        Assert.True(audionlogic.m_instance.m_audio_music_fire.isPlaying);
        Assert.Equal(13, Host.Get<playerController>("map1/hero").gravity);
        Assert.Equal(8, Host.Get<playerController>("map1/hero2").gravity);
        Host.Do("touch hero map1/huoju");
        Assert.Contains("no contact", Host.Log);

        Host.Do("touch hero stand/huoju", "touch hero teach/huoju");
        // All three torches lit sets game state 2, and the rating box opens about a second later.
        Assert.Equal(2, game.m_instance.m_gameState);
        Assert.Equal(3, game.m_instance.m_maxHjCount);
        Host.Wait(1.1f);
        Assert.Equal("Enjoying the game? Please rate it!", Host.Get<UILabel>("pingjia(Clone)/data/info/mess/bar/text").text);
        Assert.Equal(1, Host.Get<UILabel>("pingjia(Clone)/data/btn_no/info/mess/bar/text").color.a);
        // Accepting the rating opens a link, stops the fire loop and loads the next level within
        // 0.5 s.
        Host.Do("press btn_yes");
        Assert.Contains("open url: ", Host.Log);
        Assert.False(audionlogic.m_instance.m_audio_music_fire.isPlaying);
        Host.Wait(0.5f);
        Assert.Equal("game", PlayerLoop.sceneName);
        Assert.Equal(1, Utils.m_instance.m_cruPlayLevel);
        Assert.Equal(1, Utils.m_instance.m_saveMaxLevel);
        Assert.Equal(5, Utils.m_instance.m_save_hpData);
        Assert.True(Utils.m_instance.m_xuyanState);
        Assert.Null(Host.Find("pingjia(Clone)"));
    }

    [Fact]
    public void ALevelEndingAChapterOpensTheChapterOfferWhoseExitGoesOn()
    {
        Host.StartChapterOffer();
        Assert.DoesNotContain("open url: ", Host.Log);
        Assert.Equal("打开第 三 章节的所有关卡", Host.Get<UILabel>("buylevel(Clone)/data/item0/title/mess/bar/text").text);
        Assert.Equal("¥10.00元", Host.Get<UILabel>("buylevel(Clone)/data/item1/btn_buy/price/bar/text").text);
        Host.Do("press buylevel(Clone)/data/btn_shop_exit");
        Host.Wait(0.5f);
        Assert.Equal(11, Utils.m_instance.m_cruPlayLevel);
        Assert.Equal("game", PlayerLoop.sceneName);
    }

    [Fact]
    public void WithNoLifeLeftAWinOpensTheShopAndLeavingItGoesToLevelSelect()
    {
        // With 0 lives, declining the rating opens the shop flagged to continue. Leaving it
        // returns to level select without an error, while buying lives goes on to level 1 with 5.
        Host.StartLevelOne(("m_save_hpData", 0));
        lightAll();
        Host.Do("press btn_no");
        Assert.True(Iap.m_instance.toContinueGame);
        Assert.NotNull(Host.Find("shop(Clone)"));
        Host.Do("press shop(Clone)/data/btn_shop_exit");
        Host.Wait(0.5f);
        Assert.Equal("level", PlayerLoop.sceneName);
        Assert.Equal(1, Utils.m_instance.m_saveMaxLevel);
        Assert.DoesNotContain("error", Host.Log);
    }

    [Fact]
    public void BuyingLivesWhenOutOfThemContinuesToTheNextLevel()
    {
        Host.StartLevelOne(("m_save_hpData", 0));
        lightAll();
        Host.Do("press btn_no");
        Android.Activity.PayForTests(true);
        Host.Do("press shop(Clone)/data/item0/btn_buy");
        Host.Wait(0.5f);
        Assert.Equal("game", PlayerLoop.sceneName);
        Assert.Equal(1, Utils.m_instance.m_cruPlayLevel);
        Assert.Equal(5, Utils.m_instance.m_save_hpData);
    }

    [Fact]
    public void AfterTheLastLevelTheWinGoesToLevelSelect()
    {
        Host.StartLevelOne(("m_saveMaxLevel", data.MAXLevel));
        Utils.m_instance.m_cruPlayLevel = data.MAXLevel - 1;
        game.m_instance.gameWinContinue();
        Host.Wait(0.5f);
        Assert.Equal("level", PlayerLoop.sceneName);
    }

    [Fact]
    public void PropsLightAllTorchesOrOneTappedTorchAndTooFewOpenThePacks()
    {
        // With one prop, lighting the 3 remaining torches costs 3, so a tip and the pack shop
        // appear. Closing the shop returns to the light offer, and closing that unpauses the game.
        Host.StartLevelOne(("m_save_torchPropData", 1));
        Host.Do("press btn_usetorch");
        Assert.True(game.m_instance.m_pause);
        Assert.Equal("是否消耗 3 个道具点燃剩下的火炬。", Host.Get<UILabel>("buylit(Clone)/data/item/title/mess/bar/text").text);
        Host.Do("press btn_shop_buyLit");
        Assert.Contains("activity: toTip 道具不足", Host.Log);
        Assert.Equal(shopId.buyLitAllTorchs, Iap.m_instance.m_lastshopId);
        Host.Wait(0.1f);
        Assert.NotNull(Host.Find("shop(Clone)"));
        Host.Do("press shop(Clone)/data/btn_shop_exit");
        Host.Wait(0.1f);
        Assert.NotNull(Host.Find("buylit(Clone)"));
        Host.Do("press buylit(Clone)/data/btn_shop_exit");
        Host.Wait(0.1f);
        Assert.False(game.m_instance.m_pause);

        // Tapping one torch costs 1: props go from 1 to 0 and torches left from 3 to 2. Two props
        // then cover the 2 left and win the level.
        Host.Do("tap teach/huoju");
        Assert.Equal("是否消耗 1 个道具点燃当前火炬。", Host.Get<UILabel>("buylit(Clone)/data/item/title/mess/bar/text").text);
        Host.Do("press btn_shop_buyLit");
        Assert.True(Host.Get<hjlogic>("teach/huoju").islit);
        Assert.Equal(0, Utils.m_instance.m_save_torchPropData);
        Assert.Equal(2, game.m_instance.m_hjCount);

        Utils.m_instance.m_save_torchPropData = 2;
        Host.Wait(0.1f);
        Host.Do("press btn_usetorch", "press btn_shop_buyLit");
        Assert.Equal(0, game.m_instance.m_hjCount);
        Assert.Equal(2, game.m_instance.m_gameState);
        Assert.Equal(0, Utils.m_instance.m_save_torchPropData);
    }

    [Fact]
    public void PropsBoughtFromThePackListBringTheLightOfferBack()
    {
        Host.StartLevelOne(("m_save_torchPropData", 0));
        // Buying pack item2 adds 3 props and closes the shop. It also keeps the light offer open
        // with the game paused and clears the last shop id.
        Host.Do("press btn_usetorch", "press btn_shop_buyLit");
        Android.Activity.PayForTests(true);
        Host.Do("press shop(Clone)/data/item2/btn_buy");
        Host.Wait(0.1f);
        Assert.Equal(3, Utils.m_instance.m_save_torchPropData);
        Assert.Null(Host.Find("shop(Clone)"));
        Assert.NotNull(Host.Find("buylit(Clone)"));
        Assert.True(game.m_instance.m_pause);
        Assert.Equal(shopId.none, Iap.m_instance.m_lastshopId);
    }
}
