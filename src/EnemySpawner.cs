/*
 * Spawns an enemy prefab at a random z offset from the spawner about once per SpawnInterwal of
 * wall-clock time, while the game is playing and time is not paused. Later spawns get more HP, and
 * an optional effect plays for six seconds.
 */
using System;
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    public Transform ZombiePrefab;
    public TimeSpan SpawnInterwal = TimeSpan.FromSeconds(1.5d);
    private DateTime _lastSpawnTime;
    private MeshRenderer _meshRenderer;
    public Transform EffectPrefab;
    private GameStartControl _gameStartControl;
    private int _spawnCounter = 0;


    // Use this for initialization
    void Start()
    {
        _gameStartControl = FindObjectOfType<GameStartControl>();
        _meshRenderer = GetComponent<MeshRenderer>();
    }

    // Update is called once per frame
    void Update()
    {
        // CheckElapsed runs first, so while paused the timer still resets without spawning.
        if (CheckElapsed() && Time.timeScale > 0)
        {
            SpawnEnemy();
        }
    }

    private void SpawnEnemy()
    {
        _spawnCounter++;
        Transform newEnemy = Instantiate(ZombiePrefab, GetSpawnPos(), Quaternion.identity);
        newEnemy.Rotate(0, 90, 0);
        EnemyScript enemyScript = newEnemy.GetComponent<EnemyScript>();
        int hp = CalcHp(_spawnCounter);
        enemyScript.Configure(hp);

        if (EffectPrefab)
        {
            Transform effect = Instantiate(EffectPrefab, newEnemy.transform.position, Quaternion.identity);
            Destroy(effect.gameObject, 6f);
        }
    }

    private int CalcHp(int spawnCounter)
    {
        // Adds one HP per seven spawns: spawns 1 to 6 get 1, spawn 7 gets 2 and spawn 14 gets 3.
        return 1 + (int)(spawnCounter / 7f);
    }

    private Vector3 GetSpawnPos()
    {
        // The int overload of Random.Range excludes its max, so the offset runs from -50 to 49.
        return new Vector3(transform.position.x, transform.position.y, transform.position.z + UnityEngine.Random.Range(-50, 50));
    }

    private bool CheckElapsed()
    {
        if (_gameStartControl.IsPlaying == false)
        {
            return false;
        }

        // _lastSpawnTime starts at DateTime.MinValue, so the first check after play begins spawns
        // at once.
        if (DateTime.Now - _lastSpawnTime > SpawnInterwal)
        {
            _lastSpawnTime = DateTime.Now;
            return true;
        }

        return false;
    }
}
