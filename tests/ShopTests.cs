/*
 * Purchase tests open an offer and force the billing result with Android.Activity.PayForTests.
 * Each then steps one frame so the result is applied, and checks the lives, torches or levels
 * granted in Utils and PlayerPrefs.
 */
using UnityEngine;
using Xunit;

public class ShopTests
{
    [Fact]
    public void APackBuyGoesToBillingUnpaidGrantsNothingPaidGrantsItsPack()
    {
        Host.StartLevelSelect(("m_save_hpData", 2));
        Host.Do("press btn_shop");
        // The shop data node has eight item rows plus two other children, hence the minus 2.
        Assert.Equal(8, Host.Find("shop(Clone)/data").transform.childCount - 2);
        Assert.Equal("碎片包", Host.Get<UILabel>("shop(Clone)/data/item3/title/mess/bar/text").text);
        Assert.Equal("¥10.00元", Host.Get<UILabel>("shop(Clone)/data/item3/btn_buy/price/bar/text").text);
        Assert.Equal("x3", Host.Get<tk2dTextMesh>("shop(Clone)/data/item3/reward2/data").text);
        Assert.False(Host.Find("shop(Clone)/data/item1/reward2").activeSelf);

        // Without PayForTests(true), the buy goes to toBuy 3, is reported as buyResult_fail, and
        // lives stay at 2.
        Host.Do("press shop(Clone)/data/item3/btn_buy");
        PlayerLoop.Step();
        Assert.Contains("activity: toBuy 3", Host.Log);
        Assert.Contains("umeng: event buyResult_fail 3", Host.Log);
        Assert.Equal(2, Utils.m_instance.m_save_hpData);

        // Once paid, pack 3 raises lives from 2 to 8, gives 3 torches, and writes the new lives
        // count to PlayerPrefs.
        Android.Activity.PayForTests(true);
        Host.Do("press shop(Clone)/data/item3/btn_buy");
        PlayerLoop.Step();
        Assert.Equal(8, Utils.m_instance.m_save_hpData);
        Assert.Equal(3, Utils.m_instance.m_save_torchPropData);
        Assert.Equal(8, PlayerPrefs.GetInt("m_save_hpData"));
        Host.Do("press shop(Clone)/data/btn_shop_exit");
        Host.Wait(0.1f);
        Assert.Null(Host.Find("shop(Clone)"));
        Assert.False(level.m_instance.m_showLayer);
    }

    [Fact]
    public void ChapterAndAllLevelsBuysOpenLevelsAndReloadLevelSelect()
    {
        // item0 of the chapter offer raises m_saveMaxLevel to 15 and clears Iap.toBuyLevel, and
        // the level scene is reloaded within 0.5 s.
        Host.StartChapterOffer();
        Android.Activity.PayForTests(true);
        Host.Do("press buylevel(Clone)/data/item0/btn_buy");
        PlayerLoop.Step();
        Assert.Equal(15, Utils.m_instance.m_saveMaxLevel);
        Assert.False(Iap.m_instance.toBuyLevel);
        Host.Wait(0.5f);
        Assert.Equal("level", PlayerLoop.sceneName);
        // Iap.toBuy is called directly here. Product 10 opens every level up to data.MAXLevel, and
        // product 6 is expected to leave lives at 6 + 10.
        Iap.m_instance.toBuy(10);
        PlayerLoop.Step();
        Assert.Equal(data.MAXLevel, Utils.m_instance.m_saveMaxLevel);
        Iap.m_instance.toBuy(6);
        PlayerLoop.Step();
        Assert.Equal(6 + 10, Utils.m_instance.m_save_hpData);
    }

    [Fact]
    public void TheNewUserPackSellsOnce()
    {
        Host.StartLevelSelect();
        // Buying the new-user pack hides its buy button, shows buytip and sets lives to 7.
        // Reopening the offer keeps buytip shown, so the pack sells once.
        Host.Do("press btn_buyreward");
        Assert.Equal("x1", Host.Get<tk2dTextMesh>("buyreward(Clone)/data/item/reward1/data").text);
        Android.Activity.PayForTests(true);
        Host.Do("press buyreward(Clone)/data/item/btn_buy");
        PlayerLoop.Step();
        Assert.True(Utils.m_instance.m_save_buyNewUserReward);
        Assert.False(Host.Find("buyreward(Clone)/data/item/btn_buy").activeSelf);
        Assert.True(Host.Find("buyreward(Clone)/data/item/buytip").activeSelf);
        Assert.Equal(7, Utils.m_instance.m_save_hpData);
        Host.Do("press buyreward(Clone)/data/btn_shop_exit", "press btn_buyreward");
        Assert.True(Host.Find("buyreward(Clone)/data/item/buytip").activeSelf);
    }

    [Fact]
    public void TheMuzhiwanChannelHidesTheNewUserPacksPrice()
    {
        Host.StartLevelSelect();
        // The channel id is set after the scene starts, yet the offer built on the next press
        // already hides the price and uses back sprite 17.
        Utils.m_instance.m_channelid = channelID.muzhiwan;
        Host.Do("press btn_buyreward");
        Assert.False(Host.Find("buyreward(Clone)/data/item/btn_buy/price").activeSelf);
        Assert.Equal(17, Host.Get<tk2dSprite>("buyreward(Clone)/data/item/btn_buy/back").spriteId);
    }
}
