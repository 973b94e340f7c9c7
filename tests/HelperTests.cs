/*
 * Tests the static Helper utilities. These cover a point-in-mesh check, coroutine helpers for
 * waiting, repeating, fading, counting, lerping and blinking, scene queries for random picks,
 * child enumeration, component gathering, facing and layer masks, and the Helper.Math easing
 * curves. Coroutines run on a PrefabScaler host, and Engine.Frame and Run advance them. Several
 * tests pause with Time.timeScale = 0 to tell real-time helpers from game-time ones.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class HelperTests : SceneTest
{
    [Fact]
    public void PointIsWithin_TellsInsideFromOutsideOfAClosedMesh()
    {
        var vertices = new List<Vector3>();
        foreach (var x in new[] { -1, 1 })
            foreach (var y in new[] { -1, 1 })
                foreach (var z in new[] { -1, 1 })
                    vertices.AddRange(new[] { new Vector3(x, 0, 0), new Vector3(0, y, 0), new Vector3(0, 0, z) });
        var octahedron = new Mesh { vertices = vertices.ToArray() };

        // |0.2| + |0.3| + |-0.1| = 0.6 < 1 puts this point inside, and the next point's 1.8 puts
        // it outside.
        Assert.True(octahedron.PointIsWithin(new Vector3(0.2f, 0.3f, -0.1f)));
        Assert.False(octahedron.PointIsWithin(new Vector3(0.9f, 0.8f, 0.1f)));
    }

    [Fact]
    public void Wait_RunsOnRealTimeWhilePaused_AndRepeat_OnGameTime()
    {
        var host = Add<PrefabScaler>();
        var waited = false;
        var repeats = 0;
        Time.timeScale = 0;
        host.StartCoroutine(Helper.Wait(1, () => waited = true));
        host.StartCoroutine(Helper.Repeat(1, () => repeats++, true));
        Run(1.5f);
        Assert.True(waited);
        // No game time passes at scale 0, so the single repeat cannot come from elapsed game time.
        Assert.Equal(1, repeats);

        Time.timeScale = 1;
        Run(2);
        Assert.Equal(2, repeats);
    }

    [Fact]
    public void FadeInOutCanvasGroup_AndCountTextAnimation_EndOnTheirTargets()
    {
        var host = Add<PrefabScaler>();
        var group = host.gameObject.AddComponent<CanvasGroup>();
        var text = host.gameObject.AddComponent<Text>();
        var completed = false;
        host.StartCoroutine(Helper.FadeInOutCanvasGroup(group, 1, 0, 1, () => completed = true));
        host.StartCoroutine(Helper.CountTextAnimation(text, 1, 250, "{0:0}"));
        Assert.Equal("0", text.text);
        Run(1.5f);
        Assert.True(completed);
        // The fade from 1 to 0 over one second has finished within the 1.5 s.
        Assert.Equal(0f, group.alpha);

        Run(24.5f);
        // The count reads 125 after 26 seconds in all and 250 after 52, that is halfway and then
        // at its end.
        Assert.Equal("125", text.text);
        Run(26);
        Assert.Equal("250", text.text);
    }

    [Fact]
    public void LerpValueCor_FollowsScaledOrUnscaledTime_AndBlinkColorGoesThereAndBack()
    {
        var host = Add<PrefabScaler>();
        var renderer = host.gameObject.AddComponent<MeshRenderer>();
        float scaled = 0, unscaled = 0;
        Time.timeScale = 0;
        host.StartCoroutine(Helper.LerpValueCor(0, 1, 1, value => scaled = value));
        host.StartCoroutine(Helper.LerpValueCor(0, 1, 1, value => unscaled = value, TimeScaleEnum.Unscaled));
        host.StartCoroutine(Helper.BlinkColor(new Color(0, 0, 0), new Color(1, 1, 1), renderer, 2));
        var reds = new List<float>();
        for (var i = 0; i < 6; i++)
        {
            Engine.Frame(0.5f);
            reds.Add(renderer.material.color.r);
        }

        // At time scale 0 the scaled lerp never moves off 0, while the unscaled one reaches 1
        // after 3 real seconds.
        Assert.Equal(0f, scaled);
        Assert.Equal(1f, unscaled);
        // The red channel reaches the second colour's 1 and then returns to the first colour's 0.
        Assert.Equal(1f, reds.Max());
        Assert.Equal(0f, reds.Last());
    }

    [Fact]
    public void SceneQueries_PickFindAndFace()
    {
        Assert.Null(Helper.GetRandomElement<string>(null));
        Assert.Null(Helper.GetRandomElement(new List<string>()));
        var options = new List<string> { "a", "b", "c" };
        Assert.Contains(Helper.GetRandomElement(options), options);

        var parent = Add<Light>("Parent").transform;
        var child = Add<Light>("Child").transform;
        child.SetParent(parent);
        var visited = new List<Transform>();
        Helper.EnumerateChildren(parent, visited.Add);
        // Only the child is visited, not the parent passed in.
        Assert.Equal(new[] { child }, visited);
        Assert.Single(Helper.GetElementsFrom<Light>(true, false, parent));
        Assert.Equal(2, Helper.GetElementsFrom<Light>(true, true, parent).Count);
        // The second flag pulls in children, and the list form returns each listed transform's own
        // Light.
        Assert.Equal(2, Helper.GetElementsFrom<Light>(true, false, new List<Transform> { parent, child }).Count);

        Engine.Frame(1);
        Helper.LookAt(parent, new Vector3(10, 10, 0), 1);
        // The target sits at y = 10, yet forward ends on +x, so the height difference is ignored
        // when turning.
        Assert.Equal(0f, Vector3.Angle(Vector3.right, parent.forward), 2);
        Assert.True(Helper.IsInFrontOfTarget(parent, new Vector3(10, 1, 1), 45));
        // (0, 0, 10) lies 90 degrees off the +x facing, outside the 45-degree cone.
        Assert.False(Helper.IsInFrontOfTarget(parent, new Vector3(0, 0, 10), 45));
        // Layer 3 is bit 8, which is set in mask 9 but not in mask 4.
        Assert.True(Helper.IsInLayerMask(3, 8 | 1));
        Assert.False(Helper.IsInLayerMask(3, 4));
    }

    [Fact]
    public void MathCurves()
    {
        // A distance of 5 over a range of 20 gives 1 - 5/20 = 0.75.
        Assert.Equal(0.75f, Helper.Math.LinearFalloff(new Vector3(5, 0, 0), Vector3.zero, 20), 4);
        // The expected values match 1 - cos(t * 90 degrees), for example 1 - 0.7071 = 0.2929 and
        // 10 + 10 * (1 - cos 67.5 degrees) = 16.173.
        Assert.Equal(0.2929f, Helper.Math.EaseInLerp(0.5f), 4);
        Assert.Equal(16.173f, Helper.Math.EaseInLerp(10, 20, 0.75f), 3);
        // This matches sin(0.5 * 90 degrees) = 0.7071.
        Assert.Equal(0.7071f, Helper.Math.EaseOutLerp(0.5f), 4);
    }
}
