using UnityEngine;
using Xunit;

public class CinemaTests
{
    /// <summary>
    /// Looked up on every read, so each assertion sees the dialog of whichever cinema layer exists
    /// at that moment.
    /// </summary>
    static UILabel dialog { get { return Host.Get<UILabel>("layer_cinema(Clone)/data/dialog"); } }

    /// <summary>Taps as a player would: once the dialog has typed out and the tap button shows.</summary>
    static void tapWhenTyped()
    {
        // Steps at most 500 frames, so a dialog that never finishes typing ends the loop. The
        // press still happens, so the next assertion fails instead of the run hanging.
        for (int i = 0; i < 500 && !Host.Find("layer_cinema(Clone)/data/btn_tap").activeSelf; i++) PlayerLoop.Step();
        Host.Do("press btn_tap");
    }

    [Fact]
    public void TheMapTriggerPlaysThePrologueOnceThroughItsWaitsAndTeachingToItsEnd()
    {
        Host.StartLevelOne();
        Host.Do("touch hero cinema0");
        // The trigger freezes the hero. Move speed drops to 0 and the torch count label is hidden
        // until the prologue ends.
        Assert.True(Utils.m_instance.m_cinemaState);
        Assert.Equal(0, game.m_instance.m_moveSpeed);
        Assert.Equal(Utils.m_instance.getCinemaText(0), dialog.text);
        Host.Wait(1);
        // One second in, the typewriter is part way through: neither at 0 nor at the full length,
        // and the tap button stays hidden.
        Assert.InRange(Host.Get<TypewriterEffect>("layer_cinema(Clone)/data/dialog").mCurrentOffset, 1, dialog.text.Length - 1);
        Assert.False(Host.Find("layer_cinema(Clone)/data/btn_tap").activeSelf);
        Assert.Equal(0, Host.Get<tk2dTextMesh>("TL/data/hj").color.a);
        // A second touch of the same trigger is logged as no contact, so the prologue cannot start
        // twice.
        Host.Do("touch hero cinema0");
        Assert.Contains("no contact", Host.Log);

        tapWhenTyped();
        Assert.Equal(Utils.m_instance.getCinemaText(1), dialog.text);
        // After 11.1 s the dialog has closed and the hand points at the camera button; the scene
        // then waits for that press.
        Host.Wait(11.1f);
        Assert.False(dialog.gameObject.activeSelf);
        Assert.True(Host.Find("btn_changeCamera/hand").activeSelf);
        Host.Do("press btn_changeCamera");
        Assert.False(Host.Find("btn_changeCamera/hand").activeSelf);
        Assert.True(game.m_instance.m_showSecondWorld);
        Host.Wait(0.9f);
        Assert.Equal(Utils.m_instance.getCinemaText(18), dialog.text);

        tapWhenTyped();
        Assert.True(cinemaScene.m_instance.m_waitKey);
        Host.Do("press btn_tap");
        Assert.Null(Host.Find("teach_hp"));
        // During teaching the torch button does not open the light offer, and the hp label sits at
        // z -20 until the end.
        Host.Do("press btn_usetorch");
        Assert.Null(Host.Find("buylit(Clone)"));
        Assert.NotNull(Host.Find("dialog/teach_hp"));
        Assert.Equal(-20, Host.Find("TR/data/hp").transform.position.z);
        // Each teaching layer shows its action one second after it opens and needs its own tap.
        foreach (string layer in new[] { "teach_hp", "teach_torch", "teach_torch2" })
        {
            Host.Wait(1);
            Assert.True(Host.Find("dialog/" + layer + "/action").activeSelf);
            Host.Do("press btn_tap");
            Host.Wait(0.9f);
        }
        // Ending puts hp back at z 0, saves both played flags and logs the analytics event; the
        // speed of 2 returns one second later.
        Host.Wait(0.7f);
        Assert.False(Utils.m_instance.m_cinemaState);
        Assert.Null(Host.Find("layer_cinema(Clone)"));
        Assert.True(Utils.m_instance.m_saveCinmaState[0]);
        Assert.True(Utils.m_instance.m_saveIsPlayCinema_level1);
        Assert.Contains("umeng: event cinema 0", Host.Log);
        Assert.Equal(0, Host.Find("TR/data/hp").transform.position.z);
        Assert.False(Host.Find("teach/hand").activeSelf);
        Host.Wait(1);
        Assert.Equal(2, game.m_instance.m_moveSpeed);
        Assert.Equal(1, Host.Get<tk2dTextMesh>("TL/data/hj").color.a);
    }

