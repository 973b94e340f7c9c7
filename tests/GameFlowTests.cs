/*
 * Tests the game's start-up sequence. The GameStartControl timeline raises GameAlmostBegin at 14 s
 * and GameBegin at 15 s, and the intro is skipped on a reload after a loss. GameStartLocal toggles
 * objects at game begin, an ad is shown only when one is loaded, the light switch turns once the
 * game is almost beginning, and device settings are applied at start. Tests call
 * GameStartControl's begin methods directly to skip its timeline.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class GameFlowTests : SceneTest
{
    [Fact]
    public void GameStartControl_RaisesAlmostBeginAt14sAndBeginAt15s_ThenIsPlaying()
    {
        var control = Add<GameStartControl>();
        float almostBeganAt = -1, beganAt = -1;
        var playingInHandler = true;
        control.GameAlmostBegin += () => almostBeganAt = Time.time;
        control.GameBegin += () =>
        {
            beganAt = Time.time;
            playingInHandler = control.IsPlaying;
        };

        Run(14);
        Assert.Equal(-1, almostBeganAt);
        Run(2);

        Assert.Equal(14f, almostBeganAt);
        Assert.Equal(15f, beganAt);
        // IsPlaying is still false inside the GameBegin handlers and only turns true after they
        // have run.
        Assert.False(playingInHandler);
        Assert.True(control.IsPlaying);
    }

    [Fact]
    public void AfterALoss_TheNextLoadSkipsTheIntro_ButAFirstLoadPlaysIt()
    {
        // GameState is static and outlives the scene, so the first load is checked before the loss.
        var (animation, start) = LoadIntroScene();
        Engine.Frame(0.5f);
        Assert.True(animation.AnimationCamera.gameObject.activeSelf);
        Assert.True(animation.DirectionalLight.GetComponent<Animator>().enabled);
        Assert.False(start.IsPlaying);

        var playerHp = Object.FindObjectOfType<PlayerHp>();
        // Ten TakeDamage calls on the tower bring about the loss recorded in the static GameState.
        for (var i = 0; i < 10; i++)
        {
            playerHp.TakeDamage(null);
        }
        // Engine.Reset clears the scene but not the static GameState, so the second load sees the
        // earlier loss.
        Engine.Reset();
        (animation, start) = LoadIntroScene();
        Engine.Frame(0.5f);

        Assert.False(animation.AnimationCamera.gameObject.activeSelf);
        Assert.True(animation.GameCamera.gameObject.activeSelf);
        Assert.False(animation.DirectionalLight.GetComponent<Animator>().enabled);
        // On the skipped intro, the directional light is set straight to intensity 1.5 with its
        // Animator off.
        Assert.Equal(1.5f, animation.DirectionalLight.intensity);
        Assert.True(start.IsPlaying);
    }

    private static (GameAnimationController, GameStartControl) LoadIntroScene()
    {
        var master = new GameObject("GameMaster");
        master.AddComponent<GameMasterControl>();
        master.AddComponent<PlayerHp>();
        var start = master.AddComponent<GameStartControl>();
        var animation = master.AddComponent<GameAnimationController>();
        animation.AnimationCamera = Add<Camera>("AnimationCamera");
        animation.GameCamera = Add<Camera>("GameCamera");
        // The game camera starts inactive, so an active one later shows that the intro was
        // skipped.
        animation.GameCamera.gameObject.SetActive(false);
        animation.DirectionalLight = Add<Light>();
        animation.DirectionalLight.gameObject.AddComponent<Animator>();
        return (animation, start);
    }

    [Fact]
    public void GameStartLocal_DisablesAtStart_ThenAtGameBeginEnablesBeforeDisabling_SkippingNulls()
    {
        var start = Add<GameStartControl>();
        var local = Add<GameStartLocal>();
        Transform onStart = NewObject("OnStart"), toEnable = NewObject("ToEnable", false), inBoth = NewObject("InBoth");
        // The leading nulls in each list check that null entries are skipped rather than failing.
        local.DisableOnStartList = new List<Transform> { null, onStart };
        local.EnableList = new List<Transform> { null, toEnable, inBoth };
        local.Disable = new List<Transform> { null, inBoth };
        Engine.Frame(0.5f);
        Assert.False(onStart.gameObject.activeSelf);
        Assert.False(toEnable.gameObject.activeSelf);

        start.OnGameBegin();

        Assert.True(toEnable.gameObject.activeSelf);
        // inBoth is in both lists, and ending inactive shows that enabling runs before disabling.
        Assert.False(inBoth.gameObject.activeSelf);
    }

    [Fact]
    public void AdManager_ShowsAnAdAtStart_OnlyWhenOneIsReady()
    {
        Add<AdManager>();
        Engine.Frame(0.5f);
        // Advertisement is a stub that counts shows and is ready by default.
        Assert.Equal(1, Advertisement.ShownCount);

        Engine.Reset();
        Advertisement.AdLoaded = false;
        Add<AdManager>();
        Engine.Frame(0.5f);
        Assert.Equal(0, Advertisement.ShownCount);
    }

    [Fact]
    public void LightSwitch_TurnsOnlyAfterGameAlmostBegin_AndStopsAtItsOnRotation()
    {
        var start = Add<GameStartControl>();
        var lightSwitch = Add<LightSwitch>();
        lightSwitch.OnRotation = new Vector3(90, 0, 0);
        lightSwitch.RotateSpeed = 60;
        Run(2);
        Assert.Equal(0f, Quaternion.Angle(Quaternion.identity, lightSwitch.transform.rotation));

        start.GameAlmostBeginMethod();
        Engine.Frame(0.5f);
        // At 60 degrees per second, a 0.5 s frame turns 30 degrees.
        Assert.Equal(30f, Quaternion.Angle(Quaternion.identity, lightSwitch.transform.rotation), 2);
        Run(1);
        // The full second would pass 90 degrees, but the rotation stops exactly on OnRotation.
        Assert.Equal(0f, Quaternion.Angle(Quaternion.Euler(90, 0, 0), lightSwitch.transform.rotation));

        // Once on position it turns no more.
        lightSwitch.transform.rotation = Quaternion.identity;
        Engine.Frame(0.5f);
        Assert.Equal(0f, Quaternion.Angle(Quaternion.identity, lightSwitch.transform.rotation));
    }

    [Fact]
    public void DeviceSettings_TargetFrameRateAndNeverSleep_AreSetAtStart()
    {
        Add<SetTargetFps>().TargetFps = 30;
        Add<PreventDeviceSuspend>();
        Engine.Frame(0.5f);
        Assert.Equal(30, Application.targetFrameRate);
        Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
    }
}
