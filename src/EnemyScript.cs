/*
 * Moves an enemy along its negative right axis each frame and applies hits until Hp reaches zero.
 * It also dies when it passes the PlayerHp object's x position, hurting the player unless
 * NonDamage is set. Dying spawns short-lived gore, may award a point, reports to EnemyManager and
 * destroys the object.
 */
using UnityEngine;
using EckTechGames.FloatingCombatText;

public class EnemyScript : MonoBehaviour
{
    private PlayerHp _playerHp;
    public Transform GorePrefab;
    private SloikAmmo _sloikAmmo;
    private EnemyManager _enemyManager;

    public bool NonDamage = false;
    public float Speed = 1.0f;
    public int Hp = 1;
    private bool _isAlive = true;
    public int StartUpHp { get; private set; }

    /// <summary>
    /// Looked up on first use and then cached; it stays null when the scene has no EnemyManager,
    /// which Start and Die both check.
    /// </summary>
    public EnemyManager EnemyManager => _enemyManager ?? (_enemyManager = FindObjectOfType<EnemyManager>());
    public bool IsAlive { get => _isAlive; private set => _isAlive = value; }

    void Start()
    {
        _playerHp = FindObjectOfType<PlayerHp>();
        _sloikAmmo = FindObjectOfType<SloikAmmo>();
        if (EnemyManager != null)
            EnemyManager.Register(this);
    }

    public void TakeDamage(int damage, DamageTypeEnum type)
    {
        // Stops later hits from running Die again, because Destroy only takes effect at the end of
        // the frame.
        if (IsAlive == false) return;

        Hp -= damage;

        OverlayCanvasController.instance.ShowCombatText(this.gameObject, CombatTextType.Hit, damage.ToString());

        if (Hp <= 0)
        {
            IsAlive = false;
            Die(type);
        }
    }

    private void Die(DamageTypeEnum type)
    {
        if (GorePrefab != null)
        {
            // A point is only awarded for Wykop kills, and only when a GorePrefab is set.
            if (type == DamageTypeEnum.Wykop)
            {
                _sloikAmmo.IncreasePoints(1);
            }
            Transform gore = Instantiate(GorePrefab, transform.position, Quaternion.identity);
            gore.localScale = new Vector3(10, 10, 10);
            Destroy(gore.gameObject, 1f);
        }

        if (EnemyManager != null)
            EnemyManager.OnKill(this, type);
        Destroy(gameObject);
    }

    public void Configure(int hp)
    {
        // StartUpHp keeps the configured value while Hp falls with damage; for example,
        // Configure(3) then TakeDamage(1) leaves Hp at 2 and StartUpHp at 3.
        StartUpHp = Hp = hp;
    }

    void Update()
    {
        transform.Translate(transform.right * -1f * Speed * Time.deltaTime);
        CheckReachTower();
    }

    private void CheckReachTower()
    {
        if (_playerHp != null)
        {
            if (transform.position.x > _playerHp.transform.position.x)
            {
                
                if (NonDamage == false)
                    _playerHp.TakeDamage(this);   
                
                // A Banish death gives no points but is still reported to the manager. Hits that
                // arrive before the object is gone are ignored, as in TakeDamage.
                IsAlive = false;
                Die(DamageTypeEnum.Banish); 
            }
        }
    }
}