    [Fact]
    public void APlayedCutsceneIsNotPlayedAgainAndItsWaitsAreSkippedOnReplay()
    {
        Host.StartLevelOne();
        Utils.m_instance.m_saveCinmaState[0] = true;
        Host.Do("touch hero cinema0");
        Assert.False(Utils.m_instance.m_cinemaState);

        // With the level flag set, loading cinema 0 directly skips the long wait. 0.4 s after two
        // taps entry 18 is shown and no hand appears.
        Utils.m_instance.m_saveIsPlayCinema_level1 = true;
        Utils.m_instance.loadCinema(0);
        tapWhenTyped();
        tapWhenTyped();
        Host.Wait(0.4f);
        Assert.False(Host.Find("btn_changeCamera/hand").activeSelf);
        Assert.Equal(Utils.m_instance.getCinemaText(18), dialog.text);
    }

    [Fact]
    public void TheMoveDemoFollowsTheHandsEventsAndIsSkippedOnReplay()
    {
        Host.StartLevelOne();
        Host.Do("touch hero cinema2");
        tapWhenTyped();
        tapWhenTyped();
        Assert.True(game.m_instance.m_showSecondWorld);
        Assert.True(Host.Find("map1/colorback").activeSelf);
        // Spine event 0 of the hand turns the second world off, and event 3 ends the demo within
        // 0.1 s.
        Host.Do("spine hand(Clone) 0");
        Assert.False(game.m_instance.m_showSecondWorld);
        Host.Do("spine hand(Clone) 3");
        Host.Wait(0.1f);
        Assert.False(Utils.m_instance.m_cinemaState);
        Assert.True(Utils.m_instance.m_saveIsPlayCinema_level4);

        // On replay the demo ends 0.4 s after the taps without any spine events.
        Utils.m_instance.loadCinema(2);
        tapWhenTyped();
        tapWhenTyped();
        Assert.True(Utils.m_instance.m_cinemaState);
        Host.Wait(0.4f);
        Assert.False(Utils.m_instance.m_cinemaState);
        Assert.False(game.m_instance.m_showSecondWorld);
    }

    [Fact]
    public void ADelayThenAllTheHeroesThenAFadeToBlackEndTheStory()
    {
        Host.StartLevelOne();
        Host.Do("touch hero cinema15");
        tapWhenTyped();
        // Timeline: the back appears between 1.9 and 2.1 s, all heroes by 3.6 s, and entry 21 by
        // 5.7 s. After the last tap the cinema ends between 1.4 and 1.6 s, then the back fades out
        // within 2 s.
        Host.Wait(1.9f);
        Assert.False(Host.Find("colorback").activeSelf);
        Host.Wait(0.2f);
        Assert.True(Host.Find("colorback").activeSelf);
        Host.Wait(1.5f);
        Assert.NotNull(Host.Find("layer_cinema(Clone)/allhero(Clone)"));
        Host.Wait(2.1f);
        Assert.Equal(Utils.m_instance.getCinemaText(21), dialog.text);
        tapWhenTyped();
        Host.Wait(1.4f);
        Assert.True(Utils.m_instance.m_cinemaState);
        Host.Wait(0.2f);
        Assert.False(Utils.m_instance.m_cinemaState);
        Assert.True(Host.Get<SpriteRenderer>("colorback").color.a > 0.8f);
        Host.Wait(2);
        Assert.Equal(0, Host.Get<SpriteRenderer>("colorback").color.a, 2);
    }

