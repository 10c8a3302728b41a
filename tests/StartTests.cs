/*
 * Start-up tests run logo, loading, loadData and main in order. They check where start-up lands
 * depending on m_xuyanState, on the spine logoAction end event and on the Escape key.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartUpRunsTheScenesInTurnToTheGameTheFirstTime()
    {
        // At 7 s the camera background is white and logo/info is hidden. By 12 s the log lists the
        // three scenes in order and main is playing music.
        Host.Start("logo");
        Host.Wait(7);
        Assert.Equal(Color.white, Camera.main.backgroundColor);
        Assert.False(Host.Find("logo/info").activeSelf);
        Host.Wait(5);
        Assert.Contains("scene: logo\nscene: loading\nscene: loadData\n", Host.Log);
        Assert.Equal("main", PlayerLoop.sceneName);
        Assert.True(audionlogic.m_instance.m_audio_music.isPlaying);
        // Three seconds later, with m_xuyanState unset, a login call is logged and the game scene
        // loads.
        Host.Wait(3);
        Assert.Contains("activity: login", Host.Log);
        Assert.Equal("game", PlayerLoop.sceneName);
    }

    [Fact]
    public void OnceThePrologueIsWonStartUpGoesToLevelSelect()
    {
        Host.StartGame(("m_xuyanState", 1));
        Assert.Equal("level", PlayerLoop.sceneName);
    }

    [Fact]
    public void TheLogoAnimationsEndEventContinuesBeforeTheTip()
    {
        // Sending the logoAction end event 2.5 s into main moves on to game within 0.5 s, without
        // the login call of the timed path.
        Host.Start("loadData");
        Host.Wait(2.5f);
        Assert.Equal("main", PlayerLoop.sceneName);
        Host.Do("spine logoAction end");
        Host.Wait(0.5f);
        Assert.DoesNotContain("activity: login", Host.Log);
        Assert.Equal("game", PlayerLoop.sceneName);
    }

    [Fact]
    public void EscapeAsksTheActivityToExit()
    {
        Host.Start("loadData");
        // After one frame, Escape logs toExit and quits the application.
        Host.Do("key Escape");
        PlayerLoop.Step();
        Assert.Contains("activity: toExit", Host.Log);
        Assert.True(Application.isQuitting);
    }
}
