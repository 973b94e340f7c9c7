/*
 * Tests small per-object behaviours one component at a time: gravity on a CharacterController,
 * lightmap data kept for spawned copies, activation mirroring, particle control, the ScriptManager
 * lookup cache, random scaling, scrollbar rewinding, self-destruction when unseen, delayed
 * enabling and the TimedAction accumulator. Most tests add components through SceneTest, step
 * simulated time with Engine.Frame or Run, and read the scene state afterwards. Several of them
 * pin down timing edges exactly, such as which frame a change first shows up on.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ComponentTests : SceneTest
{
    [Fact]
    public void Gravity_FallsFasterEachAirborneFrame_AndAfterLandingStartsFromRest()
    {
        var body = Add<CharacterControllerGravity>();
        body.gameObject.AddComponent<CharacterController>();
        body.transform.position = new Vector3(0, 10, 0);
        Engine.Frame(0.5f);
        var firstDrop = 10 - body.transform.position.y;
        Engine.Frame(0.5f);
        // If the fall speed grows by the same amount each frame, the drops run d then 2d, so the
        // total after two frames is 3d.
        Assert.Equal(3 * firstDrop, 10 - body.transform.position.y, 3);

        Run(2);
        Assert.True(body.CharacterController.isGrounded);
        body.transform.position = new Vector3(0, 10, 0);
        Engine.Frame(0.5f);
        // After landing, the first airborne frame must drop the same d again, which shows the fall
        // speed was reset on the ground.
        Assert.Equal(firstDrop, 10 - body.transform.position.y, 3);
    }

    [Fact]
    public void LightmapPrefab_RecordsTheRenderersLightmap_AndGivesItBackToASpawnedCopy()
    {
        var renderer = Add<MeshRenderer>();
        renderer.lightmapIndex = 2;
        renderer.lightmapScaleOffset = new Vector4(0.5f, 0.5f, 0.25f, 0.75f);
        var prefab = renderer.gameObject.AddComponent<LightmapPrefab>();
        Engine.Frame(0.5f);
        Assert.Equal(2, prefab.LightMapIndex);
        Assert.Equal(renderer.lightmapScaleOffset, prefab.LightMapScaleOffSet);

        // The copy's lightmap values are cleared by hand so the next frame can show them being
        // restored from the recorded values.
        var copy = Object.Instantiate(prefab, Vector3.zero, Quaternion.identity);
        copy.Renderer.lightmapIndex = 0;
        copy.Renderer.lightmapScaleOffset = default(Vector4);
        Engine.Frame(0.5f);
        Assert.Equal(2, copy.Renderer.lightmapIndex);
        Assert.Equal(renderer.lightmapScaleOffset, copy.Renderer.lightmapScaleOffset);
    }

    [Fact]
    public void MutualActivator_AppliesTheStateOnTheFirstFrame_AndThenOnlyOnChange()
    {
        Transform source = NewObject("Source", false), follower = NewObject("Follower");
        var activator = Add<MutualActivator>();
        activator.DepeondOn = source;
        activator.MapActivatioonOn = new List<Transform> { follower };
        Engine.Frame(0.5f);
        // The first frame copies the inactive source state onto the follower even though the
        // follower started active.
        Assert.False(follower.gameObject.activeSelf);

        source.gameObject.SetActive(true);
        Engine.Frame(0.5f);
        Assert.True(follower.gameObject.activeSelf);
        // The source is unchanged from here on, so the follower's manual change must survive the
        // next frame.
        follower.gameObject.SetActive(false);
        Engine.Frame(0.5f);
        Assert.False(follower.gameObject.activeSelf);
    }

    [Fact]
    public void ParticleEmmiterControl_PlaysItsSystemsWithChildrenAtStart_AndStopsThem()
    {
        // The control is given a ScriptManager in the scene, so its particle lookups have one to
        // go through.
        Add<ScriptManager>();
        var control = Add<ParticleEmmiterControl>();
        var own = control.gameObject.AddComponent<ParticleSystem>();
        var child = Add<ParticleSystem>("Sparks");
        child.transform.SetParent(control.transform);
        Engine.Frame(0.5f);
        Assert.True(own.isPlaying && child.isPlaying);

        // Stop takes effect at once, without waiting for a frame.
        control.Stop();
        Assert.False(own.isPlaying || child.isPlaying);
    }

    [Fact]
    public void ScriptManager_ServesSingletonsAndComponentsFromItsCache()
    {
        Add<ScriptManager>();
        var first = Add<PlayerHp>();
        // Adding a second PlayerHp must not replace the first one that the singleton lookup
        // returns.
        Add<PlayerHp>();
        Assert.Same(first, ScriptManager.GetSingletonScript<PlayerHp>());
        // Deactivating the first PlayerHp still returns it, which shows the result comes from the
        // cache.
        first.gameObject.SetActive(false);
        Assert.Same(first, ScriptManager.GetSingletonScript<PlayerHp>());

        var owner = Add<Light>("Owner");
        var child = Add<Light>("Child");
        var holder = NewObject("Holder");
        child.transform.SetParent(holder);
        Assert.Same(owner, ScriptManager.GetComponentSelf<Light>(owner.transform));
        Assert.Same(child, ScriptManager.GetComponentSelfChildren<Light>(holder));
        // These first queries fill the Light cache for owner and holder, and the later additions
        // test that cache.
        Assert.Single(ScriptManager.GetComponentsSelf<Light>(owner.transform));
        Assert.Single(ScriptManager.GetComponentsSelfChildren<Light>(holder));

        // Each type is cached apart, and the holder's own component is listed once.
        var animator = owner.gameObject.AddComponent<Animator>();
        var holderAnimator = holder.gameObject.AddComponent<Animator>();
        Assert.Same(animator, ScriptManager.GetComponentSelf<Animator>(owner.transform));
        Assert.Same(holderAnimator, ScriptManager.GetComponentSelfChildren<Animator>(holder));
        Assert.Equal(new[] { animator }, ScriptManager.GetComponentsSelf<Animator>(owner.transform));
        Assert.Equal(new[] { holderAnimator }, ScriptManager.GetComponentsSelfChildren<Animator>(holder));

        owner.gameObject.AddComponent<Light>();
        holder.gameObject.AddComponent<Light>();
        // The Light added to the owner after caching is not seen, so the count stays at one.
        Assert.Single(ScriptManager.GetComponentsSelf<Light>(owner.transform));
        // The holder's own new Light is likewise missed, and the cached child stays the answer.
        Assert.Single(ScriptManager.GetComponentsSelfChildren<Light>(holder));
        Assert.Same(child, ScriptManager.GetComponentSelfChildren<Light>(holder));
    }

    [Fact]
    public void GetSingletonScript_WithNoScriptManagerInTheScene_GivesNull()
    {
        Add<PlayerHp>();
        Assert.Null(ScriptManager.GetSingletonScript<PlayerHp>());
    }

    [Fact]
    public void RandomScaler_ScalesYOnItsFirstFrameOnly()
    {
        var scaler = Add<RandomScaler>();
        scaler.transform.localScale = new Vector3(1, 2, 1);
        Engine.Frame(0.5f);
        var y = scaler.transform.localScale.y;
        // Starting from y = 2, the range 0.6 to 3.6 allows a factor between 0.3 and 1.8.
        Assert.InRange(y, 0.6f, 3.6f);
        Engine.Frame(0.5f);
        Assert.Equal(y, scaler.transform.localScale.y);
    }

    [Fact]
    public void ScrollBarRewinder_SetsTheValueOneFrameAfterItIsEnabled()
    {
        var scrollbar = Add<Scrollbar>();
        scrollbar.gameObject.AddComponent<ScrollBarRewinder>().ScrollToOnEnable = 0.25f;
        // The value stays at 0 until a frame has passed after enabling.
        Assert.Equal(0f, scrollbar.value);
        Engine.Frame(0.5f);
        Assert.Equal(0.25f, scrollbar.value);
    }

    [Fact]
    public void SelfDestroyDecorator_ChecksEvery3RealSecondsAfterItsOffset_AndGoesOnceUnseen()
    {
        Add<Camera>();
        var body = Add<MeshRenderer>("Body");
        body.transform.position = new Vector3(0, 0, 5);
        body.gameObject.AddComponent<SelfDestroyDecorator>().DestroyCheckOffSet = 1;
        // Time.timeScale is set to 0 so that only real time can drive the checks.
        Time.timeScale = 0;
        // The check at second 1 sees the body on screen.
        Run(2);
        // The body is moved off screen at second 2, so the check at second 4 is the first one to
        // see it gone.
        body.transform.position = new Vector3(100, 0, 5);
        Run(1.5f);
        // At 3.5 seconds no check has run since it moved.
        Assert.True(body);
        Run(1);
        Assert.False(body);
    }

    [Fact]
    public void TimedEnable_ActivatesAfterWaitTime_AndSkipsADestroyedTarget()
    {
        Transform target = NewObject("Target", false), destroyed = NewObject("Destroyed", false);
        var timed = Add<TimedEnable>();
        timed.ToEnable = target;
        timed.WaitTime = 2;
        var late = Add<TimedEnable>();
        late.ToEnable = destroyed;
        late.WaitTime = 2;
        // One timer's target is destroyed before it fires, and the test expects it to be skipped
        // without stopping the other timer.
        Object.Destroy(destroyed.gameObject);
        Run(2);
        // Exactly 2 seconds is not yet past WaitTime, so the target only turns on with the next
        // frame.
        Assert.False(target.gameObject.activeSelf);
        Engine.Frame(0.5f);
        Assert.True(target.gameObject.activeSelf);
    }

    [Fact]
    public void TimedAction_FiresOnceTheSumExceedsTheLimit_AndStartsAgain()
    {
        var action = new TimedAction();
        action.Update(0.5f);
        action.Update(0.5f);
        // A sum of 1.0 does not exceed a limit of 1, so TryReset refuses.
        Assert.False(action.TryReset(1));
        action.Update(0.5f);
        Assert.True(action.TryReset(1));
        // A successful TryReset has set the sum back to 0, which does not exceed even a zero
        // limit.
        Assert.False(action.TryReset(0));
    }
}
