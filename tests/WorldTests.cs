/*
 * Level-one gameplay tests: switches drive a platform and a bridge, ice breaks on touch, the hero
 * turns on contact, and the second camera window moves or resizes by mode, with a hero inside it
 * placed on another layer. Each test starts level one, simulates touches or presses, waits for
 * motion to finish, and reads transforms, sprites, colliders and camera rects.
 */
using UnityEngine;
using Xunit;

public class WorldTests
{
    [Fact]
    public void ASwitchDrivesItsPlatformAndTouchedAgainDrivesItBack()
    {
        Host.StartLevelOne();
        // The first touch flips the switch to sprite 1 and moves the platform from x 3 to x 1
        // within 1.2 s. The second touch flips it back and returns the platform to 3.
        Host.Do("touch hero map1/switch");
        Assert.Equal(1, Host.Get<tk2dSprite>("map1/switch").spriteId);
        Host.Wait(1.2f);
        Assert.Equal(1, Host.Find("map1/platform").transform.position.x, 1);
        Host.Do("touch hero map1/switch");
        Assert.Equal(0, Host.Get<tk2dSprite>("map1/switch").spriteId);
        Host.Wait(1.2f);
        Assert.Equal(3, Host.Find("map1/platform").transform.position.x, 1);
    }

    [Fact]
    public void ClosingASwitchReversesEachDirectionButNotTheTurn()
    {
        Host.StartLevelOne();
        switchLogic s = Host.Get<switchLogic>("map1/switch");
        // With MOVE_DOWN the platform ends at y -4. Touching the switch again makes its Y speed
        // positive, so the direction is reversed.
        s.m_type = SWITCH_TYPE.MOVE_DOWN;
        Host.Do("touch hero map1/switch");
        Host.Wait(1.2f);
        Assert.Equal(-4, Host.Find("map1/platform").transform.position.y, 1);
        Host.Do("touch hero map1/switch");
        Assert.True(Host.Get<moveTargetLogic>("map1/platform").m_moveSpeedY > 0);

        // switch2 turns the bridge, with its collider off during the turn and on again at -90°. A
        // second touch turns it another -90°, to -180°, rather than back to 0.
        Host.Do("touch hero map1/switch2");
        Assert.False(Host.Get<BoxCollider>("map1/bridge").enabled);
        Host.Wait(1.2f);
        Assert.Equal(-90, Host.Find("map1/bridge").transform.eulerAngles.z, 1);
        Assert.True(Host.Get<BoxCollider>("map1/bridge").enabled);
        Host.Do("touch hero map1/switch2");
        Host.Wait(1.2f);
        Assert.Equal(-180, Host.Find("map1/bridge").transform.eulerAngles.z, 1);
    }

    [Fact]
    public void PlatformsStandStillWhileTheGameIsPaused()
    {
        Host.StartLevelOne();
        // btn_usetorch is pressed right after the switch. With the game paused, the platform stays
        // at x 3.
        Host.Do("touch hero map1/switch", "press btn_usetorch");
        Host.Wait(1.2f);
        Assert.Equal(3, Host.Find("map1/platform").transform.position.x, 1);
    }

    [Fact]
    public void AnIcePlatformTouchedByAHeroFlashesAndBreaksAfterFourSeconds()
    {
        Host.StartLevelOne();
        // After 2.4 s the ice sprite is fading but still solid. By 4.1 s the collider is gone, the
        // sprite is hidden and two effect clones are spawned on layer 9.
        Host.Do("touch hero map1/ice");
        Host.Wait(2.4f);
        Assert.True(Host.Get<tk2dSprite>("map1/ice/sprite").color.a < 0.5f);
        Assert.NotNull(Host.Get<BoxCollider>("map1/ice"));
        Host.Wait(1.7f);
        Assert.Null(Host.Get<BoxCollider>("map1/ice"));
        Assert.False(Host.Find("map1/ice/sprite").activeSelf);
        Assert.NotNull(Host.Find("map1/fx_ice1(Clone)"));
        Assert.NotNull(Host.Find("map1/fx_ice2(Clone)"));
        Assert.Equal(9, Host.Find("map1/fx_ice1(Clone)").layer);
    }

    [Fact]
    public void TheHeroTurnsRoundOnAContact()
    {
        Host.StartLevelOne();
        // After the contact the hero's x decreases, and graphicsRoot is turned 180° about y.
        Host.Do("touch hero map1/platform");
        Host.Wait(0.5f);
        float x = Host.Find("map1/hero").transform.position.x;
        Host.Wait(0.5f);
        Assert.True(Host.Find("map1/hero").transform.position.x < x);
        Assert.Equal(180, Host.Get<playerController>("map1/hero").graphicsRoot.localRotation.eulerAngles.y);
    }

    [Fact]
    public void TheCameraButtonOpensTheWindowWhichRandomModeMovesBetweenColumns()
    {
        Host.StartLevelOne();
        // In this level's mode the window opens on the left half, moves to the right half about
        // every 3 s and back, and closes on a second press.
        Camera cam2 = game.m_instance.m_cam2Canmera;
        Assert.False(cam2.enabled);
        Host.Do("press btn_changeCamera");
        Assert.True(cam2.enabled);
        Assert.Equal(new Rect(0, 0, 0.5f, 1), cam2.rect);
        Host.Wait(3.1f);
        Assert.Equal(new Rect(0.5f, 0, 0.5f, 1), cam2.rect);
        Host.Wait(3.1f);
        Assert.Equal(new Rect(0, 0, 0.5f, 1), cam2.rect);
        Host.Do("press btn_changeCamera");
        Assert.False(cam2.enabled);
        Assert.False(game.m_instance.m_showSecondWorld);
    }

    [Fact]
    public void ScaleModeWidensTheWindowThenNarrowsIt()
    {
        Host.StartLevelOne();
        // The level's mode object is replaced by a scaleMode, and one frame lets it start before
        // the window opens.
        Object.Destroy(Host.Find("map1/mode"));
        scaleMode mode = new GameObject("scale").AddComponent<scaleMode>();
        mode.m_moveSpeed = 0.5f;
        PlayerLoop.Step();
        Host.Do("press btn_changeCamera");
        // The window opens 0.35 wide and centred: (1 − 0.35) / 2 = 0.325. It grows to 0.8–0.9 by 1
        // s and narrows again by 4 s.
        Assert.Equal(0.35f, game.m_instance.m_cam2Canmera.rect.width, 3);
        Assert.Equal(0.325f, game.m_instance.m_cam2Canmera.rect.x, 3);
        Host.Wait(1);
        Assert.InRange(game.m_instance.m_cam2Canmera.rect.width, 0.8f, 0.9f);
        Host.Wait(3);
        Assert.InRange(game.m_instance.m_cam2Canmera.rect.width, 0.2f, 0.6f);
    }

    [Fact]
    public void AHeroInsideTheOpenWindowBelongsToTheSecondWorld()
    {
        Host.StartLevelOne();
        GameObject hero = Host.Find("map1/hero");
        Host.Do("press btn_changeCamera");
        // At x -4 the hero is inside the open window, so it moves to layerId_heroTag2 at z -5. At
        // x 4 it returns to heroTag1 at z 0.
        hero.transform.position = new Vector3(-4, 0, 0);
        PlayerLoop.Step();
        Assert.Equal(data.layerId_heroTag2, hero.layer);
        Assert.Equal(-5, hero.transform.position.z);
        hero.transform.position = new Vector3(4, 0, 0);
        PlayerLoop.Step();
        Assert.Equal(data.layerId_heroTag1, hero.layer);
        Assert.Equal(0, hero.transform.position.z);
    }
}
