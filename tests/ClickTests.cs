/*
 * Tests click handling in a simulated scene. A ScreenClicker picks ammo jars or reports clicks
 * that hit nothing, and a Clicker casts rays from the main camera while Fire1 is held. Each test
 * sets input through the Input stub, advances frames with Engine.Frame, and checks which events
 * fire and which ammo entry ends up selected. The Clicker tests mix frame time with real sleeps,
 * because the expected throttle only clears after wall-clock time passes. The static
 * OnClickNothing handler is unhooked in a finally block so it cannot leak into later tests.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using Xunit;

public class ClickTests : SceneTest
{
    private static readonly Vector3 ScreenCentre = new Vector3(960, 540, 0);

    /// <summary>
    /// Builds the EventSystem, the ScreenClicker and the GameStartControl that the ScreenClicker
    /// tests share, and returns the GameStartControl so a test can decide when the game begins.
    /// </summary>
    private static GameStartControl ClickScene()
    {
        Add<EventSystem>("EventSystem");
        Add<ScreenClicker>();
        return Add<GameStartControl>();
    }

    [Fact]
    public void ClickingAJarWhilePlaying_SelectsItsAmmo_AndHighlightsOnlyIt()
    {
        ClickScene().OnGameBegin();
        var ammo = AmmoScene();
        Engine.Frame(0.5f);
        AmmoEntry rock = Entry(ammo, WeaponEnum.Rock), greanade = Entry(ammo, WeaponEnum.Greanade);
        // Before any click, the Rock entry is the default choice, and the 1.3 y-scale marks it as
        // the highlighted jar.
        Assert.Same(rock, ammo.SelectedAmmoEntry);
        Assert.Equal(1.3f, rock.UIAmmo.transform.localScale.y, 3);

        // The test expects a click at the screen centre to land on the Greanade jar.
        Input.mousePosition = ScreenCentre;
        Input.SetButton("Fire1", true);
        Engine.Frame(0.5f);

        Assert.Same(greanade, ammo.SelectedAmmoEntry);
        Assert.Equal(1.3f, greanade.UIAmmo.transform.localScale.y, 3);
        // Selecting a new jar must also put the old one back to the plain scale of 1.
        Assert.Equal(1f, rock.UIAmmo.transform.localScale.y);
    }

    [Fact]
    public void Points_SpentByAmmoType_AndIncreased_RaiseAmmoChanged_AndTheChoiceFallsBackToRock()
    {
        var ammo = AmmoScene();
        var changes = 0;
        ammo.AmmoChanged += () => changes++;
        Engine.Frame(0.5f);
        var greanade = Entry(ammo, WeaponEnum.Greanade);
        ammo.SelectAmmo(greanade);

        ammo.SpendPoints(greanade);
        ammo.SpendPoints(Entry(ammo, WeaponEnum.ImpackFuseGrenade));
        ammo.SpendPoints(Entry(ammo, WeaponEnum.Rock));
        ammo.IncreasePoints(5);
        Assert.Equal(90, ammo.Points);
        // Four point operations yield three AmmoChanged events, so one of them is expected not to
        // raise it.
        Assert.Equal(3, changes);
        Assert.Same(greanade, ammo.SelectedAmmoEntry);

        // Exactly 10 points still cover a Greanade; fewer don't.
        for (var i = 0; i < 8; i++)
        {
            // Eight spends from 90 land on exactly 10 only if a Greanade costs 10, and the
            // fallback check below relies on that.
            ammo.SpendPoints(greanade);
        }
        Assert.Same(greanade, ammo.SelectedAmmoEntry);
        ammo.SpendPoints(Entry(ammo, WeaponEnum.ImpackFuseGrenade));
        Assert.Same(Entry(ammo, WeaponEnum.Rock), ammo.SelectedAmmoEntry);
        // Falling back to Rock also drops the Greanade highlight.
        Assert.Equal(1f, greanade.UIAmmo.transform.localScale.y);
    }

    [Fact]
    public void ClickOnNothing_RaisesThePointersOffset_ButNotWhileNotPlaying_Disabled_OrOverTheUI()
    {
        var offsets = new List<Vector2>();
        System.Action<ScreenClicker, Vector2> record = (clicker, offset) => offsets.Add(offset);
        ScreenClicker.OnClickNothing += record;
        try
        {
            var start = ClickScene();
            AmmoScene();
            // The expected offset matches the pointer's distance from the centre (960, 540)
            // divided by 960: 960 / 960 = 1 and 540 / 960 = 0.5625.
            Input.mousePosition = new Vector3(1920, 1080, 0);
            Input.SetButton("Fire1", true);
            // This frame runs before OnGameBegin, so the click must not count while the game is
            // not playing.
            Engine.Frame(0.5f);
            start.OnGameBegin();
            ScreenClicker.Disable();
            Engine.Frame(0.5f);
            ScreenClicker.Enable();
            // Pointer id -1 is the mouse pointer marked as over the UI, which must also suppress
            // the event.
            EventSystem.current.PointersOverUI.Add(-1);
            Engine.Frame(0.5f);
            Assert.Empty(offsets);

            EventSystem.current.PointersOverUI.Clear();
            Engine.Frame(0.5f);
            // Only this frame has the game playing, the clicker enabled and the pointer off the
            // UI, so exactly one offset is recorded.
            var offset = Assert.Single(offsets);
            Assert.Equal(1f, offset.x);
            Assert.Equal(0.5625f, offset.y);
        }
        finally
        {
            ScreenClicker.OnClickNothing -= record;
        }
    }

    [Fact]
    public void Clicker_WhileFire1IsHeld_RaisesBothCastsAtMostEvery100ms_SkippingIgnoredLayers()
    {
        var (clicker, target) = ClickerScene();
        var ignored = Add<SphereCollider>("Ignored");
        ignored.transform.position = new Vector3(0, 0, -5);
        ignored.gameObject.layer = 8;
        // The Ignored sphere sits at z = -5, between the camera at -10 and the target at 0, so
        // only this mask lets the ray reach the target.
        clicker.IgnoreLayerMask = 1 << 8;
        var hits = new List<CameraRayResult>();
        clicker.ElementClicked += hits.Add;
        clicker.ThickRaycastClicked += hits.Add;

        Engine.Frame(0.05f);
        Engine.Frame(0.05f);
        // Both casts fire on the first frame, and the second frame falls inside the throttle
        // window, which gives two hits rather than four.
        Assert.Equal(2, hits.Count);
        Assert.All(hits, hit => Assert.Same(target.transform, hit.HitTransform));
        // The target sphere has radius 0.5 at the origin, so the ray from the camera meets its
        // front at z = -0.5.
        Assert.Equal(new Vector3(0, 0, -0.5f), hits[0].Point);

        // Sleeping 120 ms of real time clears the 100 ms throttle, so the next frame raises both
        // casts again.
        System.Threading.Thread.Sleep(120);
        Engine.Frame(0.05f);
        Assert.Equal(4, hits.Count);
    }

    [Fact]
    public void Clicker_RaisesNothing_WithThePointerOrAnyTouchOverTheUI_OrWithNothingHit()
    {
        var (clicker, target) = ClickerScene();
        var hits = new List<CameraRayResult>();
        clicker.ElementClicked += hits.Add;
        EventSystem.current.PointersOverUI.Add(-1);
        Engine.Frame(0.05f);
        EventSystem.current.PointersOverUI.Clear();
        // With the mouse pointer cleared, touch finger 3 is marked as over the UI, and that alone
        // must still block the cast.
        EventSystem.current.PointersOverUI.Add(3);
        Input.SetTouches(new Touch { fingerId = 3 });
        Engine.Frame(0.05f);
        Assert.Empty(hits);

        Input.SetTouches();
        Engine.Frame(0.05f);
        // With no touches, the pointer id 3 entry left in the set no longer blocks, so one hit is
        // raised.
        Assert.Single(hits);

        target.gameObject.SetActive(false);
        // The sleep clears the throttle, so an unchanged count after this frame shows that a ray
        // hitting nothing raises no event.
        System.Threading.Thread.Sleep(120);
        Engine.Frame(0.05f);
        Assert.Single(hits);
    }

    /// <summary>A Clicker with Fire1 held and the pointer on a collider in front of the main camera.</summary>
    private static (Clicker, SphereCollider) ClickerScene()
    {
        var camera = Add<Camera>();
        camera.gameObject.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        Add<EventSystem>();
        Input.mousePosition = ScreenCentre;
        Input.SetButton("Fire1", true);
        return (Add<Clicker>(), Add<SphereCollider>("Target"));
    }
}
