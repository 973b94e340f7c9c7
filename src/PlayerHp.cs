/*
 * Takes 10 health for each enemy that reaches the tower, and at zero or below raises PlayerLost
 * once, because later hits return early.
 */
using UnityEngine;
using System;

public class PlayerHp : MonoBehaviour
{
    public int PlayerHealth = 100;
    public event Action PlayerLost;
    public bool IsAlive = true;

    public void TakeDamage(EnemyScript enemyScript)
    {
        if (PlayerHealth <= 0)
        {
            return;
        }
        PlayerHealth -= 10;
        if (PlayerHealth <= 0)
        {
            Die();
        }
    }

    private void Die()
    {
        IsAlive = false;
        PlayerLost?.Invoke();
    }
}
