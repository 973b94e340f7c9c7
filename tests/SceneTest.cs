using UnityEngine;
using Xunit;

// The engine stand-in's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from an empty scene, builds GameObjects with the real components and runs frames.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Engine.Reset();
    }

    protected static T Add<T>(string name = null) where T : Component
    {
        return new GameObject(name ?? typeof(T).Name).AddComponent<T>();
    }

    /// <summary>Runs frames of step seconds until seconds have passed.</summary>
    protected static void Run(float seconds, float step = 0.5f)
    {
        for (var passed = 0f; passed < seconds; passed += step)
        {
            Engine.Frame(step);
        }
    }
}
