/*
 * Keeps a list of live enemies: each enemy adds itself on start, and on death it is removed and
 * EnemyDied subscribers are told which damage type killed it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class EnemyManager : MonoBehaviour
{
    
    private List<EnemyScript> _enemyScripts = new List<EnemyScript>();
    public event Action<EnemyScript, DamageTypeEnum> EnemyDied; //(enemyScript, killedByDamageType)

    public void Register(EnemyScript enemyScript)
    {
        lock (this)
        {
            _enemyScripts.Add(enemyScript);
        }
    }

    public void OnKill(EnemyScript enemyScript, DamageTypeEnum killedByDamageType)
    {
        lock (this)
        {
            _enemyScripts.Remove(enemyScript);
            EnemyDied?.Invoke(enemyScript, killedByDamageType);
        }
    }
}
