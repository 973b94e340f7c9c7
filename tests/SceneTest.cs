using System.Linq;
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

    /// <summary>A prefab: built inactive, so it is not in play until Instantiate clones it.</summary>
    protected static T Prefab<T>(string name) where T : Component
    {
        var prefab = new GameObject(name);
        prefab.SetActive(false);
        return prefab.AddComponent<T>();
    }

    protected static Transform NewObject(string name, bool active = true)
    {
        var gameObject = new GameObject(name);
        gameObject.SetActive(active);
        return gameObject.transform;
    }

    /// <summary>
    /// A main camera at z = -10 looking along +z, and SloikAmmo with its Rock, Greanade and
    /// ImpackFuseGrenade entries, whose jars (SloikUI with a collider) stand at x = -3, 0 and 3.
    /// </summary>
    protected static SloikAmmo AmmoScene()
    {
        var camera = Add<Camera>("GameCamera");
        camera.gameObject.tag = "MainCamera";
        camera.transform.position = new Vector3(0, 0, -10);
        var ammo = Add<SloikAmmo>();
        var x = -3;
        foreach (var ammoType in new[] { WeaponEnum.Rock, WeaponEnum.Greanade, WeaponEnum.ImpackFuseGrenade })
        {
            var entry = Add<AmmoEntry>(ammoType.ToString());
            entry.AmmoType = ammoType;
            entry.transform.SetParent(ammo.transform);
            entry.UIAmmo = Add<SloikUI>();
            entry.UIAmmo.gameObject.AddComponent<SphereCollider>();
            entry.UIAmmo.transform.position = new Vector3(x, 0, 0);
            entry.UIAmmo.transform.SetParent(entry.transform);
            x += 3;
        }
        return ammo;
    }

    protected static AmmoEntry Entry(SloikAmmo ammo, WeaponEnum ammoType)
    {
        return ammo.AllAmmos.First(entry => entry.AmmoType == ammoType);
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