    [Fact]
    public void StoryEventsShowTheOtherHeroTheCageAndTheParting()
    {
        Host.StartLevelOne();
        Host.Do("touch hero cinema15");
        // One frame lets cinemaScene build its data, and the event ids of entries 1 to 3 are
        // replaced before the first tap reaches them.
        PlayerLoop.Step();
        cinemaScene scene = cinemaScene.m_instance;
        scene.m_cinemeData[1].m_eventid = 29;
        scene.m_cinemeData[2].m_eventid = 28;
        scene.m_cinemeData[3].m_eventid = 31;
        tapWhenTyped();
        Assert.True(Host.Find("map1/longzi").activeSelf);
        Assert.Equal("juqing", Host.Get<SkeletonAnimation>("map1/longzi").AnimationName);

        // Each cinemaLogic call runs the next entry's event directly.
        scene.cinemaLogic();
        Host.Wait(4.1f);
        Assert.Equal(Host.Find("map1/hero2").transform.position.x, Host.Find("map1/xiaoqiu").transform.position.x, 2);
        Host.Wait(2);
        Assert.False(Host.Find("map1/xiaoqiu").activeSelf);
        Assert.NotNull(Host.Find("_data/hero2eff"));

        Vector3 at = Host.Find("map1/hero").transform.position;
        scene.cinemaLogic();
        Assert.True(Host.Find("map1/fenli").activeSelf);
        Assert.Equal(at.x, Host.Find("map1/fenli").transform.position.x, 2);
        Assert.False(Host.Find("map1/hero").activeSelf);
        Assert.False(Host.Find("map1/hero2").activeSelf);
    }

    [Fact]
    public void TheEndingWaitsOnAKeyThenGoesBackToLevelSelect()
    {
        Host.StartLevelOne();
        Host.Do("touch hero cinema24");
        tapWhenTyped();
        Assert.Equal("Thank you - let's go home.", dialog.text);
        tapWhenTyped();
        Host.Wait(1);
        Assert.True(Utils.m_instance.m_cinemaState);
        // The ending holds on a key press. 0.5 s after btn_changeCamera, level select is loaded
        // and entry 24 is saved as played.
        Host.Do("press btn_changeCamera");
        Host.Wait(0.5f);
        Assert.Equal("level", PlayerLoop.sceneName);
        Assert.True(Utils.m_instance.m_saveCinmaState[24]);
    }
}

public class AudioTests
{
    [Fact]
    public void SoundsTakeTheFirstIdleSourceOfThePoolAndOffSwitchesSilenceThem()
    {
        Host.Start("loadData");
        audionlogic a = audionlogic.m_instance;
        // Five calls are enough to leave every pooled source playing.
        for (int i = 0; i < 5; i++) a.PlaySound(1);
        Assert.All(a.m_audio_sound, s => Assert.True(s.isPlaying));
        a.StopSound();
        Assert.All(a.m_audio_sound, s => Assert.False(s.isPlaying));

        // All sources were stopped first, so source 0 staying idle shows the off switch blocked
        // the sound. With music off, the fire clip is still assigned but not played.
        Utils.m_instance.m_soundEnabled = false;
        a.PlaySound(1);
        Assert.False(a.m_audio_sound[0].isPlaying);
        Utils.m_instance.m_musicEnabled = false;
        a.PlayMusic_fire(2);
        Assert.Same(Utils.m_instance.m_musicClip[2], a.m_audio_music_fire.clip);
        Assert.False(a.m_audio_music_fire.isPlaying);
    }

    [Fact]
    public void MusicWindAndFireHaveTheirOwnChannelsAndVolumes()
    {
        Host.Start("loadData");
        audionlogic a = audionlogic.m_instance;
        a.PlayMusic(5);
        a.PlayMusic_wind(3);
        a.PlayMusic_fire(2);
        Assert.True(a.m_audio_music.isPlaying && a.m_audio_music_wind.isPlaying && a.m_audio_music_fire.isPlaying);
        // Music volume reaches only the music channel, and sound volume reaches wind as well; the
        // walk source keeps volume 1.
        a.changeMusicVolume(0.2f);
        a.changeSoundVolume(0.6f);
        Assert.Equal(0.2f, a.m_audio_music.volume);
        Assert.Equal(0.6f, a.m_audio_music_wind.volume);
        Assert.Equal(1, a.m_audio_sound_walk.volume);
        a.StopEffMusic();
        Assert.False(a.m_audio_music_wind.isPlaying || a.m_audio_music_fire.isPlaying);
        a.Pause();
        Assert.False(a.m_audio_music.isPlaying);
        // Once the game is over, sounds are not played.
        Utils.m_instance.m_gameOver = true;
        a.PlaySound(1);
        Assert.False(a.m_audio_sound[0].isPlaying);
    }
}
