/*
 * Tests zombie enemies from spawn to death. Enemies are spawned only while the game is playing,
 * face +x and get a z between -50 and 49, and their start hp rises with the spawn count. They walk
 * along x to the tower, hurt it and are banished, and damage from hits shows as combat text and
 * ends in a kill with gore. Deaths are observed through EnemyManager.EnemyDied and the tower's
 * PlayerLost event.
 */
using System.Collections.Generic;
using System.Linq;
using EckTechGames.FloatingCombatText;
using UnityEngine;
using Xunit;

public class EnemyTests : SceneTest
{
    [Fact]
    public void EnemySpawner_WhilePlaying_SpawnsTurnedConfiguredZombies_WithAnEffectGoneAfter6s()
    {
        var start = Add<GameStartControl>();
        var spawner = Add<EnemySpawner>();
        spawner.ZombiePrefab = Prefab<EnemyScript>("Zombie").transform;
        spawner.EffectPrefab = Prefab<Light>("Effect").transform;
        Engine.Frame(0.5f);
        // No game has begun yet, so nothing spawns.
        Assert.Empty(Object.FindObjectsOfType<EnemyScript>());

        start.OnGameBegin();
        Run(1);
        var enemy = Assert.Single(Object.FindObjectsOfType<EnemyScript>());
        Assert.Equal("Zombie(Clone)", enemy.gameObject.name);
        // A zero angle to Vector3.right means the spawned zombie faces +x.
        Assert.Equal(0f, Vector3.Angle(Vector3.right, enemy.transform.forward), 2);
        Assert.InRange(enemy.transform.position.z, -50, 49);
        Assert.Equal(1, enemy.StartUpHp);
        Run(5);
        // Spawned within the first second, the effect is still there at second 6 and gone one
        // second later.
        Assert.NotNull(GameObject.Find("Effect(Clone)"));
        Run(1);
        Assert.Null(GameObject.Find("Effect(Clone)"));

        // Hp rises by one every 7 spawns.
        spawner.SpawnInterwal = System.TimeSpan.Zero;
        for (var i = 0; i < 6; i++)
        {
            System.Threading.Thread.Sleep(2);
            Engine.Frame(0.5f);
        }
        var hps = Object.FindObjectsOfType<EnemyScript>().Select(e => e.StartUpHp);
        // With the zombie already spawned, six more make seven, and only the seventh gets hp 2.
        Assert.Equal(new[] { 1, 1, 1, 1, 1, 1, 2 }, hps);
    }

    [Fact]
    public void Enemies_WalkAlongXToTheTower_HurtItByTen_DieAsBanish_AndLoseTheGameOnce()
    {
        var tower = Add<PlayerHp>();
        tower.transform.position = new Vector3(10, 0, 0);
        var deaths = new List<DamageTypeEnum>();
        Add<EnemyManager>().EnemyDied += (enemy, type) => deaths.Add(type);
        var losses = 0;
        tower.PlayerLost += () => losses++;
        for (var i = 0; i < 11; i++)
        {
            var enemy = Add<EnemyScript>();
            // A 90-degree yaw turns forward to +x, towards the tower at x = 10.
            enemy.transform.Rotate(0, 90, 0);
            enemy.Speed = 10;
        }
        var first = Object.FindObjectOfType<EnemyScript>();

        Engine.Frame(0.5f);
        // At speed 10, a 0.5 s frame moves each enemy 5 units along x.
        Assert.Equal(new Vector3(5, 0, 0), first.transform.position);
        Assert.Equal(100, tower.PlayerHealth);
        Run(1);

        // Ten enemies at ten damage each empty the 100 health, and health stays at 0 when the
        // eleventh arrives.
        Assert.Equal(0, tower.PlayerHealth);
        Assert.False(tower.IsAlive);
        // The second fall to zero health still raises PlayerLost only once.
        Assert.Equal(1, losses);
        Assert.Equal(Enumerable.Repeat(DamageTypeEnum.Banish, 11), deaths);
        Assert.Empty(Object.FindObjectsOfType<EnemyScript>());
    }

    [Fact]
    public void NonDamageEnemy_ReachingTheTower_DiesWithoutHurtingIt()
    {
        var tower = Add<PlayerHp>();
        var enemy = Add<EnemyScript>();
        enemy.NonDamage = true;
        enemy.transform.Rotate(0, 90, 0);
        Engine.Frame(0.5f);
        Assert.Equal(100, tower.PlayerHealth);
        // A NonDamage enemy that reaches the tower is destroyed within the first frame.
        Assert.False(enemy);
    }

    [Fact]
    public void TakeDamage_ShowsIt_AndAtZeroHpKillsWithGoreAndAWykopPoint_IgnoringLaterHits()
    {
        var combatText = Add<OverlayCanvasController>();
        var ammo = AmmoScene();
        var deaths = new List<DamageTypeEnum>();
        Add<EnemyManager>().EnemyDied += (enemy, type) => deaths.Add(type);
        var zombie = Add<EnemyScript>();
        zombie.GorePrefab = Prefab<Light>("Gore").transform;
        zombie.Configure(2);
        Engine.Frame(0.5f);

        // Configure(2) gives 2 hp, so 1 damage leaves the zombie alive at 1 hp.
        zombie.TakeDamage(1, DamageTypeEnum.Wykop);
        Assert.Equal("1", combatText.LastText);
        Assert.True(zombie.IsAlive);
        zombie.TakeDamage(3, DamageTypeEnum.Wykop);
        zombie.TakeDamage(5, DamageTypeEnum.Wykop);

        Assert.Equal("3", combatText.LastText);
        // The hit of 3 takes the zombie from 1 to -2 hp, and the hit of 5 after death changes
        // neither the hp nor the text.
        Assert.Equal(-2, zombie.Hp);
        Assert.Equal(101, ammo.Points);
        Assert.Equal(new[] { DamageTypeEnum.Wykop }, deaths);
        Assert.Equal(new Vector3(10, 10, 10), GameObject.Find("Gore(Clone)").transform.localScale);
        // The zombie object is only gone after the next frame, while its gore lasts until about a
        // second later.
        Engine.Frame(0.5f);
        Assert.False(zombie);
        Run(1);
        Assert.Null(GameObject.Find("Gore(Clone)"));
    }
}
