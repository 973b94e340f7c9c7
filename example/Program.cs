// Does the host's part, as Unity would: builds the game's scene from its real components, runs its
// frames in real time, plays the player's device once, and prints what the game reports.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using EckTechGames.FloatingCombatText;
using UnityEngine;
using UnityEngine.EventSystems;

GameObject Spawned(string name, Vector3 position, bool prefab = false)
{
    var gameObject = new GameObject(name);
    gameObject.SetActive(!prefab);
    gameObject.transform.position = position;
    return gameObject;
}

Camera NewCamera(string name, bool active)
{
    var camera = Spawned(name, new Vector3(0, 100, -10)).AddComponent<Camera>();
    camera.gameObject.SetActive(active);
    return camera;
}

var master = Spawned("GameMaster", Vector3.zero);
master.AddComponent<GameMasterControl>();
var start = master.AddComponent<GameStartControl>();
var animation = master.AddComponent<GameAnimationController>();
animation.AnimationCamera = NewCamera("AnimationCamera", true);
animation.GameCamera = NewCamera("GameCamera", false);
animation.GameCamera.gameObject.tag = "MainCamera";
animation.DirectionalLight = Spawned("DirectionalLight", Vector3.zero).AddComponent<Light>();
animation.DirectionalLight.gameObject.AddComponent<Animator>();
master.AddComponent<ScriptManager>();
var enemyManager = master.AddComponent<EnemyManager>();
master.AddComponent<ScreenClicker>();
var local = master.AddComponent<GameStartLocal>();
local.EnableList = new List<Transform> { animation.GameCamera.transform };
local.Disable = new List<Transform> { animation.AnimationCamera.transform };
local.DisableOnStartList = new List<Transform>();

Spawned("EventSystem", Vector3.zero).AddComponent<EventSystem>();
Spawned("CombatText", Vector3.zero).AddComponent<OverlayCanvasController>();
var playerHp = Spawned("Tower", new Vector3(10, 0, 0)).AddComponent<PlayerHp>();

// Zombies spawn 10 units before the tower and walk at it at 5 units a second.
var zombie = Spawned("Zombie", Vector3.zero, prefab: true).AddComponent<EnemyScript>();
zombie.Speed = 5;
zombie.GorePrefab = Spawned("Gore", Vector3.zero, prefab: true).transform;
zombie.gameObject.AddComponent<SphereCollider>();
var spawner = Spawned("EnemySpawner", Vector3.zero).AddComponent<EnemySpawner>();
spawner.ZombiePrefab = zombie.transform;
spawner.EffectPrefab = Spawned("SpawnEffect", Vector3.zero, prefab: true).transform;

// The three ammo jars stand in a row in front of the game camera, Greanade in the middle.
var sloikAmmo = Spawned("SloikAmmo", Vector3.zero).AddComponent<SloikAmmo>();
var row = new[] { (WeaponEnum.Rock, -3f), (WeaponEnum.Greanade, 0f), (WeaponEnum.ImpackFuseGrenade, 3f) };
foreach (var (ammoType, x) in row)
{
    var entry = Spawned(ammoType.ToString(), Vector3.zero).AddComponent<AmmoEntry>();
    entry.AmmoType = ammoType;
    entry.transform.SetParent(sloikAmmo.transform);
    entry.UIAmmo = Spawned(ammoType + "Jar", new Vector3(x, 100, 0)).AddComponent<SloikUI>();
    entry.UIAmmo.gameObject.AddComponent<SphereCollider>().radius = 1;
    entry.UIAmmo.transform.SetParent(entry.transform);
}
Spawned("AdManager", Vector3.zero).AddComponent<AdManager>();

var lost = false;
start.GameAlmostBegin += () => Console.WriteLine($"GameAlmostBegin at {Time.time:0} s");
start.GameBegin += () => Console.WriteLine($"GameBegin at {Time.time:0} s");
enemyManager.EnemyDied += (enemy, damageType) => Console.WriteLine($"EnemyDied: {damageType}, player health {playerHp.PlayerHealth}");
sloikAmmo.AmmoChanged += () => Console.WriteLine($"AmmoChanged: points {sloikAmmo.Points}");
playerHp.PlayerLost += () => lost = true;

// Frames at about 30 a second, each as long as the wall clock says, as EnemySpawner times itself by it.
var clock = Stopwatch.StartNew();
var pressed = false;
var last = clock.Elapsed;
while (!lost)
{
    Thread.Sleep(33);
    var press = start.IsPlaying && !pressed;
    if (press)
    {
        // The player's device: the pointer over the Greanade jar, Fire1 held for one frame.
        Input.mousePosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        Input.SetButton("Fire1", true);
    }
    var now = clock.Elapsed;
    Engine.Frame((float)(now - last).TotalSeconds);
    last = now;
    if (press)
    {
        Input.SetButton("Fire1", false);
        pressed = true;
        Console.WriteLine($"Selected ammo: {sloikAmmo.SelectedAmmoEntry.AmmoType}");
    }
}
Console.WriteLine($"PlayerLost: player health {playerHp.PlayerHealth}, alive {playerHp.IsAlive}");
