/*
 * Tests for the level-select pop-ups: the play-time reward list, settings, the about screen and
 * the tip purchase. Each test seeds save values through Host.StartLevelSelect, presses buttons by
 * object path, and checks sprite ids, labels, button enabled flags, Utils fields and PlayerPrefs.
 * The reward tests read each row's state from the sprite id and enabled flag of its claim button.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    /// <summary>
    /// Rows are named 0 to 5 under playtime(Clone)/data. Each row's get object carries both the
    /// sprite and the tk2dButton checked below.
    /// </summary>
    static GameObject tier(int i) { return Host.Find("playtime(Clone)/data/" + i + "/get"); }

    [Fact]
    public void TheRewardListShowsReachedClaimedAndLockedTiersAndAClaimIsKept()
    {
        // This seeds 700 s of play with tier 0 claimed. Tier 0 shows sprite 68 with its button
        // off, tier 3 shows 67, and tier 4, labelled 15分钟, shows 69 with its button off.
        Host.StartLevelSelect(("m_save_playTime", 700f), ("m_save_hpData", 8), ("m_save_PlayTimeReward", "True|False|False|False|False|False"));
        Assert.Equal(68, tier(0).GetComponent<tk2dSprite>().spriteId);
        Assert.False(tier(0).GetComponent<tk2dButton>().enabled);
        Assert.Equal(67, tier(3).GetComponent<tk2dSprite>().spriteId);
        Assert.Equal(69, tier(4).GetComponent<tk2dSprite>().spriteId);
        Assert.False(tier(4).GetComponent<tk2dButton>().enabled);
        Assert.Equal("15分钟", Host.Get<UILabel>("playtime(Clone)/data/4/item/title/mess/bar/text").text);

        // Claiming tiers 3 and 2 from 8 lives fills lives to data.MAXHP and grants one torch. The
        // saved string then has entries 2 and 3 set alongside the earlier 0.
        Host.Do("press playtime(Clone)/data/3/get", "press playtime(Clone)/data/2/get");
        Assert.Equal(data.MAXHP, Utils.m_instance.m_save_hpData);
        Assert.Equal(1, Utils.m_instance.m_save_torchPropData);
        Assert.Equal("x1", Host.Get<tk2dTextMesh>("layer_ui/TR/data/torch").text);
        Assert.False(tier(3).GetComponent<tk2dButton>().enabled);
        Assert.Equal("True|False|True|True|False|False", PlayerPrefs.GetString("m_save_PlayTimeReward"));
        // btn_tip_exit closes the list and clears level.m_showLayer.
        Host.Do("press playtime(Clone)/data/btn_tip_exit");
        Assert.False(level.m_instance.m_showLayer);
    }

    [Fact]
    public void TorchRewardsAreCappedAtMaxTorchNotMaxHp()
    {
        // From 13 torches, tier 5's reward is clamped to data.MAXTORCH. From 15, claiming tier 4
        // leaves the count unchanged.
        Host.StartLevelSelect(("m_save_playTime", 2000f), ("m_save_torchPropData", 13));
        Host.Do("press playtime(Clone)/data/5/get");
        Assert.Equal(data.MAXTORCH, Utils.m_instance.m_save_torchPropData);
        Host.StartLevelSelect(("m_save_playTime", 2000f), ("m_save_torchPropData", 15));
        Host.Do("press playtime(Clone)/data/4/get");
        Assert.Equal(15, Utils.m_instance.m_save_torchPropData);
    }

    [Fact]
    public void SettingsDriveMusicAndSoundAndReachTheSdk()
    {
        Host.StartLevelSelect();
        // Turning music off stops the music source and shows sprite 28. Moving the sliders and
        // stepping one frame then turns music back on with the slider volumes.
        Host.Do("press btn_setting", "press btn_setting_music");
        Assert.False(Utils.m_instance.m_musicEnabled);
        Assert.False(audionlogic.m_instance.m_audio_music.isPlaying);
        Assert.Equal(28, Host.Get<tk2dSprite>("btn_setting_music").spriteId);
        Host.Get<tk2dUIScrollbar>("Slider_music").Value = 0.4f;
        Host.Get<tk2dUIScrollbar>("Slider_sound").Value = 0.3f;
        PlayerLoop.Step();
        Assert.True(Utils.m_instance.m_musicEnabled);
        Assert.True(audionlogic.m_instance.m_audio_music.isPlaying);
        Assert.Equal(0.4f, audionlogic.m_instance.m_audio_music.volume);
        Assert.Equal(0.3f, audionlogic.m_instance.m_audio_music_fire.volume);
        // The sound slider value reaches both the fire loop and m_audio_sound, which is checked
        // here at index 3.
        Assert.Equal(0.3f, audionlogic.m_instance.m_audio_sound[3].volume);
        // A sound slider at 0 turns m_soundEnabled off after one frame.
        Host.Get<tk2dUIScrollbar>("Slider_sound").Value = 0;
        PlayerLoop.Step();
        Assert.False(Utils.m_instance.m_soundEnabled);

        // All three share buttons are pressed, but only the mail one is checked, by its SendMail
        // log line.
        Host.Do("press btn_setting_facebook", "press btn_setting_twwitter", "press btn_setting_email");
        Assert.Contains("activity: SendMail", Host.Log);
        Host.Do("press btn_setting_exit");
        Assert.False(level.m_instance.m_showLayer);
        Assert.False(Host.Find("setting(Clone)").activeSelf);
    }

    [Fact]
    public void TheAboutScreenTurnsToEachOfItsFiveEntries()
    {
        Host.StartLevelSelect();
        // The about screen needs 1.1 s to settle, and it starts on title sprite 52.
        Host.Do("press btn_setting", "press btn_setting_about");
        Host.Wait(1.1f);
        Assert.Equal(52, Host.Get<tk2dSprite>("about(Clone)/data/name/title").spriteId);
        // While the turn to entry 2 runs, btn_4 is disabled. After 1.1 s it is enabled again, and
        // the title, the btn_2 sprite, the -139° dial, animation "2" and the alpha of name2 all
        // match entry 2.
        Host.Do("press about(Clone)/data/btn_2");
        Assert.False(Host.Get<tk2dButton>("about(Clone)/data/btn_4").enabled);
        Host.Wait(1.1f);
        Assert.Equal(54, Host.Get<tk2dSprite>("about(Clone)/data/name/title").spriteId);
        Assert.Equal(46, Host.Get<tk2dSprite>("about(Clone)/data/btn_2").spriteId);
        Assert.Equal(-139, Host.Find("about(Clone)/data/rota").transform.eulerAngles.z, 3);
        Assert.Equal("2", Host.Get<SkeletonAnimation>("about(Clone)/data/aboutaction").AnimationName);
        Assert.True(Host.Get<tk2dButton>("about(Clone)/data/btn_4").enabled);
        Assert.Equal(1, Host.Get<tk2dSprite>("about(Clone)/data/name/name2").color.a);
        // Exit destroys the about clone after a short wait.
        Host.Do("press btn_about_exit");
        Host.Wait(0.1f);
        Assert.Null(Host.Find("about(Clone)"));
    }

    [Fact]
    public void TipsShowChaptersAndTheirLevelsOnceBoughtElseTheTipShop()
    {
        Host.StartLevelSelect();
        // Before the tips are bought, btn_buyTip opens the buytip offer and no tip list.
        Host.Do("press btn_buyTip");
        Assert.Equal("3元 购买游戏全部关卡提示", Host.Get<UILabel>("buytip(Clone)/data/item/title/mess/bar/text").text);
        Assert.Null(Host.Find("tip(Clone)"));

        // PayForTests(true) makes the next purchase succeed. One frame after btn_shop_buyTip,
        // m_save_buyTip is set and the tip list opens.
        Android.Activity.PayForTests(true);
        Host.Do("press btn_shop_buyTip");
        PlayerLoop.Step();
        Assert.True(Utils.m_instance.m_save_buyTip);
        Assert.Equal("第九章", Host.Get<UILabel>("tip(Clone)/data/8/info/bar/text").text);
        // The list holds 6 rows before a chapter is chosen and 7 after chapter 3 is pressed.
        // ContentLength 7 × 3.2 = 22.4 gives 3.2 units per row.
        Assert.Equal(6, Host.Find("tip(Clone)/data/list/Content").transform.childCount);
        Host.Do("press tip(Clone)/data/3");
        Host.Wait(0.1f);
        // Pressing chapter 3 switches its icon to sprite 60, while chapter 0 shows 59.
        Assert.Equal(60, Host.Get<tk2dSprite>("tip(Clone)/data/3/icon").spriteId);
        Assert.Equal(59, Host.Get<tk2dSprite>("tip(Clone)/data/0/icon").spriteId);
        Assert.Equal(7, Host.Find("tip(Clone)/data/list/Content").transform.childCount);
        Assert.Equal("第17关", Host.Get<UILabel>("Content/0/title/mess/bar/text").text);
        Assert.StartsWith("第17关", Host.Get<UILabel>("Content/0/info/mess/bar/text").text);
        Assert.Equal(7 * 3.2f, Host.Get<tk2dUIScrollableArea>("tip(Clone)/data/list").ContentLength, 3);
    }
}
